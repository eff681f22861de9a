/*
 * Connects UI buttons to the MrTwo found at startup. Update hides Chan while Time.timeScale is
 * zero, and shows b1, b2 or b3 only while the player's t1, t2 or t3 has reached max1, max2 or
 * max3. The public methods pass button presses on to MrTwo.
 */
using UnityEngine;

public class Control28 : MonoBehaviour {
  public MrTwo player;
  public GameObject b1;
  public GameObject b2;
  public GameObject b3;
  public GameObject Chan;
	// Use this for initialization
	void Start () {
      // Takes the first active MrTwo in the scene. Update reads its fields every frame, so one
      // must exist before the first frame.
      player = FindObjectOfType<MrTwo>();
  }
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale == 0) {
      Chan.SetActive(false);
    }else {
      Chan.SetActive(true);
    }
    if(player .t1 >= player.max1) {
      b1.SetActive(true);
    } else {
      b1.SetActive(false);
    }
    if (player.t2 >= player.max2) {
      b2.SetActive(true);
    } else {
      b2.SetActive(false);
    }
    if (player.t3 >= player.max3) {
      b3.SetActive(true);
    } else {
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
