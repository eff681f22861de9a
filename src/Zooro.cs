/*
 * Moves and animates the character that Control2's buttons drive. Action methods set facing, flags
 * and velocity; Update steers unless hurt, dinh or die blocks it, counts the cooldowns t1–t3 that
 * Control2 compares with max1–max3, ends attack, skill and stun states by timer, and mirrors the
 * flags into the Animator. Skill1 and Skill2 act through timed coroutines, and physics callbacks
 * set stun, knockdown and wall flags by the tag touched.
 */
using UnityEngine;
using System.Collections;

public class Zooro : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;

	bool R ;
	bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public Transform ban;
	public GameObject skil1;
	public bool sk1,sk2,sk3;
	public float demSkil1,demSkil2,demSkil3;
	/// <summary>
	/// Reset to 0 when a skill call is accepted and counted up every frame; with max1 of 5,
	/// Control2 turns b1 on 5 s after Skill1 fires.
	/// </summary>
	public float t1,t2,t3;
	public float max1,max2,max3;
	public bool hurt, hurt1,hurt2;
	public float hu1,hu2;
	float ht1,ht2;
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;
    public bool dinh;
    // Use this for initialization
    void Start () {
		Mau = mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if (HealthPla.Mau < 0) 
		{
			chet=true;
		}
		// Aniim reads ground before the next line refreshes it, so the Animator gets last frame's
		// value.
		Aniim ();
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Only x is written, keeping y for gravity and jumps; while blocked, a knockback set by
		// the triggers is left to physics, and R wins over L if both are held.
		if (!hurt && !dinh &&!die)
		{
		if (L) {
			mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
		}
		if (R) {
			mybody.velocity = new Vector2 (speed, mybody.velocity.y);
		}
		}
		if (ground) 
		{
			doubleJump = false;
		}
		if (att) 
		{
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) 
			{
				attTimer = 0;
				att = false;
			}
		}
		if (sk1) 
		{
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.8f) 
			{
				demSkil1 = 0;
				sk1 = false;
			}
		} else 
		{
			demSkil1 = 0;
		}
		if (sk2) 
		{
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) 
			{
				demSkil2 = 0;
				sk2 = false;
			}
		} else 
		{
			demSkil2 = 0;
		}
		// sk3 here only holds the 4 s animation state and leaves jumpHigh at its Inspector value.
		if (sk3) 
		{
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 4f) 
			{
				demSkil3 = 0;
				sk3 = false;
			}
		} 
		else 
		{
			demSkil3 = 0;
		}
		// TruMau is called every frame until hu1 seconds pass. The heavy timer ending clears the
		// shared hurt and die flags, even while the light one still runs. The light timer leaves
		// them to a heavy stun that still runs.
		if (hurt1)
		{
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) 
			{
				if (!hurt2)
				{
					myanim.SetBool ("stone", false);
					die = false;
					hurt = false;
				}
				ht1 = 0;
				hurt1 = false;
			}
		}
		if (hurt2) 
		{
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) 
			{
				myanim.SetBool ("stone", false);
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
		
	}

	void Aniim()
	{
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
	public void Thooi()
	{
			R = false;
			L = false;
			mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	public void JuMp()
	{
		// From the ground the jump leaves doubleJump false, so one extra jump remains in the air;
		// it sets the flag and later presses do nothing until ground clears it.
		if (ground) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
				doubleJump = true;
		}
	}
	public void ATTACKK()
	{
		att = true;
		if (transform.localScale.x > 0) 
		{
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else 
		{
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	public void Skill1()
	{
		// Needs ground, no stun and no other running skill; sk1 is not checked, so a repeat call
		// while it runs restarts t1 and starts another three-shot SKK1.
		if (ground && !hurt && !sk3 && !sk2) 
		{
				t1 = 0;
				sk1 = true;
				StartCoroutine (SKK1 ());
		}
	}
	IEnumerator SKK1()
	{
		// Clones spawn 0.8, 1.1 and 1.4 s after the call, inside the 1.8 s sk1 state, each at ban
		// with identity rotation.
		yield return new WaitForSeconds(0.8f);
		GameObject BanClone = (GameObject)Instantiate (skil1, ban.transform.position, Quaternion.identity);
		// Facing is read at each spawn, so turning mid-skill changes only the later clones; a
		// left-facing clone gets its prefab x scale negated.
		if (transform.localScale.x < 0) 
		{
			float t = BanClone.transform.localScale.x;
			t=-t;
			BanClone.transform.localScale = new Vector3 (t, BanClone.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.3f);
		GameObject BanClone1 = (GameObject)Instantiate (skil1, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) 
		{
			float t = BanClone1.transform.localScale.x;
			t=-t;
			BanClone1.transform.localScale = new Vector3 (t, BanClone1.transform.localScale.y, 1);
		}
		yield return new WaitForSeconds(0.3f);
		GameObject BanClone2 = (GameObject)Instantiate (skil1, ban.transform.position, Quaternion.identity);
		if (transform.localScale.x < 0) 
		{
			float t = BanClone2.transform.localScale.x;
			t = -t;
			BanClone2.transform.localScale = new Vector3 (t, BanClone2.transform.localScale.y, 1);
		}
	}
	public void Skill2()
	{
		if (ground && !hurt && !sk3 && !sk1) 
		{
				t2 = 0;
				sk2 = true;
				ce.gameObject.GetComponent<AudioSource> ().Play ();
				StartCoroutine (SKK2 ());
		}
	}
	IEnumerator SKK2()
	{
		// The dash comes 0.4 s into the 1.5 s sk2 state at five times speed with y zeroed; held L
		// or R steering in later frames can replace it.
		yield return new WaitForSeconds(0.4f);
		if (transform.localScale.x > 0) 
		{
			mybody.velocity = new Vector2 (speed*5, 0);
		} else 
		{
			mybody.velocity = new Vector2 (-speed*5, 0);
		}
	}
	public void Skill3()
	{
		if (ground && !hurt && !sk1 && !sk2)
		{
				t3 = 0;
				sk3 = true;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh1") 
		{
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// Integer Random.Range excludes 9, so a is 1 to 8 and one hit in eight knocks down;
			// with speed 6 and jumpHigh 12 the push is 6,12 away from the collider, otherwise 3,0.
			int a = Random.Range (1, 9);
			if (a == 1) 
			{
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else 
			{
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "cau1") 
		{
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if (a == 1) 
			{
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else 
			{
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "box1") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay1") 
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10, jumpHigh);
			} else {
					mybody.velocity = new Vector2 (-10, jumpHigh);
			}
		}
		if (col.tag == "kik1") 
		{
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
		if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
		{
			// stone is reset only when a hurt timer ends in Update, so a stone contact without a
			// hurt tag keeps it until a later stun ends.
			myanim.SetBool ("stone", true);
		}
	}
	/// <summary>
	/// Runs each physics step while overlapping; flags are reasserted but ht1 and ht2 are not
	/// reset, so a stun may end and start again during one long contact.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box1") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu1") 
		{
			hurt = true;
			hurt2 = true;
		}
		if (col.tag == "len1") 
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, 3);
		}
		if (col.tag == "cau1") 
		{
			hurt = true;
			hurt2 = true;
			// This roll repeats each step of contact; at the default 0.02 s fixed step, 0.5 s
			// inside means 25 rolls and roughly a 96 percent chance of knockdown.
			int a = Random.Range (1, 9);
			if (a == 1) 
			{
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else 
			{
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col)
	{
		// Called once per touching collider each step, and the last call decides dinh; a wall sets
		// it only while not grounded.
		if (col.gameObject.tag == "wall" && ground==false) 
		{
			dinh = true;
		} else 
		{
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if(col.gameObject.tag=="wall")
		{
			dinh = false;
		}
	}

}
