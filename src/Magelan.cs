/*
 * Runs a fighter moved by public calls: Left, Right and Thooi set or clear a held direction that
 * Update reapplies, while JuMp, ATTACKK and three skills act at once. Update also counts the
 * attack and skill timers and the light and heavy stuns that trigger hits start. Walking stops
 * while hurt, knocked down or pressed airborne against a wall, tracked by the collision callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Magelan : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public GameObject Giap;
	public float speed;
	public float jumpHigh;
	bool R;
	bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public GameObject skil1;
	public Transform ban;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;
	/// <summary>
	/// True while touching a "wall" tag off the ground; it stops the held walk velocity from being
	/// reapplied.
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
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;


		// Strictly below zero: a HealthPla.Mau of exactly 0 does not set chet, and nothing here
		// clears it.
		if (HealthPla .Mau < 0){
			chet = true;
		}
		Aniim();
		ground= Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// L is applied before R, so with both held R's velocity wins; while blocked, velocity is
		// left to physics.
		if(hurt == false && dinh == false && die == false){

			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			} 
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if(ground){
			doubleJump = false;
		}
		// att stays true for MaxAttTimer seconds; ATTACKK calls within that window do not restart
		// attTimer.
		if (att == true ){
			
			attTimer += Time.deltaTime;

			if ( attTimer > MaxAttTimer){
				attTimer = 0f;
				att = false;
			}
		}
		if (sk1 == true) {
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f) {
				jumpHigh = 12f;
				demSkil1 = 0;
				sk1 = false;
			}
		}else {
			demSkil1 = 0;
		}
		if(sk2 == true){
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 >2f) {
				jumpHigh = 12f;
				demSkil2 = 0;
				sk2 = false;
			}
		}else {
			demSkil2 = 0;
		}
		// Speed 4 for 11 s also slows walking and hit knockback; the end sets fixed values of 10
		// and 12.
		if (sk3 == true) {
			speed = 4;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 >11f) {
				speed = 10;
				jumpHigh = 12f;
				demSkil3 = 0;
				sk3 = false;
			}
		}else {
			demSkil3 = 0;
		}
		// Only HealthPla is drained here; this object's own Mau is set in Start and never lowered.
		// The heavy hurt timer's end clears hurt and die; the light one's end clears them only if
		// no heavy stun is still running.
		if (hurt1 == true) {
			HealthPla.TruMau ();
			ht1 +=Time.deltaTime;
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
		if (hurt2 == true) {
			HealthPla.TruNhiuMau ();
			ht2 +=Time.deltaTime;
			if (ht2 > hu2) {		
				myanim.SetBool ("stone", false);
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}

	void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));

		Giap.GetComponent<Animator> ().SetFloat ("speed", Mathf.Abs (mybody.velocity.x));

	}
	/// <summary>
	/// The direction flag stays set until Thooi, so walking continues without repeated calls.
	/// </summary>
	public void Left() {
		transform.localScale = new Vector3(-3.2f,3.2f,1f);
		L = true;
	}
	public void Right(){
		transform.localScale = new Vector3(3.2f,3.2f,1f);
		R = true;

	}

	/// <summary>
	/// Zeroes horizontal velocity at once and keeps vertical motion.
	/// </summary>
	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);

	}

	/// <summary>
	/// One jump from the ground and one more in the air; Update clears doubleJump whenever ground
	/// is seen.
	/// </summary>
	public void JuMp(){
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if ( ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	
	}
	/// <summary>
	/// The lunge follows the x scale sign and is skipped during sk3.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (sk3 == false) {
			if (transform.localScale.x > 0) {
				mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
			}
		}
		if (Giap.activeSelf == true) {	
			Giap.GetComponent<Animator> ().Play ("attack");
		}
	}
	/// <summary>
	/// sk1 itself is not checked, so a call during sk1 spawns another projectile and resets t1
	/// without extending the skill.
	/// </summary>
	public void Skill1(){
		if (ground == true && hurt == false && sk3 == false && sk2 == false) {
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1());
		}

	}
	/// <summary>
	/// Waits 0.2 s, then spawns unless a hit or death flag was set meanwhile.
	/// </summary>
	IEnumerator SKK1() {
		yield return new WaitForSeconds (0.2f);
		if (hurt == false && die == false && chet == false) {
			Instantiate (skil1, new Vector3 (ban.transform.position.x, ban.transform.position.y, skil1.transform.position.z), Quaternion.identity);
		}
	}
	public void Skill2(){
		if (ground == true && hurt == false && sk3 == false && sk1 == false) {
			t2 = 0;
			sk2 = true;
			ce.gameObject.GetComponent<AudioSource> ().Play ();

		}

	}
	public void Skill3(){
		if (ground == true && hurt == false && sk1 == false && sk2 == false) {
			ce.gameObject.GetComponent<AudioSource> ().Play ();	
			t3 = 0;
			sk3 = true;
		}

	}

	/// <summary>
	/// danh1 and bay1 start the light stun, cau1, box1 and kik1 the heavy one; box1, bay1 and kik1
	/// also set die, stopping walking until a stun timer clears it.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh1") {
            GetComponent<AudioSource>().Play();
            hurt = true;
			hurt1 = true;
			int n;
			// Range(1,9) yields 1 to 8: one hit in eight knocks the body up and away, the rest
			// slide it away at half speed.
			n = UnityEngine.Random.Range (1, 9);
			if (n==1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "cau1") {
			hurt = true;
			hurt2 = true;
			int n;
			n = UnityEngine.Random.Range (1, 9);
			if (n==1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "box1") {
			hurt = true;
			hurt2 = true;
			die = true;
		}

		if (col.tag == "bay1") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "kik1") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		// Colliders without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer> () != null && col.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName == "stone") {
			myanim.SetBool ("stone", true);
		}
	}
	/// <summary>
	/// Called every physics step of contact, so stuns re-arm after a timer ends and cau1 rolls
	/// again each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box1") { 
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu1") {
			hurt = true;
			hurt2 = true;
		}
		if(col.tag=="len1"){
			hurt = true;
			hurt1 = true;
			die = true;
            mybody.velocity = new Vector2(0,3);
        }
		if (col.tag == "cau1") {
			hurt = true;
			hurt2 = true;
			int n;
			n = UnityEngine.Random.Range (1, 9);
			if (n==1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
	}

	/// <summary>
	/// Each contact's callback overwrites dinh, so with several contacts the last one reported
	/// decides it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		}else {
			dinh = false;	
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;	
		}
	}
}
