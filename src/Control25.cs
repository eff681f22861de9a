/*
 * Each frame hides Chan while Time.timeScale is zero and shows it otherwise. It also shows each of
 * b1, b2 and b3 only while the matching t counter on the Kuzann found at Start has reached its
 * max. The public methods pass button input straight through to that Kuzann.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;



public class Control25 : MonoBehaviour

{

    public Kuzann player;

    public GameObject b1,b2,b3;


    public GameObject Chan;


    

    void Start()

    {

        // The lookup happens once, so Update and every button method use whichever Kuzann existed
        // at Start.
        player = FindObjectOfType<Kuzann>();

    }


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


        // The test is greater-or-equal, so with max1 at 5 the object turns on once t1 reaches
        // exactly 5.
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


    /// <summary>
    /// The cLeft, cRight and cThoi handlers only set or clear movement on the player; they check no
    /// state of their own.
    /// </summary>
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
