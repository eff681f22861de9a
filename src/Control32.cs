/*
 * Polls the Peronaa found at start and the time scale each frame to show or hide UI objects, and
 * forwards each public method one-to-one to that Peronaa. Chan is hidden only while Time.timeScale
 * is exactly 0. b1, b2 and b3 are each shown only while the matching t value has reached its max.
 */
using UnityEngine;

public class Control32 : MonoBehaviour {

    public Peronaa player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;
    // Use this for initialization
    void Start () {
        // FindObjectOfType returns null when no Peronaa exists, and Update then throws on
        // player.t1.
        player = FindObjectOfType<Peronaa>();
    }
	
	// Update is called once per frame
	void Update () {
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
