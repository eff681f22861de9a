/*
 * Drives a computer-controlled fighter with the same moves and stun timing as Usoop, aimed at the
 * object tagged "pla" that Start finds. For its first 3 seconds, measured by demm, it neither
 * moves nor scans. After that, Movve rolls a random number each frame to walk, attack, jump or use
 * a skill whose t counter has reached its max. A linecast from stat to attt on the mas layers
 * calls ATTACKK whenever it hits something. Hits come from tags without the 1 suffix, and stuns
 * call HealthEne every frame. Facing follows the player's side after a 0.5 s delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UsoopEn : MonoBehaviour {
	/// <summary>
	/// Start needs an object tagged "pla" to exist, because Update reads its position every frame.
	/// </summary>
	public GameObject plaa;
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	private bool R;
	private bool L;
	public bool ground;
	public bool doubleJump;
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
	public float t1,t2,t3;
	public float max1,max2,max3;
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1,ht2;
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;
	/// <summary>
	/// Startup delay counter. It stops growing once it reaches 3.
	/// </summary>
	public float demm;

	/// <summary>
	/// stat and attt are the endpoints of the sight line tested against mas.
	/// </summary>
	public Transform stat;
	public Transform attt;
	/// <summary>
	/// Updated only after the delay and while not hurt. Otherwise it keeps its last value.
	/// </summary>
	public bool sightAtt;
	public LayerMask mas;

	// Use this for initialization
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectWithTag ("pla");
		Mau = mauMax;

		t1 = 0;
		t2 = 0;
		t3 = 0;

		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Increments stop once demm is at least 3. For example, 2.99 + 0.02 = 3.01 stays at 3.01,
		// which passes the strict demm > 3 tests below.
		if (demm < 3) {
			demm += Time.deltaTime;
		}


		t1 = t1 + Time.deltaTime;
		t2 = t2 + Time.deltaTime;
		t3 = t3 + Time.deltaTime;
		Aniim ();

		// This test uses <=, so health at exactly 0 already sets chet.
		if (HealthEne.Mau <= 0) {
			chet = true;
		}

		// Movve runs only after the startup delay and while not stunned, knocked down or chet.
		if (hurt == false && demm > 3 && chet == false && die == false) {
			Movve ();
		}

		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// A new delayed flip starts every frame. The facing set 0.5 s ago follows whichever side
		// the player was on then.
		if (transform.position.x > plaa.transform.position.x) {
			StartCoroutine (XOOay1 ());
		} else {
			StartCoroutine (XOOay2 ());
		}

		if (ground == true) {
			doubleJump = false;
		}
		if (hurt == false && demm > 3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}

		// ATTACKK rejects calls while att is set, so calling it every frame still gives one attack
		// per att window.
		if (sightAtt == true && hurt == false && chet == false) {
			if (chet == false) {
				ATTACKK ();
			}
		}
		if (att == true) {

			attTimer += Time.deltaTime;

			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

		// HealthEne.TruMau is called every frame for the whole light stun.
		if (hurt1 == true) {
			HealthEne.TruMau ();
			ht1 += Time.deltaTime;
			// Ending the heavy stun clears hurt, die and the stone pose, even if the light stun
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

		// HealthEne.TruNhiuMau is called every frame for the whole heavy stun. When it ends, all
		// stun state resets.
		if (hurt2 == true) {
			HealthEne.TruNhiuMau ();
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
	/// Faces left 0.5 s after starting.
	/// </summary>
	IEnumerator XOOay1(){
		yield return new WaitForSeconds(0.5f);
			transform.localScale = new Vector3 (-3.1f, 3.1f, 1f);
	}
	/// <summary>
	/// Faces right 0.5 s after starting.
	/// </summary>
	IEnumerator XOOay2(){
		yield return new WaitForSeconds(0.5f);
			transform.localScale = new Vector3 (3.1f, 3.1f, 1f);
	}

	void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// Random.Range(1, 150) gives 1 to 149. Rolls of 1 to 10 walk forward (10 in 149 per frame).
	/// Rolls of 11 to 14 attack when grounded. The single values 70, 20, 30 and 40 jump or fire
	/// skills 1 to 3, and a skill fires only when its cooldown is ready.
	/// </summary>
	void Movve(){
		int a = Random.Range (1, 150);

		if (hurt == false) {
			if (a >= 1 && a <= 10 && att == false) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}

			}
			if (a > 10 && a < 15 && ground == true) {
				ATTACKK ();
			}
			if (a == 70 && att == false) {
				Jumpp ();
			}

			// Horizontal motion is stopped before Skill1 and Skill3 so these casts happen in
			// place.
			if (a == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (a == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (a == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();
			}
		}
	}

	/// <summary>
	/// On the ground both branches run with the same velocity, and doubleJump becomes true until
	/// Update sees ground again.
	/// </summary>
	public void Jumpp(){
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x,jumpHigh);
		}
		if ( doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}



	/// <summary>
	/// Unlike the walk in Movve, this stops horizontal motion as soon as the attack starts.
	/// </summary>
	public void ATTACKK(){
		if (att == false && hurt == false && die == false && chet == false) {
			att = true;
			ce.gameObject.GetComponent<AudioSource> ().Play ();
			mybody.velocity = new Vector2(0, mybody.velocity.y);
			myanim.SetTrigger ("att");
			StartCoroutine (ATTA());
		}
	}
	/// <summary>
	/// Stops again after the wait. A hit during the wind-up cancels the shot.
	/// </summary>
	IEnumerator ATTA(){
		yield return new WaitForSeconds (0.5f);
		mybody.velocity = new Vector2(0, mybody.velocity.y);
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
	/// Requires ground and no active attack. It resets the t1 cooldown that Movve checks against
	/// max1.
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
	/// Three shots, from ban, ban1 and ban2, each checked separately against the stun and death
	/// flags.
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
	/// Uses the "skil1" trigger. It resets t2 for Movve's cooldown check.
	/// </summary>
	public void Skill2(){
		if (hurt == false && att == false) {
			t2 = 0;
			myanim.SetTrigger ("skil1");
			ce.gameObject.GetComponent<AudioSource> ().Play ();
			StartCoroutine (SKK2());
		}
	}
	/// <summary>
	/// Three skil2 shots, mirrored when facing left.
	/// </summary>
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
	/// Launches up at 1.5 times jumpHigh. For example, jumpHigh = 8 gives 12.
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
	/// The trigger is set before the first yield. The spawn after 0.5 s checks no state.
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
	/// Tags without the 1 suffix damage this object. One roll in eight (values 1 to 8) adds die
	/// with a full-speed knockback away from the collider. Otherwise the object is pushed sideways
	/// at half speed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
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
		if (col.tag == "cau") {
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
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}

		// Light stun plus die, knocked away at a fixed horizontal speed of 10.
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-10, jumpHigh);
			}
		}

		// Heavy stun plus die, knocked away at a fixed horizontal speed of 10.
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-10, jumpHigh);
			}
		}

		// Triggers entered without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer> () != null && col.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName == "stone") {
			myanim.SetBool ("stone", true);
		}

	}


	/// <summary>
	/// Called every physics step while overlapping, so the stun flags are set again as soon as a
	/// timer clears them.
	/// </summary>
	void OnTriggerStay2D (Collider2D col){
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu") {
			hurt = true;
			hurt2 = true;
		}

		// Holds a rising speed of 3 while the object stays inside the trigger.
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2(0, 3);
		}

		// The one-in-eight knockdown roll repeats every physics step spent inside this trigger.
		if (col.tag == "cau") {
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


}
