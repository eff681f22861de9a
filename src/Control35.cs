/*
 * Each frame, Chan is hidden while Time.timeScale is 0 and shown otherwise, and b1, b2 and b3 are
 * each shown only while the player's t1, t2 and t3 have reached max1, max2 and max3. The other
 * public methods take no arguments, and each passes one call through to player.
 */
using UnityEngine;

public class Control35 : MonoBehaviour
{
    public Gaarp player; 

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;

    // Start is called before the first frame update
    void Start()
    {
        // This replaces any player set in the Inspector with the first Gaarp found. Update reads
        // player every frame, so a scene without a Gaarp fails there.
        player=FindObjectOfType<Gaarp>();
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


        if(player.t1>=player.max1)
        {
            b1.SetActive(true);
        }
        else 
        {
            b1.SetActive(false);
        }

        if(player.t2>=player.max2)
        {
            b2.SetActive(true);
        }
        else 
        {
            b2.SetActive(false);
        }

        if(player.t3>=player.max3)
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
