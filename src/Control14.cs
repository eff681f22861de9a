/*
 * Connects on-screen controls to the scene's Dof character. Each frame it hides Chan while the
 * game is paused. It shows b1–b3 only when the matching Dof skill timer has reached its maximum.
 * Its public methods pass button events straight to Dof's input methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control14 : MonoBehaviour {
    public Dof player;
    public GameObject b1, b2, b3, Chan;

    // Use this for initialization
    void Start () {
        // This replaces any Inspector value with the first Dof found, so a Dof must exist when
        // Start runs for Update and the forwarding methods to work.
        player = FindObjectOfType<Dof>();
	}
	
	// Update is called once per frame
	void Update () {
		// Only a Time.timeScale of exactly 0 hides Chan; any other value, including slow motion,
		// keeps it shown.
		if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        } else
        {
            Chan.SetActive(true);
        }
        // The test is >=, so with max1 at 3 the button appears on the frame t1 reaches 3.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        } else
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
