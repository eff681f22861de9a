/*
 * Runs the same control panel as DK1 but for the LuffyJoin in the scene. Button methods pass
 * presses on, and b1 to b3 are shown once each t counter reaches its max.
 */
using UnityEngine;
using UnityEngine.UI;
public class DK1_1 : MonoBehaviour {
	public LuffyJoin player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	// Use this for initialization
	void Start () {
		
		if (GetComponent<NetworkView>().isMine) {
			gameObject.SetActive (true);
		} 
		else 
		{
			gameObject.SetActive (false);
		}
		// The panel hides itself when not owned locally, but still binds the player here.
		player = GameObject.FindObjectOfType<LuffyJoin> ();

	}

	// Update is called once per frame
	void Update () {
		// Repeating the search lets a LuffyJoin that appears after Start be picked up.
		if(player == null){
			player = GameObject.FindObjectOfType<LuffyJoin> ();
		}
		if (Time.timeScale == 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		// For example, with max1 = 5, b1 appears once t1 reaches 5 seconds after the last Skill1.
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else {
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else {
			b3.SetActive (false);
		}
	}
	public void cLeft(){
		player.Left ();
	}
	public void cRight(){
		player.Right ();
	}
	public void cThoi(){
		player.Thooi ();
	}
	public void dJumpp(){
		player.JuMp ();
	}
	public void eAttackkkk(){
		player.ATTACKK ();
	}
	public void fSkill1(){
		player.Skill1 ();
	}
	public void gSkill2(){
		player.Skill2 ();
	}
	public void hSkill3(){
		player.Skill3 ();
	}
}
