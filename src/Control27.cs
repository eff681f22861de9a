/*
 * Connects the scene's Hodyy to a set of public methods, each of which forwards to one Hodyy
 * action. Update runs every frame: it hides Chan while Time.timeScale is 0, and it shows b1, b2
 * and b3 only while the matching Hodyy counter has reached its max. Start must have found a Hodyy
 * before any of this works.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Control27 : MonoBehaviour
{
    public Hodyy player;

    public GameObject b1,b2,b3,Chan;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Hodyy>();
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
        // Hodyy resets t1 to 0 when Skill1 fires and then adds deltaTime each frame. With max1 =
        // 5, b1 reappears five seconds after the skill.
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
