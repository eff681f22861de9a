/*
 * Each frame shows Chan only while Time.timeScale is nonzero, and shows b1, b2 or b3 only while
 * the matching t counter on player has reached its max. The public c to h methods each forward one
 * call to player, with no checks.
 */
using UnityEngine;

public class Control4 : MonoBehaviour
{
    public Namii player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    void Start()
    {
        // This replaces any Inspector value, and Update reads player without a null check, so a
        // Namii must be in the scene.
        player = FindObjectOfType<Namii>();


    }

   
    void Update()
    {
        if (Time.timeScale==0)
      {
            Chan.SetActive(false);
      }
      else
        {
            Chan.SetActive(true);
        }
      if(player.t1>=player.max1)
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
