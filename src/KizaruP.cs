/*
 * Drives a 2D physics character that watches the object tagged "ene" and acts on its own. Each
 * frame, Update advances its timers and runs the ground and line-of-sight checks. It then lets
 * Movve pick a random action and counts down the active skill and hurt states. The flags sk1, sk2,
 * sk3, hurt, die and chet block one another. The skill methods and trigger callbacks only raise
 * flags and reset cooldowns, and Update clears those flags after fixed or inspector-set durations.
 * Aniim copies the flags into the Animator every frame.
 */
using UnityEngine;
using System.Collections;

public class KizaruP : MonoBehaviour
{
	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// Re-fetched by tag in every Update and may be null, in which case the facing coroutines are
	/// not started.
	/// </summary>
	public GameObject plaa;
	public float speed;
	public float jumpHigh;
	private bool R, L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public Transform ban;
	public GameObject[] sang;
	public bool sk1, sk2, sk3;
	/// <summary>
	/// These count how long each skill flag has been on. Update clears the flag once its count
	/// passes 1.4, 1.2 or 2.5 seconds.
	/// </summary>
	public float demSkil1, demSkil2, demSkil3;
	/// <summary>
	/// These grow every frame without a cap and are zeroed only when their skill starts. A skill
	/// may start again only once its timer reaches max1, max2 or max3.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;
	public bool hurt, hurt1, hurt2;
	/// <summary>
	/// Durations in seconds of the hurt1 and hurt2 states, measured by ht1 and ht2.
	/// </summary>
	public float hu1, hu2;
	float ht1, ht2;
	public bool die, chet;
	public float Mau, mauMax;
	/// <summary>
	/// Counts up from 0 after Start and stops just above 3. Until it passes 3, neither Movve nor
	/// Attackk runs.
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
		plaa = GameObject.FindGameObjectWithTag ("ene");
		if (demm < 3)
		{
			demm += Time.deltaTime;
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		Aniim ();
		// chet is set here and never cleared in this class, so once it is set, movement and
		// attacks stay blocked.
		if (HealthPla.Mau <= 0)
		{
			chet = true;
		}
		// sk3 also blocks Movve, so the character takes no random action for the whole 2.5 seconds
		// of the third skill.
		if (hurt == false && demm > 3 && chet == false && die == false && sk3 == false) 
		{
			Movve ();
		}
		// ground is true when any collider on the las layers overlaps a 0.1-unit circle at ce.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// A facing coroutine starts every frame, and its flip lands 0.5 s later, so turning lags
		// the target by half a second.
		if (plaa != null && transform.position.x > plaa.transform.position.x) 
		{
			StartCoroutine (XOOay1 ());
		} 
		else if (plaa != null) 
		{
			StartCoroutine (XOOay2 ());
		}
		if (ground)
		{
			doubleJump = false;
		}
		// sightAtt is re-sampled only while not hurt and no skill runs. Otherwise it keeps its
		// last value.
		if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
		{
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		// While sightAtt holds, Attackk runs every frame and att stays true. Otherwise att is
		// cleared, and Movve needs att true to start Skill1.
		if (sightAtt && hurt == false && demm > 3 && chet == false && die == false)
		{
			Attackk();
		}
		else
		{
			att = false;
		}
		// While a skill flag is on, speed and jumpHigh are forced to 0 every frame. When the skill
		// ends they are set to the fixed values 10 and 12, replacing any inspector values.
		if (sk1 == true) 
		{
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.4f) 
			{
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;	
			}
		} 
		else 
		{
			demSkil1 = 0;
		}
		if (sk2 == true) 
		{
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.2f) 
			{
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} 
		else 
		{
			demSkil2 = 0;
		}
		if (sk3 == true) 
		{
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 2.5f) 
			{
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} 
		else 
		{
			demSkil3 = 0;
		}
		// hurt1 lowers Mau by 1 per second and calls HealthPla.TruMau every frame. After hu1
		// seconds it ends, but hurt, die and the stone parameter are cleared only if hurt2 is not
		// also on, so the longer state decides when recovery happens.
		if (hurt1 == true) 
		{
			Mau -= Time.deltaTime;
			HealthPla.TruMau();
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
		// hurt2 lowers Mau twice as fast. For example, hu2 = 1.5 takes about 3 from Mau over the
		// state.
		if (hurt2 == true) 
		{
			Mau -= 2 * Time.deltaTime;
			HealthPla.TruNhiuMau();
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
	/// <summary>
	/// After 0.5 s, turns the character to a negative x scale unless a skill is running. XOOay2
	/// does the same with a positive scale. Both fix the scale magnitude at 3.2.
	/// </summary>
	IEnumerator XOOay1()
	{
		yield return new WaitForSeconds(0.5f);
		if (sk2 == false && sk1 == false && sk3 == false) 
		{
			transform.localScale = new Vector3 (-3.2f, 3.2f, 1);
		}
	}
	IEnumerator XOOay2()
	{
		yield return new WaitForSeconds(0.5f);
		if (sk2 == false && sk1 == false && sk3 == false)  
		{
			transform.localScale = new Vector3 (3.2f, 3.2f, 1);
		}
	}
	/// <summary>
	/// Called before this frame's ground check and attack update, so the Animator receives the
	/// previous frame's ground and att values.
	/// </summary>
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
	/// <summary>
	/// Each frame chon is drawn from 1 to 99. Values 1-10 (10 in 99) run at speed in the facing
	/// direction, and 11-14 stop horizontal motion if grounded. 80 jumps, and 20, 30 and 40 try a
	/// skill once its cooldown is ready. Any other value leaves the current velocity unchanged.
	/// </summary>
	void Movve()
	{
		int chon;
		chon = Random.Range (1, 100);
		if (hurt == false)
		{
			if (chon >= 1 && chon <= 10)
			{
				if (transform.localScale.x > 0)
				{
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, mybody.velocity.y);
				}

			}
			if (chon > 10 && chon < 15 && ground) 
			{
				mybody.velocity = new Vector2(0, mybody.velocity.y);
			}
			if (chon == 80 )
			{
				Jumpp();
			}
			// Horizontal velocity is zeroed even if Skill1 then declines to start because the
			// character is airborne.
			if (chon == 20 && att == true && t1 >= max1)
			{
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill1();
			}
			if (chon == 30 && t2 >= max2)
			{
				Skill2();
			}
			if (chon == 40 && t3 >= max3)
			{
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill3();
			}
		}	
	}
	/// <summary>
	/// Update resets doubleJump whenever ground is true, so a grounded call jumps and sets
	/// doubleJump. One more call is then allowed in the air before landing.
	/// </summary>
	public void Jumpp()
	{
		if (ground == true)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (doubleJump == false)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Pushes forward at a quarter of speed in the facing direction. For example, speed 10 while
	/// facing left gives an x velocity of -2.5.
	/// </summary>
	public void Attackk()
	{
		att = true;
		if (transform.localScale.x > 0)
		{
			mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// The skill methods start only when grounded, not hurt and with no other skill running. Each
	/// resets its cooldown and sets its flag, and Update ends the skill later.
	/// </summary>
	public void Skill1()
	{
		if (ground == true && hurt == false && sk3 == false && sk2 == false)
		{
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if (ground == true && hurt == false && sk3 == false && sk1 == false)
		{
			// Skill2 plays the AudioSource on ban.
			ban.GetComponent<AudioSource>().Play();
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (ground == true && hurt == false && sk1 == false && sk2 == false)
		{
			t3 = 0;
			sk3 = true;
			StartCoroutine (SKK3 ());
		}
	}
	/// <summary>
	/// Starting 0.65 s after the third skill begins, spawns five waves 0.2 s apart, each made of
	/// sang[0] through sang[8]. That is 45 instances, with the last wave at 1.45 s, inside the 2.5
	/// s sk3 window. sang must hold at least nine entries.
	/// </summary>
	IEnumerator SKK3()
	{
		yield return new WaitForSeconds(0.65f);
		// Each spawn takes x and y from ban at that moment and z from the prefab itself, so later
		// waves follow ban if it moves.
		Instantiate (sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[0].transform.position.z), Quaternion.identity);
		Instantiate (sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[1].transform.position.z), Quaternion.identity);
		Instantiate (sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[2].transform.position.z), Quaternion.identity);
		Instantiate (sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[3].transform.position.z), Quaternion.identity);
		Instantiate (sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[4].transform.position.z), Quaternion.identity);
		Instantiate (sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[5].transform.position.z), Quaternion.identity);
		Instantiate (sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[6].transform.position.z), Quaternion.identity);
		Instantiate (sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[7].transform.position.z), Quaternion.identity);
		Instantiate (sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[8].transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		Instantiate (sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[0].transform.position.z), Quaternion.identity);
		Instantiate (sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[1].transform.position.z), Quaternion.identity);
		Instantiate (sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[2].transform.position.z), Quaternion.identity);
		Instantiate (sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[3].transform.position.z), Quaternion.identity);
		Instantiate (sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[4].transform.position.z), Quaternion.identity);
		Instantiate (sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[5].transform.position.z), Quaternion.identity);
		Instantiate (sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[6].transform.position.z), Quaternion.identity);
		Instantiate (sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[7].transform.position.z), Quaternion.identity);
		Instantiate (sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[8].transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		Instantiate (sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[0].transform.position.z), Quaternion.identity);
		Instantiate (sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[1].transform.position.z), Quaternion.identity);
		Instantiate (sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[2].transform.position.z), Quaternion.identity);
		Instantiate (sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[3].transform.position.z), Quaternion.identity);
		Instantiate (sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[4].transform.position.z), Quaternion.identity);
		Instantiate (sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[5].transform.position.z), Quaternion.identity);
		Instantiate (sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[6].transform.position.z), Quaternion.identity);
		Instantiate (sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[7].transform.position.z), Quaternion.identity);
		Instantiate (sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[8].transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		Instantiate (sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[0].transform.position.z), Quaternion.identity);
		Instantiate (sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[1].transform.position.z), Quaternion.identity);
		Instantiate (sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[2].transform.position.z), Quaternion.identity);
		Instantiate (sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[3].transform.position.z), Quaternion.identity);
		Instantiate (sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[4].transform.position.z), Quaternion.identity);
		Instantiate (sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[5].transform.position.z), Quaternion.identity);
		Instantiate (sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[6].transform.position.z), Quaternion.identity);
		Instantiate (sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[7].transform.position.z), Quaternion.identity);
		Instantiate (sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[8].transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		Instantiate (sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[0].transform.position.z), Quaternion.identity);
		Instantiate (sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[1].transform.position.z), Quaternion.identity);
		Instantiate (sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[2].transform.position.z), Quaternion.identity);
		Instantiate (sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[3].transform.position.z), Quaternion.identity);
		Instantiate (sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[4].transform.position.z), Quaternion.identity);
		Instantiate (sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[5].transform.position.z), Quaternion.identity);
		Instantiate (sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[6].transform.position.z), Quaternion.identity);
		Instantiate (sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[7].transform.position.z), Quaternion.identity);
		Instantiate (sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y , sang[8].transform.position.z), Quaternion.identity);
	}
	/// <summary>
	/// Reacts to colliders by tag. Each hit sets hurt plus either hurt1 or hurt2, which chooses the
	/// drain rate and the duration.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "danh1")
		{ 
			GetComponent<AudioSource>().Play(); 
			hurt = true;
			// If hurt1 is already on, ht1 is not reset here, so a repeat hit does not extend the
			// state.
			hurt1 = true;
			int chon;
			// Random.Range(1, 9) yields 1 to 8, so one hit in eight sets die and launches the
			// character away from the collider at speed horizontally and jumpHigh upward.
			// Otherwise it is pushed away at half speed with vertical velocity zeroed. For
			// example, standing right of the collider with speed 10 gives a velocity of (5, 0).
			chon = Random.Range(1, 9);
			if (chon == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} 
			else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed /2 , 0);
			} 
			else {
				mybody.velocity = new Vector2 (-speed /2 , 0);
			}
		}
		if (col.tag == "cau1")
		{ 
			hurt = true;
			hurt2 = true;
			int chon;
			chon = Random.Range(1, 9);
			if (chon == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} 
			else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed /2 , 0);
			} 
			else {
				mybody.velocity = new Vector2 (-speed /2 , 0);
			}
		}
		// box1 sets die without changing velocity.
		if (col.tag == "box1")
		{ 
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// bay1 and kik1 always set die and launch the character away from the collider. They
		// differ in whether hurt1 or hurt2 is raised.
		if (col.tag == "bay1")
		{ 
			hurt = true;
			hurt1 = true;
			die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				} 
		}
		if (col.tag == "kik1") 
		{ 
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			} 
		}
		// Trigger colliders without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer> () != null && col.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName == "stone") 
		{
			// The stone parameter is cleared only when a hurt state expires in Update.
			myanim.SetBool ("stone", true);
		}
	}
	/// <summary>
	/// Runs on every physics step while the overlap lasts, so a hurt flag that expires is raised
	/// again at once. Because cau1 rolls its one-in-eight chance on every step, long contact makes
	/// die very likely.
	/// </summary>
	void OnTriggerStay2D (Collider2D col)
	{
		if (col.tag == "box1")
		{ 
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// giu1 keeps the hurt2 state on without any knockback.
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
			// Zeroes horizontal motion and lifts at a quarter of jumpHigh on each step. For
			// example, jumpHigh 12 gives an upward velocity of 3.
			mybody.velocity = new Vector2 (0, jumpHigh / 4);
		}
		if (col.tag == "cau1")
		{ 
			hurt = true;
			hurt2 = true;
			int chon;
			chon = Random.Range(1, 9);
			if (chon == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} 
			else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed /2 , 0);
			} 
			else {
				mybody.velocity = new Vector2 (-speed /2 , 0);
			}
		}
	}
}
