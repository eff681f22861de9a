/*
 * Connects on-screen controls to the Lucci in the scene. Each public method passes one button
 * press to a Lucci action. Every frame, Update shows each skill button b1 to b3 only once Lucci's
 * timer t1 to t3 has reached max1 to max3, and hides Chan whenever Time.timeScale is exactly 0.
 */
using UnityEngine;

public class Control37 : MonoBehaviour
{
    public Lucci player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    void Start()
    {
        // Update reads player every frame, so an active Lucci must be in the scene when Start
        // runs.
        player = FindObjectOfType<Lucci>();
    }

    void Update()
    {
        if(Time.timeScale == 0)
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
