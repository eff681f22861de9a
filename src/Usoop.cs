/*
 * Runs a player fighter in 2D. The public methods Left, Right, Thooi, JuMp, ATTACKK and Skill1 to
 * Skill3 set flags or velocity, and Update turns the L and R flags into horizontal speed each
 * frame. Attacks and skills play a sound and set an animator trigger. A coroutine then waits 0.5 s
 * and spawns projectile prefabs at the ban points, flipped to match the facing. Tagged trigger
 * contacts start a light (hurt1) or heavy (hurt2) stun, which Update times with ht1 and ht2 while
 * calling HealthPla every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Usoop : MonoBehaviour {
	
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Right and Left set these flags, and only Thooi clears them. While either is set and no stun
	/// or wall lock applies, Update reapplies the horizontal speed every frame.
	/// </summary>
	private bool R;
	private bool L;
	public bool ground;
	public bool doubleJump;
	/// <summary>
	/// Ground-check point. Its AudioSource also plays the attack and skill sounds.
	/// </summary>
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public GameObject dan;
	public Transform ban;
	public Transform ban1;
	public Transform ban2;
	public GameObject skil2;
	public GameObject skil3;
	/// <summary>
	/// Seconds since each skill last fired. They start at 0, grow in Update and are reset by
	/// Skill1, Skill2 and Skill3.
	/// </summary>
	public float t1,t2,t3;
	public float max1,max2,max3;
	/// <summary>
	/// hurt blocks movement and attacks. hurt1 is the light stun, lasting hu1 seconds. hurt2 is the
	/// heavy stun, lasting hu2 seconds.
	/// </summary>
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1,ht2;
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;
	/// <summary>
	/// True while touching a wall in the air. It blocks horizontal control the same way a stun
	/// does.
	/// </summary>
	public bool dinh;



	// Use this for initialization
	void Start () {
		Mau = mauMax;

		t1 = 0;
		t2 = 0;
		t3 = 0;

		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		t1 = t1 + Time.deltaTime;
		t2 = t2 + Time.deltaTime;
		t3 = t3 + Time.deltaTime;

		// Only this line sets chet, and nothing in this class clears it. The test is strict, so a
		// health value of exactly 0 does not set it.
		if (HealthPla.Mau < 0) {
			chet = true;
		}

		// Aniim runs before ground is recomputed, so the animator receives the previous frame's
		// ground value.
		Aniim ();
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

	

		// If both Left and Right were called without Thooi, both flags are true. The R branch runs
		// second, so the final velocity is +speed.
		if (!hurt && !dinh && !die) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed,mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed,mybody.velocity.y);
			}
		}

		// Landing re-arms the single air jump used by JuMp.
		if (ground == true) {
			doubleJump = false;
		}

		// att locks ATTACKK for MaxAttTimer seconds. For example, with MaxAttTimer = 0.8 the next
		// attack is accepted after about 0.8 s.
		if (att == true) {

			attTimer += Time.deltaTime;

			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

		// TruMau is called every frame for the whole stun, not once per hit.
		if (hurt1 == true) {
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			// Ending the heavy stun clears hurt, die and the stone pose, even when the light stun
			// timer is still running. This light stun leaves them to a heavy stun still running.
			if (ht1 > hu1) {
				if (!hurt2) {
					myanim.SetBool ("stone", false);
					die = false;
					hurt = false;
				}
				ht1 = 0;
				hurt1 = false;
			}

		}

		// With hu2 = 2, TruNhiuMau runs every frame for about 2 s. After that, hurt, die and the
		// stone pose reset whatever the light stun is doing.
		if (hurt2 == true) {
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				myanim.SetBool ("stone", false);
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;

			}
		
		}

	}

	/// <summary>
	/// These parameter names must match the Animator controller, or the values are not applied.
	/// </summary>
	void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));
	}


	/// <summary>
	/// A negative x scale mirrors the sprite. The projectile coroutines read this sign to mirror
	/// their spawns.
	/// </summary>
	public void Left(){
		transform.localScale = new Vector3 (-3.1f,3.1f,1f);
		L = true;
	}
	public void Right(){
		transform.localScale = new Vector3 (3.1f,3.1f,1f);
		R = true;
	}
	/// <summary>
	/// Stops horizontal motion at once and keeps the current vertical speed.
	/// </summary>
	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0,mybody.velocity.y);
	}
	/// <summary>
	/// On the ground this gives a normal jump. In the air with doubleJump false it gives one extra
	/// jump. The second test cannot also fire on the ground, because it requires ground to be
	/// false.
	/// </summary>
	public void JuMp(){
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x,jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK(){
		if (att == false && hurt == false && die == false && chet == false) {
			att = true;
				ce.gameObject.GetComponent<AudioSource> ().Play ();
			myanim.SetTrigger ("att");
			StartCoroutine (ATTA());
		}
	}
	/// <summary>
	/// The 0.5 s wait lines the shot up with the animation. hurt is checked after the wait, so a
	/// hit during the wind-up cancels the shot. When facing left, the prefab's own x scale is
	/// negated.
	/// </summary>
	IEnumerator ATTA(){
		yield return new WaitForSeconds (0.5f);
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
		if (hurt == false) {
			GameObject BanClone = (GameObject)Instantiate (dan,ban.transform.position,Quaternion.identity);
			if (transform.localScale.x < 0) {
				float z = BanClone.transform.localScale.x;
				z = -z;
				BanClone.transform.localScale = new Vector3 (z,BanClone.transform.localScale.y,1);
			}
		}


	}

	/// <summary>
	/// Requires ground and no active attack. It resets t1 but does not set att.
	/// </summary>
	public void Skill1(){
		if (ground == true && hurt == false && att == false) {
			t1 = 0;
			myanim.SetTrigger ("att");
				ce.gameObject.GetComponent<AudioSource> ().Play ();
			StartCoroutine (SKK1());
		}
	}
	/// <summary>
	/// Spawns three projectiles, from ban, ban1 and ban2. Each spawn is checked separately against
	/// hurt, die and chet.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds (0.5f);
		if (hurt == false && die == false && chet == false) {
			GameObject BanClone = (GameObject)Instantiate (dan,ban.transform.position,Quaternion.identity);
			if (transform.localScale.x < 0) {
				float z = BanClone.transform.localScale.x;
				z = -z;
				BanClone.transform.localScale = new Vector3 (z,BanClone.transform.localScale.y,1);
			}
		}
		if (hurt == false && die == false && chet == false) {
			GameObject BanClone = (GameObject)Instantiate (dan,ban1.transform.position,Quaternion.identity);
			if (transform.localScale.x < 0) {
				float z = BanClone.transform.localScale.x;
				z = -z;
				BanClone.transform.localScale = new Vector3 (z,BanClone.transform.localScale.y,1);
			}
		}
		if (hurt == false && die == false && chet == false) {
			GameObject BanClone = (GameObject)Instantiate (dan,ban2.transform.position,Quaternion.identity);
			if (transform.localScale.x < 0) {
				float z = BanClone.transform.localScale.x;
				z = -z;
				BanClone.transform.localScale = new Vector3 (z,BanClone.transform.localScale.y,1);
			}
		}
	}

	/// <summary>
	/// Uses the "skil1" animator trigger and has no ground requirement.
	/// </summary>
	public void Skill2(){
		if (hurt == false && att == false) {
			t2 = 0;
			myanim.SetTrigger ("skil1");
			ce.gameObject.GetComponent<AudioSource> ().Play ();
			StartCoroutine (SKK2());
		}
	}
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.5f);
		if (hurt == false && die == false && chet == false) {
			GameObject BanClone = (GameObject)Instantiate (skil2,ban.transform.position,Quaternion.identity);
			if (transform.localScale.x < 0) {
				float z = BanClone.transform.localScale.x;
				z = -z;
				BanClone.transform.localScale = new Vector3 (z,BanClone.transform.localScale.y,1);
			}
		}

		if (hurt == false && die == false && chet == false) {
			GameObject BanClone = (GameObject)Instantiate (skil2,ban1.transform.position,Quaternion.identity);
			if (transform.localScale.x < 0) {
				float z = BanClone.transform.localScale.x;
				z = -z;
				BanClone.transform.localScale = new Vector3 (z,BanClone.transform.localScale.y,1);
			}
		}

		if (hurt == false && die == false && chet == false) {
			GameObject BanClone = (GameObject)Instantiate (skil2,ban2.transform.position,Quaternion.identity);
			if (transform.localScale.x < 0) {
				float z = BanClone.transform.localScale.x;
				z = -z;
				BanClone.transform.localScale = new Vector3 (z,BanClone.transform.localScale.y,1);
			}
		}

	}

	/// <summary>
	/// Launches straight up at 1.5 times jumpHigh and drops horizontal speed. For example, jumpHigh
	/// = 10 gives a vertical velocity of 15.
	/// </summary>
	public void Skill3(){
		if (hurt == false) {
			ce.gameObject.GetComponent<AudioSource> ().Play ();
			mybody.velocity = new Vector2 (0, jumpHigh * 1.5f);
			t3 = 0;
			StartCoroutine (SKK3());
		}
	}
	/// <summary>
	/// The trigger is set inside StartCoroutine, before the first yield. The spawn after the wait
	/// checks no state.
	/// </summary>
	IEnumerator SKK3(){


		myanim.SetTrigger ("skil3");
		yield return new WaitForSeconds (0.5f);
		GameObject BanClone = (GameObject)Instantiate (skil3,ban.transform.position,Quaternion.identity);
		if (transform.localScale.x < 0) {
			float z = BanClone.transform.localScale.x;
			z = -z;
			BanClone.transform.localScale = new Vector3 (z,BanClone.transform.localScale.y,1);
		}
	}
		
		


	/// <summary>
	/// Tags ending in 1 damage this object. Random.Range(1, 9) returns 1 to 8, so one hit in eight
	/// also sets die. A hit that sets die knocks the object up and away at full speed. Other hits
	/// push it sideways at half speed, away from the side the collider is on.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh1") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "cau1") {
			hurt = true;
			hurt2 = true;
			int b = Random.Range (1, 9);
			if (b == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		// Heavy stun plus die, with no knockback.
		if (col.tag == "box1") {
			hurt = true;
			hurt2 = true;
			die = true;
		}

		// Knockback uses a fixed horizontal 10 rather than speed.
		if (col.tag == "bay1") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-10, jumpHigh);
			}
		}

		if (col.tag == "kik1") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-10, jumpHigh);
			}
		}

		// This runs for every trigger entered; those without a SpriteRenderer are skipped.
		if (col.gameObject.GetComponent<SpriteRenderer> () != null && col.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName == "stone") {
			myanim.SetBool ("stone", true);
		}

	}

	/// <summary>
	/// Runs every physics step while overlapping, so the flags are set again after a stun timer
	/// clears them. Inside "cau1", the one-in-eight roll is repeated each step.
	/// </summary>
	void OnTriggerStay2D (Collider2D col){
		if (col.tag == "box1") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu1") {
			hurt = true;
			hurt2 = true;
		}
		// Holds the object rising at a vertical speed of 3 while it is inside the trigger.
		if (col.tag == "len1") {
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2(0, 3);
		}
		if (col.tag == "cau1") {
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if (a == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
	}

	/// <summary>
	/// Each stay callback sets dinh from that contact alone: true only for a wall touched while
	/// airborne.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}
	}

	/// <summary>
	/// Leaving a wall releases the horizontal-control lock.
	/// </summary>
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}

}
