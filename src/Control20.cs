/*
 * Finds the Mihawkk in the scene once at Start. Each frame it hides Chan while Time.timeScale is 0
 * and shows it otherwise, and shows b1, b2 or b3 only while the matching player t value has
 * reached its max. The public methods forward presses to player, so they rely on Start having
 * found one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control20 : MonoBehaviour
{
   public Mihawkk player;
   public GameObject b1, b2, b3, Chan;


    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Mihawkk>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Time.timeScale == 0)
        {
            
                Chan.SetActive(false);
            
        } else
        {
            Chan.SetActive(true);
        }
      
        // Because the test is >=, each object appears on the frame a value equals its max and
        // hides again once the value drops below it.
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
  public  void cThoi()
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
