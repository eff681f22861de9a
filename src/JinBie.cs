/*
 * Moves and animates a 2D character from public action calls and physics contacts. Action methods
 * set facing, flags and velocity; Update steers unless hurt, dinh or die blocks it, runs the
 * timers that end attack, skill and stun states, and copies the flags into the Animator. Trigger
 * callbacks set stun, knockdown and knockback by the tag touched, and chet follows the static
 * HealthPla.Mau.
 */
using UnityEngine;
using System.Collections;

public class JinBie : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;

	/// <summary>
	/// Set by Left and Right and both cleared by Thooi; Update applies L before R, so R wins if
	/// both are set.
	/// </summary>
	bool R ;
	bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool sk1,sk2,sk3;
	public float demSkil1,demSkil2,demSkil3;
	public float t1,t2,t3;
	public float max1,max2,max3;
	/// <summary>
	/// hurt is the shared stun flag that blocks steering and skills; hurt1 and hurt2 each time
	/// their own stun against hu1 and hu2.
	/// </summary>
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
		// Only strictly below zero sets chet, and nothing here clears it.
		if (HealthPla.Mau < 0) 
		{
			chet=true;
		}
		Aniim ();
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		if (!hurt && !dinh && !die)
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
			if (demSkil1 > 0.5f) 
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
			if (demSkil2 > 0.8f) 
			{
				demSkil2 = 0;
				sk2 = false;
			}
		} else 
		{
			demSkil2 = 0;
		}
		if (sk3) 
		{
			// jumpHigh is rewritten every frame, 0 during sk3 and 12 otherwise, replacing any
			// Inspector value; knockbacks that use jumpHigh lose their lift during sk3 too.
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 4f) 
			{
				demSkil3 = 0;
				sk3 = false;
			}
		} 
		else 
		{ 
			jumpHigh = 12;
			demSkil3 = 0;
		}
		// TruMau is called every frame until hu1 seconds pass. The light timer's end clears the
		// shared hurt and die flags only if no heavy stun still runs; the heavy timer's end clears
		// them even while the light one runs.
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
		transform.localScale = new Vector3 (-3.8f, 3.8f, 1);
			L = true;
	}
	public void Right()
	{
		transform.localScale = new Vector3 (3.8f, 3.8f, 1);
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
		// A ground jump leaves doubleJump false, so one air jump remains; that jump sets the flag
		// and blocks further jumps until ground clears it.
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
		// Needs ground, no stun and no other running skill; sk1 itself is not checked, so a repeat
		// call mid-skill zeroes t1 and starts another SKK1.
		if (ground && !hurt && !sk3 && !sk2)
		{
				t1 = 0;
				sk1 = true;
			StartCoroutine (SKK1());
		}
	}
	IEnumerator SKK1()
	{
		// After 0.1 s, dashes at five times speed toward the facing side with y zeroed; steering
		// from a held L or R in later frames can replace it.
		yield return new WaitForSeconds(0.1f);

		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed*5, 0);
		} else {
			mybody.velocity = new Vector2 (-speed*5, 0);
		}
	}
	public void Skill2()
	{
		if (ground && !hurt && !sk3 && !sk1) 
		{
				t2 = 0;
				sk2 = true;
				ce.gameObject.GetComponent<AudioSource> ().Play ();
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
			// Integer Random.Range excludes 9, so a is 1 to 8 and one hit in eight knocks down:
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
		// Triggers without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
		{
			// stone is reset only when a hurt timer ends in Update, so a stone contact with no
			// hurt tag keeps it until a later stun ends.
			myanim.SetBool ("stone", true);
		}
	}
	/// <summary>
	/// Runs each physics step while overlapping; flags are reasserted but ht1 and ht2 are not
	/// reset, so a stun can end and restart during one long contact.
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
			// The roll repeats every step of contact: at the default 0.02 s fixed step, 0.5 s
			// inside gives 25 rolls and about a 96 percent chance of knockdown.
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
		// it only while airborne.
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
