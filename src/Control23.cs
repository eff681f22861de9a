/*
 * Links screen controls to the Boa found at Start. Each frame it hides Chan while Time.timeScale
 * is 0, and shows b1, b2 and b3 only once the player's t1, t2 and t3 reach max1, max2 and max3.
 * The public methods take no arguments and pass each call straight to the matching player method.
 */
using UnityEngine;

public class Control23 : MonoBehaviour
{
    public Boa player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        // A Boa must be in the scene when Start runs, because Update reads its fields every frame.
        player = FindObjectOfType<Boa>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0) {
            Chan.SetActive(false);
        }
        else {
            Chan.SetActive(true);
        }
        if (player.t1>= player.max1) {
            b1.SetActive(true);
        }
        else {
            b1.SetActive(false);
        }
        if (player.t2 >= player.max2) {
            b2.SetActive(true);
        }
        else {
            b2.SetActive(false);
        }
        if (player.t3 >= player.max3) {
            b3.SetActive(true);
        }
        else {
            b3.SetActive(false);
        }
    }

    public void cLeft() {
       player.Left();
    }
    public void cRight() {
        player.Right();
    }
    public void cThoi() {
        player.Thooi();
    }
    public void dJumpp() {
        player.JuMp();
    }
    public void eAttackkkk() {
        player.ATTACKK();
    }
    public void fSkill1() {
        player.Skill1();
    }
    public void gSkill2() {
        player.Skill2();
    }
    public void hSkill3() {
        player.Skill3();
    }
}
