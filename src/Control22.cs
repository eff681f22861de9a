/*
 * Keeps a few UI objects in step with the Moriaa found at start and forwards button presses to it.
 * Each frame Chan is hidden while Time.timeScale is 0, and each of b1, b2 and b3 is shown only
 * while the player's matching t counter has reached its max.
 */
using UnityEngine;

public class Control22 : MonoBehaviour
{
    public Moriaa player;
    public GameObject b1, b2, b3, Chan;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector-assigned player; if no Moriaa exists this stores null and
        // Update's reads of player then fail.
        player = FindObjectOfType<Moriaa>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        } else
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
