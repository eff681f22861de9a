/*
 * Mirrors a Shik's state onto scene objects every frame and forwards parameterless calls to it.
 * Chan is shown only while Time.timeScale is nonzero. Each of b1, b2 and b3 is shown only once the
 * matching t counter has reached its max.
 */
using UnityEngine;

public class Control43 : MonoBehaviour
{

    public Shik player;
    public GameObject b1, b2, b3;
    public GameObject Chan;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector value with the first loaded Shik found, which Update and every
        // forwarding method then use.
        player = FindObjectOfType<Shik>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else 
        {
            Chan.SetActive(true);
        }

        // Equality counts as ready, so t1 equal to max1 already shows b1.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }
        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
        {
            b2.SetActive(false);
        }
        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else
        {
            b3.SetActive(false);
        }
    }
    public void cLeft()
    {
        player.Left();
    }
    public void cRight()
    {
        player.Right();
    }
    public void cThoi()
    {
        player.Thooi();
    }
    public void dJumpp()
    {
        player.JuMp();
    }
    public void eAttackkkk()
    {
        player.ATTACKK();
    }
    public void fSkill1()
    {
        player.Skill1();
    }
    public void gSkill2()
    {
        player.Skill2();
    }
    public void hSkill3()
    {
        player.Skill3();
    }
}
