/*
 * Shows Chan only while time is running and shows b1 to b3 when the matching Bugy cooldown has
 * reached its max value. Its public methods forward UI calls to Bugy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control16 : MonoBehaviour
{
    public Bugy player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    void Start()
    {
        // FindObjectOfType returns null when no Bugy exists when Start runs, and Update then
        // throws on player.t1.
        player = FindObjectOfType<Bugy>();
    }

    void Update()
    {
        // Chan is hidden while Time.timeScale is zero.
        if(Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }

        else
        {
            Chan.SetActive(true);
        }
        if(player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }

        else 
        {
            b1.SetActive(false);
        }

        if(player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }

        else 
        {
            b2.SetActive(false);
        }

        if(player.t3 >= player.max3)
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
