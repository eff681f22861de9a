/*
 * Each frame this hides Chan while Time.timeScale is 0 and shows it otherwise. It shows b1, b2 and
 * b3 only while the player's t1, t2 and t3 have reached max1, max2 and max3. The public methods
 * take no arguments and only forward to the matching method on player.
 */
using UnityEngine;

public class Control15 : MonoBehaviour
{
    public Kumaa player;
    public GameObject  b1,b2,b3,Chan;
    void Start()
    {
        // Replaces any player assigned in the Inspector with the first Kumaa found in the scene.
        player = FindObjectOfType<Kumaa>();
    }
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
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
            b1.SetActive(false);
        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
            b2.SetActive(false);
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
