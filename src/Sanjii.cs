/*
 * Drives a fighter from public input methods. Left, Right and Thooi set the L and R flags, and
 * Update turns them into horizontal velocity unless the fighter is stunned, downed or pinned to a
 * wall in the air. Update also ages the attack and skill flags, and each skill clears after a
 * fixed time of 3, 2 or 4 seconds. It runs stun timers that call HealthPla every frame. Tagged
 * triggers set the stun flags with knockback, and wall contacts set dinh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sanjii : MonoBehaviour
{
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set by Left and Right and cleared together only by Thooi. If both are true, R wins, because
	/// its velocity is written last.
	/// </summary>
	bool R, L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	/// <summary>
	/// att is cleared once attTimer passes MaxAttTimer, then attTimer restarts from 0.
	/// </summary>
	public float attTimer, MaxAttTimer;
	public bool sk1, sk2, sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	public GameObject au3;
	public float t1, t2, t3;
	public float max1, max2, max3;
	public bool hurt;
	public bool hurt1, hurt2;
	public float hu1, hu2;
	float ht1, ht2;
	public bool die;
	public bool chet;
	public float Mau, mauMax;
	/// <summary>
	/// True while touching a wall and not grounded. It blocks the L and R movement in Update.
	/// </summary>
	public bool dinh;
	void Start()
	{
		Mau = mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	void Update()
	{
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// Only a value below zero sets chet, and nothing here clears it.
		if (HealthPla.Mau < 0)
		{
			chet = true;
		}
		Aniim();
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// Velocity is written only while a flag is set. Clearing the flags without Thooi leaves
		// the last horizontal velocity to the physics engine.
		if (!hurt && !dinh && !die)
		{
			if (L)
			{
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			}
			if (R)
			{
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
		}
		if (ground)
			doubleJump = false;
		if (att)
		{
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}
		if (sk1)
		{
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 3)
			{
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0;
		}
		if (sk2)
		{
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2)
			{
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0;
		}

		// Skill3 lasts 4 seconds. Its end sets speed to 10, which replaces whatever value was
		// configured.
		if (sk3)
		{
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 4)
			{
				speed = 10;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else
		{
			demSkil3 = 0;
		}
		if (hurt1)
		{
			// As with the light stun below, TruNhiuMau is called once per frame, so the call count
			// follows the frame rate.
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			// Ending the light timer clears hurt, die and the stone animation only if no heavy stun
			// is still running. Ending the heavy timer clears them even while the light one runs.
			if (ht1 > hu1)
			{
				if (!hurt2)
				{
					myanim.SetBool("stone", false);
					die = false;
					hurt = false;
				}
				ht1 = 0;
				hurt1 = false;
			}
		}
		if (hurt2)
		{
			HealthPla.TruNhiuMau();
			ht2 += Time.deltaTime;
			if (ht2 > hu2)
			{
				myanim.SetBool("stone", false);
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	void Aniim()
	{
		myanim.SetBool("ground", ground);
		myanim.SetBool("att", att);
		myanim.SetBool("skil1", sk1);
		myanim.SetBool("skil2", sk2);
		myanim.SetBool("skil3", sk3);
		myanim.SetBool("hurt", hurt);
		myanim.SetBool("die", die);
		myanim.SetBool("chet", chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// Left does not clear R, so pressing Left while R is set keeps moving toward +x while facing
	/// -x.
	/// </summary>
	public void Left()
	{
		transform.localScale = new Vector3(-3.1f, 3.1f, 1);
		L = true;
	}
	public void Right()
	{
		transform.localScale = new Vector3(3.1f, 3.1f, 1);
		R = true;
	}
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2(0, mybody.velocity.y);
	}
	/// <summary>
	/// Unlike a grounded jump, only an airborne jump uses up doubleJump, which resets when ground
	/// is seen again.
	/// </summary>
	public void JuMp()
	{
		if (ground)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// att is released by the timer in Update. Each call also nudges the fighter forward at a
	/// quarter of speed.
	/// </summary>
	public void ATTACKK()
	{
		att = true;
		if (transform.localScale.x > 0)
		{
			mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Skill1 only plays a sound, restarts t1 and sets sk1 for 3 seconds. Movement input still
	/// works meanwhile.
	/// </summary>
	public void Skill1()
	{
		if (ground && !hurt && !sk3 && !sk2)
		{
			ce.gameObject.GetComponent<AudioSource>().Play();
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if (ground && !hurt && !sk3 && !sk1)
		{
			au3.GetComponent<AudioSource>().Play();
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (ground && !hurt && !sk1 && !sk2)
		{
			au3.GetComponent<AudioSource>().Play();
			t3 = 0;
			sk3 = true;
			StartCoroutine(SKK3());
		}
	}
	/// <summary>
	/// The dash uses speed before the change. Worked case: speed 10 dashes at 10, then L and R move
	/// at 20 until the 4-second end sets 10.
	/// </summary>
	IEnumerator SKK3()
	{
		yield return new WaitForSeconds(0.3f);
		if (transform.localScale.x > 0)
		{
			mybody.velocity = new Vector2(speed, 0);
		}
		else
		{
			mybody.velocity = new Vector2(-speed, 0);
		}
		speed = 20;
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh1")
		{
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// The int overload gives 1–8, so there is a 1-in-8 chance of being launched away at
			// speed and jumpHigh. Otherwise the push is half speed with no vertical speed.
			int n = UnityEngine.Random.Range(1, 9);
			if (n == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh); ;

				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}

		}
		if (col.tag == "cau1")
		{
			hurt = true;
			hurt2 = true;
			int n = UnityEngine.Random.Range(1, 9);
			if (n == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh); ;

				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
		if (col.tag == "box1")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// bay1 and kik1 launch at a fixed 10, whatever the current speed is.
		if (col.tag == "bay1")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(10f, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-10f, jumpHigh); ;

			}
		}
		if (col.tag == "kik1")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(10f, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-10f, jumpHigh);
			}
		}
		// Objects entering the trigger without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
		{
			myanim.SetBool("stone", true);
		}
	}
	/// <summary>
	/// This repeats every physics step during overlap, renewing the stun flags and rerolling cau1's
	/// 1-in-8 launch each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box1")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu1")
		{
			hurt = true;
			hurt2 = true;
		}
		if (col.tag == "len1")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2(0, 3);
		}
		if (col.tag == "cau1")
		{
			hurt = true;
			hurt2 = true;
			int n = UnityEngine.Random.Range(1, 9);
			if (n == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh); ;

				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
	}
	/// <summary>
	/// Every contact rewrites dinh. With several contacts in a step, a non-wall contact handled
	/// last sets it false.
	/// </summary>
	void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && ground == false)
		{
			dinh = true;
		}
		else
		{
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall")
		{
			dinh = false;
		}
	}
	
}
