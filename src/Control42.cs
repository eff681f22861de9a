/*
 * Keeps on-screen controls in step with the Shank found at Start. Each frame it hides Chan while
 * Time.timeScale is 0. It shows b1, b2 and b3 only while the matching timer t1, t2 or t3 has
 * reached max1, max2 or max3. Each public method forwards one input to the Shank.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Control42 : MonoBehaviour
{
    public Shank player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        // Takes the first active Shank in the scene; every other method here reads or calls it.
        player = FindObjectOfType<Shank>();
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
        // With t1 at 2.5 and max1 at 3, b1 stays hidden; it appears once t1 reaches 3 and hides
        // again when Shank.Skill1 resets t1 to 0.
        if(player.t1 >= player.max1)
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
