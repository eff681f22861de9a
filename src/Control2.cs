/*
 * Forwards UI button calls to the Zooro character and refreshes visuals each frame: Chan shows
 * only while Time.timeScale is nonzero, and b1–b3 each show only while the player's matching t
 * counter has reached its max.
 */
using UnityEngine;

public class Control2 : MonoBehaviour {
	public Zooro player;
	public GameObject b1, b2, b3;
	public GameObject Chan;
	// Use this for initialization
	void Start () {
		// Overwrites any Inspector value; with no active Zooro in the scene, player stays null and
		// every call below fails.
		player = FindObjectOfType<Zooro> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 0) {
			Chan.SetActive (false);
		} 
		else 
		{
			Chan.SetActive (true);
		}
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else 
		{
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
	public void cLeft()
	{
		player.Left ();
	}
	public void cRight()
	{
		player.Right ();
	}
	public void cThoi()
	{
		player.Thooi ();
	}
	public void dJumpp()
	{
		player.JuMp ();
	}
	public void eAttackkkk()
	{
		player.ATTACKK ();
	}
	public void fSkill1()
	{
		player.Skill1 ();
	}
	public void gSkill2()
	{
		player.Skill2 ();
	}
	public void hSkill3()
	{
		player.Skill3 ();
	}
}
