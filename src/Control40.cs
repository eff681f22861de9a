/*
 * Connects on-screen controls to the Sakazuki found at Start. Each Update hides Chan while
 * Time.timeScale is zero. It shows b1, b2 or b3 only once the matching t counter on the player has
 * reached its max. The public methods each forward a single call to the player.
 */
using UnityEngine;

public class Control40 : MonoBehaviour
{
    public Sakazuki player;
    public GameObject b1, b2, b3, Chan;
    void Start()
    {
        player = FindObjectOfType<Sakazuki>();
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
        // The check is inclusive. For example, t1 2.0 against max1 2.0 shows b1, while 1.99 hides
        // it again on the same frame.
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
