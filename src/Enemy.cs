/*
 * Drives a fighter that turns toward the object tagged "pla", lunges on a repeating timer, and
 * reacts to hit triggers through Rigidbody2D velocity and Animator flags. Trigger handlers only
 * set hurt and die and a knockback velocity. Update counts the hurt time down, clears the flags,
 * and resumes walking only when none of die, chet or hurt is set.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	public float speed;
	public bool di;
	Rigidbody2D mybody;
	Animator myanim;
	public float ScaleX;
	public float ScaleY;
	public GameObject plaa;
	public bool ground;
	public bool die;
	public bool hurt;
	public bool chet;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public float hu;
	float ht1;
	public float diee;
	void Start () {
		// The integer overload excludes the upper bound, so speed is 7, 8, 9 or 10.
		speed = Random.Range (7, 11);
		ground = true;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		plaa = GameObject.FindGameObjectWithTag ("pla");
		// The repeat interval is drawn once, between 0 and 1 second, and then stays fixed.
		InvokeRepeating ("Attackk", 0.1f, Random.Range (0, 1.0f));
	}
	void Update () {
		Destroy (gameObject, diee);
		Aniim ();
		// A new half-second delayed turn starts every frame, so facing follows the player's side
		// with a 0.5 second lag.
		if (plaa.transform.position.x > transform.position.x) {
			StartCoroutine (XOay1());
		} else {
			StartCoroutine (XOay());
		}
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		if (hurt == true) {
			ht1 += Time.deltaTime;
			// Recovery after hu seconds also clears die and the stone flag, so a knockdown ends on
			// the same timer as a plain hit.
			if (ht1 > hu) {
				myanim.SetBool ("stone", false);
				die = false;
				ht1 = 0;
				hurt = false;
			}
		}
		// Walking applies only while di is set and no hit or death flag is active; a positive x
		// scale walks at -speed.
		if (die == false && chet == false) {
			if (hurt == false) {
				if (di == true) {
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
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
	}
	public void Attackk () {
		if (die == true || chet == true || hurt == true) {
			return;
		}
		att = true;
		// The lunge uses the opposite sign to walking: a positive x scale gives +speed.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
	}
	}
	IEnumerator XOay () {
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (-ScaleX , ScaleY , 1);
	}
	IEnumerator XOay1 () {
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3 (ScaleX , ScaleY , 1);
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play ();
			hurt = true;
			// This local hu shadows the recovery-time field; Random.Range(1, 9) yields 1 to 8, so
			// one hit in eight knocks down.
			int hu = Random.Range (1, 9);
			if (hu == 1) {
				die = true;
				// Knockback points away from the hitter: standing to its right gives (20, 12).
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (20, 12);
				} else {
					mybody.velocity = new Vector2 (-20, 12);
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
					mybody.velocity = new Vector2 (20, 12);
				} else {
					mybody.velocity = new Vector2 (-20, 12);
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
		// Triggers without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone") {
		   myanim.SetBool ("stone", true);
		}
	}
	/// <summary>
	/// Runs on every physics step while overlapping, so a lingering cau trigger re-rolls the
	/// one-in-eight knockdown each step.
	/// </summary>
	void OnTriggerStay2D (Collider2D col) {
		if (col.tag == "box") {
			die = true;
			hurt = true;
		}
		if (col.tag == "giu") {
			hurt = true;
		}
		if (col.tag == "cau") {

			hurt = true;
			int hu = Random.Range (1, 9);
			if (hu == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (20, 12);
				} else {
					mybody.velocity = new Vector2 (-20, 12);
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
