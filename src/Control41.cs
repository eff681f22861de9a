/*
 * Keeps scene objects in step with the Marc object found at Start. Each frame it hides Chan while
 * Time.timeScale is 0, and shows b1, b2 and b3 only while that object's t1, t2 or t3 has reached
 * max1, max2 or max3. The public methods pass calls straight on to Left, Right, Thooi, JuMp,
 * ATTACKK and Skill1 to Skill3 on it.
 */
using UnityEngine;
public class Control41 : MonoBehaviour {
    public Marc player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;

	void Start () {
        // Looked up once, so a Marc created after Start is not picked up.
        player = FindObjectOfType<Marc>();
    }
	
	void Update () {

        // Update still runs while timeScale is 0, so Chan is hidden during the pause and shown
        // again as soon as time moves.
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
