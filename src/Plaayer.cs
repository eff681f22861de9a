/*
 * Drives a fighter that turns toward an object tagged "ene", lunges on a repeating timer and
 * reacts to hit triggers through Rigidbody2D velocity and Animator flags. It mirrors Enemy but
 * responds to the 1-suffixed tags such as danh1 and cau1. Trigger handlers set hurt, die and
 * knockback. Update counts the hurt time down, clears the flags, and allows walking only when none
 * of die, chet or hurt is set.
 */
using UnityEngine;
using System.Collections;

public class Plaayer : MonoBehaviour {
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
		// The integer overload excludes 11, so speed is 7, 8, 9 or 10.
		speed = Random.Range (7, 11);
		ground = true;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		// Looked up here; Update looks again whenever the target is missing or destroyed.
		plaa = GameObject.FindGameObjectWithTag ("ene");
		// The interval is drawn once between 0 and 1 second and stays fixed.
		InvokeRepeating ("Attackk", 0.1f, Random.Range (0, 1.0f));
	}
	void Update () {
		// Removal is requested diee seconds ahead, and the request is repeated on every frame.
		Destroy (gameObject, diee);
		Aniim ();
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		}
		// With no enemy found, the facing is left unchanged for this frame; otherwise a turn lands
		// 0.5 seconds after each frame's check.
		if (plaa != null && plaa.transform.position.x > transform.position.x) {
			StartCoroutine (XOay1());
		} else if (plaa != null) {
			StartCoroutine (XOay());
		}
		if (att == true) {
			attTimer += Time.deltaTime;
			// att stays true just past MaxAttTimer seconds; with 0.3 it lasts about 0.3 seconds.
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		if (hurt == true) {
			ht1 += Time.deltaTime;
			// After hu seconds of hurt, the stone, die and hurt flags all clear together.
			if (ht1 > hu) {
				myanim.SetBool ("stone", false);
				die = false;
				ht1 = 0;
				hurt = false;
			}
		}
		// Walking runs only while di is set and no hit or death flag is active; a positive x scale
		// gives -speed.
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
		// Skipped while knocked down, dead or hurt, without cancelling the repeating invoke.
		if (die == true || chet == true || hurt == true) {
			return;
		}
		att = true;
		// The lunge takes the opposite sign to walking, so a positive x scale moves at +speed.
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
		if (col.tag == "danh1") {
			GetComponent<AudioSource>().Play ();
			hurt = true;
			// A local roll from 1 to 8 that shadows the field hu; a roll of 1 makes one hit in
			// eight a knockdown.
			int hu = Random.Range (1, 9);
			if (hu == 1) {
				die = true;
				// Knockback points away from the hitter: being to its right gives (20, 12).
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
		if (col.tag == "cau1") {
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
		if (col.tag == "box1") {
				die = true;
				hurt = true;
		}
		if (col.tag == "bay1") {
			hurt = true;
			die = true;
			   if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, 12);
				} else {
					mybody.velocity = new Vector2 (-10, 12);
				}
		}
		if (col.tag == "kik1") {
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
	/// Runs on every physics step while overlapping, so a lingering cau1 trigger re-rolls the
	/// knockdown each step.
	/// </summary>
	void OnTriggerStay2D (Collider2D col) {
		if (col.tag == "box1") {
			die = true;
			hurt = true;
		}
		if (col.tag == "giu1") {
			hurt = true;
		}

		if (col.tag == "cau1") {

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
