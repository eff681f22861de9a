/*
 * Each frame, hides Chan while Time.timeScale is 0 and shows b1, b2 and b3 only while the matching
 * t counter on a Usoop has reached its max. The remaining public methods forward their calls
 * straight to that Usoop.
 */
using UnityEngine;

public class Control5 : MonoBehaviour
{
    public Usoop player;

     public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;
    
    void Start()
    {
        // Replaces any Inspector value with the first active Usoop found.
        player = FindObjectOfType<Usoop>();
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

        // Reaching the max counts: t1 = 4.2 with max1 = 4 shows b1, and t1 = 0 hides it on the
        // next frame.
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
