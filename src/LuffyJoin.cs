/*
 * Runs a networked player character. Left, Right and Thooi set direction latches that Update turns
 * into horizontal velocity. Jump, attack and skill calls set flags that Update times out. Each
 * frame the owner broadcasts those flags through the Aniim RPC, which writes them into every
 * peer's Animator, while sounds and the armour swing go out as buffered RPCs. Trigger callbacks
 * mark hits by tag, apply knockback and start the hurt1 and hurt2 windows, during which Update
 * calls HelEne's damage methods every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class LuffyJoin : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Left and Right set these latches and only Thooi clears them. If both are set, Update applies
	/// Right's velocity last, so rightward movement wins.
	/// </summary>
	private bool R;
	private bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	/// <summary>
	/// Counts seconds since att was set. The attack flag drops once this passes MaxAttTimer.
	/// </summary>
	public float attTimer;
	public float MaxAttTimer;
	public GameObject Giap;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	/// <summary>
	/// Skill duration timers: sk1 and sk2 last just over 3 seconds, sk3 just over 7 seconds, and
	/// each timer is held at 0 while its skill is off.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Seconds since each skill last started; the control panel compares these against max1 to
	/// max3.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	/// <summary>
	/// Lengths of the hurt1 and hurt2 windows. ht1 and ht2 are the running timers for them.
	/// </summary>
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool stone;
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;


	/// <summary>
	/// Set while touching a wall in mid-air; it stops Update's steering.
	/// </summary>
	public bool dinh;



	void Start () {
		Mau = mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	void Update () {
		
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// Strictly below zero, so a value of exactly 0 does not set chet; nothing here clears it
		// again.
		if (HelEne.Mau < 0) {
			chet = true;
		}

		// Only the owner sends state. All includes the sender, so the owner's own animator is also
		// set through Aniim; calls are not buffered. The ground value sent is from the previous
		// frame, since it is recomputed below.
		if (GetComponent<NetworkView> ().isMine) {
			GetComponent<NetworkView> ().RPC ("Aniim", RPCMode.All, this.ground, this.att, this.sk1, this.sk2, this.sk3, this.hurt, this.die, this.chet, Mathf.Abs (mybody.velocity.x), this.stone);
		}

		// True when any collider in layers las overlaps a circle of radius 0.1 at ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Steering is skipped while hurt, wall-pinned or knocked down, so knockback velocity set
		// by the triggers is not overwritten.
		if(!hurt && !dinh && !die)
		{
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

		if (ground) {
			doubleJump = false;
		}
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

		// At 60 fps demSkil1 passes 3 after about 181 frames, which ends the skill.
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
			

			demSkil3 += Time.deltaTime;
			if (demSkil3 > 7) {
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// HelEne.TruMau is called every frame for hu1 seconds. The shared hurt, stone and die
		// flags are cleared only if hurt2 is not also running, so the hurt2 window keeps control.
		if (hurt1) {
			HelEne.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				if (!hurt2) {
					stone = false;
					die = false;
					hurt = false;
				}
				ht1 = 0;
				hurt1 = false;
			}
		}
		// Ending hurt2 clears the hurt state outright, whether or not hurt1 is still ticking.
		if (hurt2) {

			HelEne.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				stone = false;
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	/// <summary>
	/// Arguments are positional, so this parameter order must match the RPC call in Update.
	/// </summary>
	[RPC]	
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool chett, float sp, bool st)
	{
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);

		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed", sp);
		myanim.SetBool ("stone", st);
	}
	/// <summary>
	/// Mirrors the sprite by making the x scale negative; ATTACKK reads that sign to find the
	/// facing direction.
	/// </summary>
	public void Left()
	{
		transform.localScale = new Vector3 (-3, 3, 1);
		L = true;
	}	
	public void Right()
	{
		transform.localScale = new Vector3 (3, 3, 1);
		R = true;
	}
	/// <summary>
	/// Only the owner clears movement, so on other instances this call changes nothing.
	/// </summary>
	public void Thooi()
	{
		if (GetComponent<NetworkView> ().isMine) {
			R = false;
			L = false;
			mybody.velocity = new Vector2 (0, mybody.velocity.y);
		}
	}
	/// <summary>
	/// On the ground the first branch jumps. In the air the second branch allows one extra jump,
	/// and doubleJump stays set until Update sees ground again.
	/// </summary>
	public void JuMp()
	{
		
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}


	}
	/// <summary>
	/// Lunges at a quarter of speed in the facing direction, for example speed 8 gives 2 units per
	/// second. While sk3 is active, the armour swing also plays on every peer.
	/// </summary>
	public void ATTACKK()
	{
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
		if (sk3 == true) {
			GetComponent<NetworkView> ().RPC ("GiapTan", RPCMode.AllBuffered);
		}

	}
	[RPC]
	void GiapTan()
	{
		Giap.GetComponent<Animator> ().Play ("attack");
	}
	/// <summary>
	/// The t1 cooldown is not checked here. Because sk1 itself is not tested, calling this
	/// mid-skill resets t1 but leaves demSkil1 running.
	/// </summary>
	public void Skill1()
	{
		if (ground == true && hurt == false  && sk3 == false && sk2 == false) {
			GetComponent<NetworkView> ().RPC ("AudiSk1", RPCMode.AllBuffered);
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if (ground == true && hurt == false  && sk3 == false && sk1 == false) {
			// All three skills broadcast the same AudiSk1 sound.
			GetComponent<NetworkView> ().RPC ("AudiSk1", RPCMode.AllBuffered);

			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (ground == true && hurt == false  && sk1 == false && sk2 == false) {
			GetComponent<NetworkView> ().RPC ("AudiSk1", RPCMode.AllBuffered);

			t3 = 0;
			sk3 = true;
		}
	}
	[RPC]
	void AudiSk1(){
		ce.gameObject.GetComponent<AudioSource> ().Play ();

	}
	[RPC]
	void AudiDau(){
		GetComponent<AudioSource> ().Play ();


	}
	/// <summary>
	/// Random.Range(1, 9) on integers returns 1 to 8. A roll of 1 (one in 8) knocks the character
	/// down at full speed and upward at jumpHigh. Any other roll gives a half-speed horizontal
	/// shove away from the collider.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<NetworkView> ().RPC ("AudiDau", RPCMode.AllBuffered);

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
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);

				}
			}

		}
		if (col.tag == "cau") {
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
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);

				}
			}
		}
		// These tags set hurt state without any knockback velocity.
		if (col.tag == "giu") {
			hurt = true;
			hurt2 = true;
		

		}
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;

			die = true;

		}
		// Knockback uses a fixed horizontal speed of 10 rather than speed.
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
		// Triggers without a SpriteRenderer are skipped here. The stone flag reaches
		// the animator through the next Aniim RPC.
		if (col.gameObject.GetComponent<SpriteRenderer> () != null && col.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName == "stone") {
			stone = true;

		}
	}
	/// <summary>
	/// Runs on every physics step while overlapping, and only for the owner. The cau roll repeats
	/// on each step, so longer contact raises the chance of a knockdown.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (GetComponent<NetworkView> ().isMine) {
			if (col.tag == "box") {
				hurt = true;
				hurt2 = true;
				die = true;
			}


			if (col.tag == "giu") {


				hurt = true;
				hurt2 = true;


			}
			// Pins the character with an upward velocity of 3 and no horizontal motion.
			if (col.tag == "len") {
				hurt = true;
				hurt1 = true;
				die = true;
				mybody.velocity = new Vector2 (0, 3);
			}
			if (col.tag == "cau") {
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
						mybody.velocity = new Vector2 (speed / 2, 0);
					} else {
						mybody.velocity = new Vector2 (-speed / 2, 0);

					}
				}


			}
		}
	}
	/// <summary>
	/// dinh is set only when the wall is touched while airborne; any other collision clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall"&& ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall" ) {
			dinh = false;
		} 
	}
}
