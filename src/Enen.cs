/*
 * Drives a health-based fighter that turns toward the object tagged "pla", walks in one-second
 * bursts and fires an attack animation trigger on timers. Hit triggers set hurt and die with
 * knockback; while hurt, health drains over time, and at zero or below chet is set and the object
 * is removed one second later. Update clears hurt and die after hu seconds and moves only when no
 * flag is set.
 */
using UnityEngine;
using System.Collections;

public class Enen : MonoBehaviour {
	public int k;
	public float speed;
	public bool di;
	Rigidbody2D mybody;
	Animator myanim;
	public float ScaleX;
	public float ScaleY;
	public GameObject plaa;
	public bool die;
	public bool hurt;
	public bool chet;
	public float Mau;
	public float maumax;
	public float hu;
	float ht1;
	void Start () {
		// Health starts full from maumax.
		Mau = maumax;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		plaa = GameObject.FindGameObjectWithTag ("pla");
		// Movee repeats at an interval drawn once between 0 and 2 seconds.
		InvokeRepeating ("Movee", 1, Random.Range (0, 2.0f));
		// The integer overload gives a fixed attack interval of 2, 3 or 4 seconds.
		InvokeRepeating ("Attackk", 1, (Random.Range (2, 5)));
	}
	void Update () {
		Aniim ();
		if (plaa.transform.position.x > transform.position.x) {
			StartCoroutine (XOay1());
		} else {
			StartCoroutine (XOay());
		}
		if (Mau <= 0) {
			chet = true;
			Destroy (gameObject, 1f);
		}
		if (hurt == true) {
			// Health drains at 2 per second while hurt; with hu at 1.5, one hit costs about 3
			// health.
			Mau -= 2f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu) {
				myanim.SetBool ("stone", false);
				die = false;
				ht1 = 0;
				hurt = false;
			}
		}
		if (die == false && chet == false) {
			if (hurt == false) {
				if (di == true) {
					// With a positive ScaleX, a player on the left gives a positive scale and
					// -speed, so the walk heads toward the player.
					if (transform.localScale.x > 0) {
						mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
					} else {
						mybody.velocity = new Vector2 (speed, mybody.velocity.y);
					}
				}
			}
		}
	}
	void Aniim () {
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
	}
	void Movee () {
		// di is set for one second per call, and thoi clears it afterwards.
		di = true;
		StartCoroutine (thoi());
	}
	IEnumerator thoi () {
		yield return new WaitForSeconds (1);
		di = false;
	}
	void Attackk () {
		if (die == false && chet == false && hurt == false) {
			myanim.SetTrigger ("att");
		}
	}
	IEnumerator XOay () {
		yield return new WaitForSeconds (0.5f);
		// The signs here are the reverse of Enemy: a player to the left gives +ScaleX.
		transform.localScale = new Vector3 (ScaleX , ScaleY , 1);
	}
	IEnumerator XOay1 () {
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (-ScaleX , ScaleY , 1);
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play ();
			hurt = true;
			// A separate local roll from 1 to 8, so one hit in eight knocks down, with the field
			// hu left unchanged.
			int hu = Random.Range (1, 9);
			if (hu == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, 12);
				} else {
					mybody.velocity = new Vector2 (-10, 12);
				}
			}
			else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, 0);
				} else {
					mybody.velocity = new Vector2 (-10, 0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			int hu = Random.Range (1, 9);
			if (hu == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, 12);
				} else {
					mybody.velocity = new Vector2 (-10, 12);
				}
			}
			else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, 0);
				} else {
					mybody.velocity = new Vector2 (-10, 0);
				}
			}
		}
		if (col.tag == "box") {
				die = true;
				hurt = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			die = true;
			   if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, 12);
				} else {
					mybody.velocity = new Vector2 (-10, 12);
				}
		}
		if (col.tag == "kik") {
			hurt = true;
			die = true;
			   if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, 12);
				} else {
					mybody.velocity = new Vector2 (-10, 12);
				}
		}
		if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone") {
		   myanim.SetBool ("stone", true);
		}
	}
	void OnTriggerStay2D (Collider2D col) {
		if (col.tag == "box") {
			die = true;
			hurt = true;
		}
		if (col.tag == "giu") {
			hurt = true;
		}
		// A len overlap keeps the fighter hurt and lifts it at 3 units per second on every physics
		// step.
		if (col.tag == "len"){
			hurt = true;
			mybody.velocity = new Vector2 (0, 3);
		}
		if (col.tag == "cau") {
			hurt = true;
			int hu = Random.Range (1, 9);
			if (hu == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, 12);
				} else {
					mybody.velocity = new Vector2 (-10, 12);
				}
			}
			else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, 0);
				} else {
					mybody.velocity = new Vector2 (-10, 0);
				}
			}
		}
	}
}
