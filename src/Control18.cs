/*
 * Drives an on-screen control panel for the WhiteBe player. Each frame it hides Chan while
 * Time.timeScale is zero, and shows each of b1, b2 and b3 only while the matching player timer
 * t1..t3 has reached max1..max3. Its public methods forward button presses to the player.
 */
using UnityEngine;

public class Control18 : MonoBehaviour
{
    public WhiteBe player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any inspector-assigned player with the first WhiteBe found in the scene; Update
        // and every button method dereference it, so one must exist.
        player = FindObjectOfType<WhiteBe>();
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
