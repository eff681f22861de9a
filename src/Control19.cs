/*
 * Links on-screen buttons to a JinBie player. Each frame it hides Chan while the game is paused
 * (time scale 0) and shows b1, b2 or b3 only while the player's t1, t2 or t3 has reached max1,
 * max2 or max3. Each public method only forwards its call to the player.
 */
using UnityEngine;
using UnityEngine.UI;
public class Control19 : MonoBehaviour
{
    public JinBie player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any player set in the Inspector with the first JinBie found. Update reads it
        // every frame, so one must exist by then.
        player = FindObjectOfType<JinBie>();   
    }

    // Update is called once per frame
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
        // Example: with max1 = 5, b1 shows once t1 reaches 5 and hides again whenever t1 is below
        // 5.
        if(player.t1 >= player.max1 )
        {
            b1.SetActive(true);
        }
        else{
            b1.SetActive(false);
        }
           
        if(player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else{
            b2.SetActive(false);
        }
            
        if(player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else{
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
