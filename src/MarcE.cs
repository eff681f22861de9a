/*
 * Runs an automated fighter with the same skills, hurt phases and Animator parameters as the
 * hand-driven one. Start finds the object tagged "pla"; Update turns to face it after a delay and
 * attacks when a line cast from stat to attt hits a layer in mas. After the first 3 seconds, Movve
 * rolls a random action each frame. Hits are keyed to tags without the "1" suffix. Hurt phases
 * drain both the local Mau and HealthEne, and HealthEne.Mau decides chet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarcE : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// Found by tag in Start and read every Update, so an object with that tag must exist in the
	/// scene.
	/// </summary>
	public GameObject plaa;
	public float speed;
	public float jumpHigh;
	private bool  R;
	private bool  L;
	public bool  ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public Transform ban;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public GameObject Dan;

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
	private float ht1;
	private float ht2;

	public bool die;
	public bool chet;
	public float Mau ;
	public float mauMax ;
	/// <summary>
	/// Start-up delay counter; movement stays off until it passes 3 seconds.
	/// </summary>
	public float demm ;
	/// <summary>
	/// stat and attt are the ends of the sight line; sightAtt stores whether it hit.
	/// </summary>
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;



	// Use this for initialization
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectWithTag ("pla");
		Mau = mauMax;
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Growth stops once demm reaches 3, just past it, so the Movve gate stays open from then
		// on.
		if (demm < 3) {
			demm += Time.deltaTime;
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		Aniim ();
		if (HealthEne.Mau <= 0) {
			chet = true;
		}
		if (hurt == false &&demm > 3 && chet == false && die == false && sk2 == false && sk1 == false) {
			Movve ();
		}

		ground = Physics2D.OverlapCircle ((Vector2)ce.transform.position, 0.1f, las);
		// Starts a new coroutine every frame, each applying its facing 0.5 s later. Facing
		// therefore follows the target with half a second of lag, and each coroutine checks sk2
		// when it fires so a dash is not turned.
		if (transform.position.x > plaa.transform.position.x) {
			StartCoroutine (XOOay1 ());
		} else {
			StartCoroutine (XOOay2 ());
		}
		if (ground == true) {
			doubleJump = false;
		}
		if (hurt == false && sk1 == false && sk2 == false) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			// sightAtt keeps its last value while hurt or during skills 1 and 2, but Attackk waits
			// until the fighter is free of them again and chet is false.
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		// Without sight, att is forced false each frame; attack state lasts only while the line
		// keeps hitting.
		if (sightAtt && hurt == false && chet == false && sk1 == false && sk2 == false) {
			Attackk ();
		} else {
			att = false;
		}
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0f;
		}
		if (sk2 == true) {
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) {
				jumpHigh = 12;
				demSkil2 = 0f;
				sk2 = false;
			}
		} else {
			demSkil2 = 0f;
		}
		// Random.Range(1, 10) returns 1 to 9, so each frame of skill 3 has a 1-in-9 chance of an
		// extra fast lunge.
		if (sk3 == true) {
			jumpHigh = 0;
			int n = Random.Range (1, 10);
			if (n == 3) {
				Attackk ();
			}
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 7.5f) {
				demSkil3 = 0f;
				jumpHigh = 12;
				sk3 = false;
			}
		} else {
			demSkil3 = 0f;
		}

		// Drains Mau at 1 per second as well as calling HealthEne.TruMau; for example, hu1 = 0.5
		// costs about 0.5.
		if (hurt1) {
			Mau -= Time.deltaTime;
			HealthEne.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				if (!hurt2) {
					myanim.SetBool ("stone", false);
					die = false;
					hurt = false;
				}
				ht1 = 0f;
				hurt1 = false;
			}
		}
		// Drains Mau at 2 per second for the length of the phase.
		if (hurt2) {
			Mau -= 2 * Time.deltaTime;
			HealthEne.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				myanim.SetBool ("stone", false);
				die = false;
				ht2 = 0f;
				hurt = false;
				hurt2 =false;
			}
		}
	}
	IEnumerator XOOay1(){
		yield return new WaitForSeconds (0.5f);
		if (sk2 == false) {
			transform.localScale = new Vector3 (-3.2f, 3.2f, 1f);
		}
	}
	IEnumerator XOOay2(){
		yield return new WaitForSeconds (0.5f);
		if (sk2 == false) {
			transform.localScale = new Vector3 (3.2f, 3.2f, 1f);
		}
	}

	private void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1",sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// Rolls n from 1 to 99 each call. 1 to 10 walks in the facing direction, 11 to 14 stops if
	/// grounded, and 80 jumps. 20, 30 and 40 try a skill only once its t counter has reached max1,
	/// max2 or max3. Any other roll leaves velocity as it is.
	/// </summary>
	private void Movve(){
		int n = Random.Range (1, 100);
		if (hurt == false) {
			if (n >= 1 && n <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			if (n > 10 && n < 15 && ground == true) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if (n == 80) {
				Jumpp ();
			}
			if (n == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (n == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (n == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
					Skill3 ();
				
			}
		}

	}
	/// <summary>
	/// The second branch does not require being airborne. A grounded jump therefore also marks
	/// doubleJump, which the next grounded Update clears.
	/// </summary>
	public void Jumpp(){
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void Attackk(){
		att = true;
		if (sk3 == false) {
			if (transform.localScale.x > 0) {
				mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
			}
		}else if(transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed*3, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed*3, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Unlike the hand-driven version, this also refuses to start during skill 3.
	/// </summary>
	public void Skill1(){
		if(ground == true && hurt == false && sk2==false && sk3 == false){
			ce.GetComponent<AudioSource> ().Play ();
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1());
		}
	}
	IEnumerator SKK1(){
		yield return new WaitForSeconds (0.1f);
		mybody.velocity = new Vector2 (0, jumpHigh);
		yield return new WaitForSeconds (0.3f);
		if (chet == false) {
			GameObject BanC = (GameObject)	Instantiate (Dan, ban.transform.position, ban.transform.rotation);
			if (transform.localScale.x >0) {
				BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(40,-50);
			}else{
				float t = BanC.transform.localScale.x;
				t = -t;
				BanC.transform.localScale = new Vector3 (t, BanC.transform.localScale.y, 1f);
				BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-40,-50);

			}
		}
	}
	/// <summary>
	/// Also blocked during skill 3.
	/// </summary>
	public void Skill2(){
		if(ground == true && hurt == false && sk1 == false && sk3 == false){
			t2 = 0;
			sk2 = true;
			StartCoroutine (SKK2());

		}
	}
	/// <summary>
	/// The dash direction comes from localScale, which the facing coroutines leave alone while sk2
	/// is set.
	/// </summary>
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.5f);
		if (die == false) {
			if (transform.localScale.x > 0) {
				mybody.velocity = new Vector2 (speed * 3, 0);
			} else {
				mybody.velocity = new Vector2 (-speed * 3, 0);
			}
		}


	}
	public void Skill3(){
		if(ground == true && hurt == false && sk1 == false && sk2 == false){
			ban.GetComponent<AudioSource> ().Play ();
			t3 = 0;
			sk3 = true;
		}
	}
	/// <summary>
	/// Same hit rules as the hand-driven fighter, keyed to danh, cau, box, bay and kik. danh and
	/// cau knock down with a 1-in-8 chance.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else if(transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else if(transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;

		}
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}

		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		// Hitting triggers without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone") {
			myanim.SetBool ("stone", true);
		}
	}
	/// <summary>
	/// Repeats every physics step while overlapping, renewing the hurt phases and rerolling the cau
	/// knockdown chance each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu") {
			hurt = true;
			hurt2 = true;
		}
		// Lifts at a quarter of jumpHigh each step, which is 0 while skill 2 or 3 holds jumpHigh
		// at 0.
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh/ 4);

		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else if(transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}
	}
}
