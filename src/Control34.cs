/*
 * Drives the on-screen controls for the Kizaruu found at Start. Each frame it hides Chan while
 * time is paused and shows b1, b2 and b3 only when the player's matching t value has reached its
 * max. The public methods forward straight to the player.
 */
using UnityEngine;

public class Control34 : MonoBehaviour
{
   

    public Kizaruu player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    // Start is called before the first frame update
    void Start()
    {
        // Takes the first active Kizaruu found; every later call in this class goes through this
        // one reference.
        player = FindObjectOfType<Kizaruu>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeScale ==0){
            Chan.SetActive(false);
        }else{
             Chan.SetActive(true);
        }
        // Each button shows once its counter reaches its limit, e.g. t1 = 5 with max1 = 5 shows
        // b1.
        if(player.t1 >= player.max1){
            b1.SetActive(true);
        }else{
            b1.SetActive(false);
        }if(player.t2 >= player.max2){
            b2.SetActive(true);
        }else{
            b2.SetActive(false);
        }if(player.t3 >= player.max3){
            b3.SetActive(true);
        }else{
            b3.SetActive(false);
        }
    }

    /// <summary>
    /// These methods take no arguments and make no checks of their own before calling the player.
    /// </summary>
    public void cLeft(){
        player.Left();
    }

    public void cRight(){
        player.Right();
    }

    public void cThoi(){
        player.Thooi();
    }

    public void dJumpp(){
        player.JuMp();
    }
    public void eAttackkkk(){
        player.ATTACKK();
    }

    public void fSkill1(){
        player.Skill1();
    }

    public void gSkill2(){
        player.Skill2();
    }

    public void hSkill3(){
        player.Skill3();
    }

}
