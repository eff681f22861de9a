/*
 * Runs an AI opponent with the player's move set and no networking. Each frame Update finds the
 * object tagged "ene" and turns toward it after half a second. After a 3-second start delay, and
 * while not hurt, down or dead, Movve rolls a random number to walk, stop, jump or start a skill
 * whose cooldown has passed. A linecast from stat to attt triggers attacks, Aniim feeds the
 * Animator directly, and hurt windows call HealthPla's damage methods every frame.
 */
using UnityEngine;
using System.Collections;

public class LufyPla : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public GameObject plaa;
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
	public GameObject Giap;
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
	/// Start-delay counter. It stops growing once it reaches 3, and Movve needs it above 3.
	/// </summary>
	public float demm;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectWithTag ("ene");
		Mau = mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	void Update () {
		// Looked up again every frame so a replaced opponent is picked up. While no object is tagged
		// "ene", the position read below is skipped.
		plaa = GameObject.FindGameObjectWithTag ("ene");
		if(demm < 3){
			demm += Time.deltaTime;
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		Aniim ();
		// Uses <= here, so a value of exactly 0 already sets chet.
		if (HealthPla.Mau <= 0) {
			chet = true;
		}
		if (hurt == false && demm > 3 && chet == false && die == false) {
			Movve ();
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);




		// A coroutine is started every frame, and each one sets the facing after 0.5 seconds. At
		// 60 fps about 30 are pending at once, and facing trails the target by half a second.
		if (plaa != null && transform.position.x > plaa.transform.position.x) {
			StartCoroutine (XOOay1 ());	

		} else if (plaa != null) {
			StartCoroutine (XOOay2 ());	
		}
		if (ground) {
			doubleJump = false;
		}

		// The linecast is refreshed only when idle, so during a skill or hurt state sightAtt keeps
		// its last value.
		if (hurt == false && sk1 == false && sk2 == false && sk3 == false ) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		// Attack repeats every frame while the target is in sight, lunging and replaying the
		// armour swing each time.
		if (sightAtt == true && hurt == false && chet == false) {
			Attackk ();
		} else {
			att = false;
		}





		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 3) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 3) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			// Range(0, 10) returns 0 to 9, so the armour swing plays on about one frame in 10.
			int rdm = Random.Range (0, 10);
			if(rdm == 3){
				Giap.GetComponent<Animator> ().Play ("attack");
			}

			demSkil3 += Time.deltaTime;
			if (demSkil3 > 7) {
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// The stone animator flag is cleared directly here, because this class keeps no stone
		// field.
		if (hurt1) {
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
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
		if (hurt2) {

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
	IEnumerator XOOay1()
	{
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (-3, 3, 1);
	}
	IEnumerator XOOay2()
	{
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (3, 3, 1);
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
	}
	void Movve(){
		// Returns 1 to 149. Rolls 1 to 10 walk in the facing direction, 11 to 14 stop if grounded,
		// 80 jumps, and 20, 30 or 40 start a skill whose cooldown has passed. All other rolls do
		// nothing, so each skill has about a 1 in 149 chance per eligible frame.
		int rdm = Random.Range (1, 150);
		if (hurt == false) {

			if (rdm >= 1 && rdm <= 10) {
				if (transform.localScale.x>0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);	
				}
				else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}



			}
			if (rdm > 10 && rdm <15 && ground) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}

			if (rdm == 80 ) {
				Jumpp ();
			}
			if (rdm == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (rdm == 30 && t2 >= max2) {
				
				Skill2 ();
			}
			if (rdm == 40 && t3>= max3 ) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);

				Skill3 ();
			}

		}
	}
	/// <summary>
	/// Unlike JuMp, the second branch does not test ground. A grounded call with doubleJump unset
	/// runs both branches and uses up the extra jump at once.
	/// </summary>
	public void Jumpp(){

		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}

	}
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
		Giap.GetComponent<Animator> ().Play ("attack");
	}
	public void Skill1(){
		if (ground == true && hurt == false && sk3 == false && sk2 == false ) {
			ce.gameObject.GetComponent<AudioSource> ().Play ();
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2(){
		if (ground == true && hurt == false && sk3 == false && sk1 == false ) {
			ce.gameObject.GetComponent<AudioSource> ().Play ();
			t2 = 0;
			sk2 = true;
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
	/// Hit tags end in 1. The same one-in-8 knockdown roll applies as in the player's trigger
	/// handling.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh1") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;

			int dei = Random.Range (1, 9);
			if (dei == 1) {

				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);

				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed /2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);

				}
			}

		}
		if (col.tag == "cau1") {
			hurt = true;
			hurt2 = true;
			int dei = Random.Range (1, 9);
			if (dei == 1) {

				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);

				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed /2, 0);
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
		// Triggers without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer> () != null && col.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName == "stone") {
			myanim.SetBool ("stone", true);

		}
	}
	/// <summary>
	/// There is no ownership check here. Each physics step inside a cau1 trigger rolls the
	/// knockdown again.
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
		if (col.tag == "len1") {
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, 3);
		}
		if (col.tag == "cau1") {
			hurt = true;
			hurt2 = true;
			int dei = Random.Range (1, 9);
			if (dei == 1) {

				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);

				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed /2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);

				}
			}


		}
	}


}
