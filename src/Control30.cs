/*
 * Each frame hides Chan while Time.timeScale is 0 and shows each of b1, b2 and b3 only while the
 * player's matching t value has reached its max value. Its public methods pass calls straight
 * through to the Momgan found at start.
 */
using UnityEngine;

public class Control30 : MonoBehaviour
{
	public Momgan player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	void Start()
	{
		// This replaces any player assigned in the Inspector with the first Momgan found in the
		// scene.
		player = FindObjectOfType<Momgan>();
	}

	// Update is called once per frame
	void Update()
	{
		if(Time.timeScale==0){
			Chan.SetActive(false);
		}
		else{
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
	/// <summary>
	/// Each of these parameterless methods forwards exactly one call to player and holds no state
	/// of its own.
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
