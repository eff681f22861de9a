/*
 * Connects on-screen buttons to the Sengok found at start. Each public method passes one button
 * press to one Sengok action. Every frame, Update hides Chan while time is paused and shows b1, b2
 * or b3 only when the matching Sengok counter t1, t2 or t3 has reached its max.
 */
using UnityEngine;

public class Control39 : MonoBehaviour
{

    public Sengok player;



    public GameObject b1, b2, b3;

    public GameObject Chan;

    void Start()
    {
        player = FindObjectOfType<Sengok>();

    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeScale==0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // For example, with max1 = 5, b1 reappears 5 seconds after Sengok.Skill1 resets t1 to 0,
        // because t1 grows by deltaTime every frame.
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
