/*
 * Forwards calls to the Magelan that Start finds in the scene and mirrors its state onto
 * GameObjects. Each frame Chan is hidden while Time.timeScale is 0 and shown otherwise. Each of
 * b1, b2 and b3 is active only while the matching player.t1, t2 or t3 has reached player.max1,
 * max2 or max3. Each public method passes one call straight to the player.
 */
using UnityEngine;

public class Control29 : MonoBehaviour
{
    public Magelan player;
    public GameObject b1,b2,b3;
    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        // Update and every forwarding method use player without a null check, so a Magelan must be
        // in the scene by Start.
        player = FindObjectOfType<Magelan>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeScale == 0)
        {
            Chan.SetActive(false);
        } else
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
