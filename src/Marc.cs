/*
 * Runs one fighter whose actions come from calls to its public methods Left, Right, Thooi, JuMp,
 * ATTACKK and Skill1 to Skill3. Those calls only set flags, start coroutines or write the
 * Rigidbody2D velocity. Each Update advances timers, refreshes the ground test, applies walking
 * velocity, ends skills after fixed durations, and runs the hurt phases that call HealthPla each
 * frame. Trigger and collision callbacks turn hits into hurt flags and knockback, chosen by the
 * other collider's tag. Aniim copies the resulting state to the Animator once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Marc : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Right sets R and Left sets L, and only Thooi clears them. If both are set, R wins because
	/// Update applies it second.
	/// </summary>
	private bool  R;
	private bool  L;
	/// <summary>
	/// Recomputed every Update from an overlap circle of radius 0.1 at ce, limited to the layers in
	/// las.
	/// </summary>
	public bool  ground;
	/// <summary>
	/// True once the air jump is spent. It is cleared on any frame where ground is true.
	/// </summary>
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

	/// <summary>
	/// Seconds each skill flag has been active. Each counter is forced back to 0 on every frame its
	/// flag is off.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;


	/// <summary>
	/// Seconds since each skill last started. Skill1, Skill2 and Skill3 reset them to 0.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	public bool hurt;

	/// <summary>
	/// hurt1 and hurt2 are independent damage phases lasting hu1 and hu2 seconds. ht1 and ht2 hold
	/// the elapsed time of each phase.
	/// </summary>
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;

	/// <summary>
	/// die marks a knockdown and is cleared when a hurt phase ends. chet is set from HealthPla.Mau
	/// and never cleared in this class.
	/// </summary>
	public bool die;
	public bool chet;
	public float Mau ;
	public float mauMax ;

	/// <summary>
	/// While true, Update stops steering, so pressing into a wall in the air does not hold the body
	/// against it.
	/// </summary>
	public bool dinh;

	// Use this for initialization
	void Start () {
		Mau = mauMax;
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// The comparison is strict, so a health of exactly 0 does not set chet.
		if (HealthPla.Mau < 0) {
			chet = true;
		}
		// Runs before ground is refreshed below, so the animator sees the previous frame's ground
		// value.
		Aniim ();
		ground = Physics2D.OverlapCircle ((Vector2)ce.transform.position, 0.1f, las);
		// Skipping steering while hurt, on a wall or knocked down keeps the knockback velocity
		// from being overwritten by walking.
		if (hurt == false && dinh == false && die == false) {
			if (L) {
			mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			} 
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if (ground == true) {
			doubleJump = false;
		}
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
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
		// Holding jumpHigh at 0 makes JuMp and SKK1 push with zero vertical speed for 1.5 s.
		// jumpHigh is then set to 12, whatever value it had in the inspector.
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
		// Same jump lock as skill 2, but for 7.5 s.
		if (sk3 == true) {
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 7.5f) {
				demSkil3 = 0f;
				jumpHigh = 12;
				sk3 = false;
			}
		} else {
			demSkil3 = 0f;
		}

		// Calls HealthPla.TruMau every frame for about hu1 seconds; for example, hu1 = 0.5 at 60
		// fps gives about 31 calls. If hurt2 is still running, the shared flags stay set so the
		// longer phase ends the knockdown.
		if (hurt1) {
			HealthPla.TruMau ();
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
		// Ends unconditionally, clearing the stone animation, die and hurt even if hurt1 is still
		// counting.
		if (hurt2) {
			HealthPla.TruNhiuMau ();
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
	/// A negative x scale mirrors the sprite. ATTACKK, SKK1 and SKK2 read the sign of localScale.x
	/// to pick a direction.
	/// </summary>
	public void Left(){
		transform.localScale = new Vector3 (-3.2f, 3.2f, 1f);
		L = true;

	}
	public void Right(){
		transform.localScale = new Vector3 (3.2f, 3.2f, 1f);
		R = true;

	}
	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	/// <summary>
	/// On the ground only the first branch runs, because ground is still true. In the air a single
	/// extra jump is allowed until ground resets doubleJump.
	/// </summary>
	public void JuMp(){
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Lunges in the facing direction: speed/4 normally, speed*3 while sk3 is on. For example,
	/// speed 8 gives 2 or 24.
	/// </summary>
	public void ATTACKK(){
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
	/// Checks no cooldown here; t1 is only reset.
	/// </summary>
	public void Skill1(){
		if(ground == true && hurt == false && sk2==false){
			ce.GetComponent<AudioSource> ().Play ();
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1());
				
		}
	}
	/// <summary>
	/// Jumps straight up 0.1 s after start, then 0.3 s later spawns Dan at ban moving at (±40,
	/// -50). When facing left the copy's x scale is negated, but only if chet is still false.
	/// </summary>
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
	public void Skill2(){
		if(ground == true && hurt == false && sk1 == false){
			t2 = 0;
			sk2 = true;
			StartCoroutine (SKK2());

		}
	}
	/// <summary>
	/// After 0.5 s, dashes at three times speed with vertical velocity forced to 0, unless knocked
	/// down by then.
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
	/// <summary>
	/// Starts no coroutine. The skill acts through ATTACKK's faster lunge and the jump lock in
	/// Update.
	/// </summary>
	public void Skill3(){
		if(ground == true && hurt == false && sk1 == false && sk2 == false){
			ban.GetComponent<AudioSource> ().Play ();
			t3 = 0;
			sk3 = true;
		}
	}

	/// <summary>
	/// Random.Range(1, 9) on ints returns 1 to 8, so danh1 and cau1 hits knock down with a 1-in-8
	/// chance and otherwise push away at speed/2. The box1, bay1 and kik1 tags always set die.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh1") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				// Pushes away from the collider: positive x when this body is to its right.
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
		if (col.tag == "cau1") {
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
		// Sets flags only and leaves velocity unchanged.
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
			die = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		// Triggers without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone") {
			myanim.SetBool ("stone", true);
		}
	}
	/// <summary>
	/// Runs each physics step while overlapping, so these tags keep re-setting the hurt flags. The
	/// damage phases restart as soon as they expire, and cau1 rerolls its knockdown chance every
	/// step.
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
			// While skill 2 or 3 holds jumpHigh at 0, this lift is 0 too.
			mybody.velocity = new Vector2 (0, jumpHigh/ 4);

		}
		if (col.tag == "cau1") {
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
	/// <summary>
	/// Any contact with a non-wall collider, or touching a wall while grounded, sets dinh to false.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;

		} else {
			dinh = false;
		}
	}

	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}

}
