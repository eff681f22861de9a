/*
 * Mirrors an Isho's state onto UI objects and forwards UI calls to it. Each frame, Chan is hidden
 * while Time.timeScale is 0. b1, b2 and b3 are shown only while the matching t counter has reached
 * its max. The public methods pass straight through to the Isho's movement, jump, attack and skill
 * methods.
 */
using UnityEngine;

public class Control26 : MonoBehaviour
{
    public Isho player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any player set in the Inspector with the first active Isho found.
        player = FindObjectOfType<Isho>();
    }

    // Update is called once per frame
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
        // Uses >=, so with max1 = 5, b1 appears on the first frame t1 reaches 5.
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
