/*
 * Each frame, hides Chan when the time scale is zero and shows b1 to b3 according to three value
 * pairs on a SanjiJ, and forwards eight public calls to that SanjiJ. Copies whose NetworkView is
 * not owned here switch themselves off in Start, so their Update never runs.
 */
using UnityEngine;
using UnityEngine.Networking;

public class DK3_3 : MonoBehaviour {
    public SanjiJ player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    // Use this for initialization
    void Start()
    {
        // Deactivating the GameObject here stops all further Update calls on this copy; the lookup
        // after it still runs once.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<SanjiJ>();
    }

    // Update is called once per frame
    void Update()
    {
        // Unity treats a destroyed object as null, so a lost SanjiJ reference is searched for
        // again each frame.
        if (player == null)
        {
            player = FindObjectOfType<SanjiJ>();
        }
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // A t value equal to its max already counts.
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
