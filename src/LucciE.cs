/*
 * Drives a computer-controlled fighter that faces and fights the object tagged "pla". Each frame,
 * Update advances the cooldown and state timers and copies the flags to the Animator. Once a
 * 3-second start delay has passed, Movve rolls a random move. The fighter turns toward the target
 * after half a second and attacks when a linecast finds something in reach. Skills start only when
 * grounded and not blocked by another skill, and Update ends them after fixed times. Trigger
 * contacts set hurt, hurt1, hurt2 and die, which stop movement until the hurt timers clear them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
public class LucciE : MonoBehaviour
{
	
	private Rigidbody2D mybody;
	private Animator myanim; 
	public GameObject plaa;
	public float speed ;
	public float jumpHigh ;
	private bool R ;
	private bool L ;
	public bool ground ;
	public bool doubleJump ;
	public Transform ce ;
	public LayerMask las ;
	public bool att ;
	public float attTimer ;
	public float MaxAttTimer;
	public Transform ban ;
	public bool sk1 ;  
	public bool sk2 ;
	public bool sk3 ;
	public GameObject Dan;
	/// <summary>
	/// Seconds each skill has been active. Update resets each one to zero whenever its skill is
	/// off.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Seconds since each skill last started. Movve triggers a skill only once its t has reached
	/// the matching max.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	/// <summary>
	/// hurt blocks movement, attacks and skills. hurt1 and hurt2 are two damage-over-time states
	/// that end after hu1 and hu2 seconds.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	/// <summary>
	/// die marks a knockdown and stops Movve. chet is set once the shared health reaches zero and
	/// is never cleared here.
	/// </summary>
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;
	/// <summary>
	/// Start-delay counter. It climbs just past 3 and then stops, so Movve begins after about 3
	/// seconds.
	/// </summary>
	public float demm;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
    // Start is called before the first frame update
    void Start()
    {	
    	demm =0;
    	plaa =  GameObject.FindGameObjectWithTag("pla");
    	Mau = mauMax;
		t1 =0;
		t2 =0;
		t3 =0;
    	mybody = GetComponent<Rigidbody2D>();
    	myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {	
    	if (demm <3)
    	{
    		demm +=Time.deltaTime ;
    	}
    	t1 +=Time.deltaTime;
    	t2 +=Time.deltaTime;
    	t3 +=Time.deltaTime;
    	Aniim();
    	// Defeat is read from the static HealthEne.Mau, not from this object's Mau.
    	if(HealthEne.Mau <= 0)
    	{
    		chet = true;
    	}
    	// Movve is also skipped during skill 2, so the body stays still while that skill runs.
    	if(hurt == false && demm >3 && chet == false && die == false && sk2 == false)
    	{
    		Movve();
    	}
   		// ground is updated after Movve, so a jump or skill chosen this frame uses last frame's
   		// value.
   		ground = Physics2D.OverlapCircle(ce.transform.position ,0.1f,las);
    	// A new coroutine starts every frame, and each one sets the facing 0.5 seconds later.
    	// Turning therefore lags the target crossing sides by half a second.
    	if(transform.position.x>plaa.transform.position.x)
    	{
    		StartCoroutine(XOOay1());
    	}
    	else
    	{
    		StartCoroutine(XOOay2());
    	}
    	if (ground == true) 
    	{
    		doubleJump = false;
    	}
    	// The reach test is skipped while hurt or during skill 1 or 2. sightAtt keeps its last
    	// value meanwhile, but the attack waits until hurt, chet, sk1 and sk2 are all clear.
    	if (hurt == false) {
    		if (sk1 == false && sk2 == false) {
    			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
    			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
    		}
    	}
    	if(sightAtt && hurt == false && chet == false && sk1 == false && sk2 == false)
    	{
    		Attackk();
    	}
    	else
    	{	
    		att = false ;
    	}
    	//skill1
    	if(sk1)
    	{
    		// Skill 1 lasts until just over 2.2 seconds of frame time have added up.
    		demSkil1 += Time.deltaTime;
    		if(demSkil1 >2.2f)
    		{
    			demSkil1 =0;
    			sk1 = false ;
    		}
    	}
    	else
    	{
    		demSkil1 =0;
    	}
    	//skill2
    	if(sk2)
    	{
    		// During skill 2, speed and jumpHigh are held at 0, which also zeroes any knockback
    		// pushed in that time. When the skill ends they are set to 10 and 12, not to the
    		// values held before.
    		speed=0;
    		jumpHigh = 0;
    		demSkil2 +=Time.deltaTime;
    		if(demSkil2 >1.5f)
    		{
    			speed =10;
    			jumpHigh = 12;
    			demSkil2 =0;
    			sk2=false;
    		}

    	}
    	else
    	{
    		demSkil2 =0;
    	}
    	//skill3
    	if (sk3) {
    		demSkil3 +=Time.deltaTime;
    		// Skill 3 ends after 7 seconds, but it stays on longer while skill 1 or 2 is still
    		// running.
    		if (demSkil3 > 7 && sk1 == false && sk2 == false) {
    			demSkil3 = 0;
    			sk3 = false;
    		}
    	} else {
    		demSkil3 =0;
    	}
    	//hurt1
    	if(hurt1)
    	{
    		// Mau drops by one per second, and HealthEne.TruMau is called once per frame for as
    		// long as hurt1 lasts.
    		Mau -=Time.deltaTime;
    		HealthEne.TruMau();
    		ht1 += Time.deltaTime;
    		if(ht1>hu1)
    		{
    			// If hurt2 is still running, hurt and die stay set until hurt2 ends.
    			if (!hurt2)
    			{
    				myanim.SetBool("stone",false);
    				die=false;
    				hurt=false;
    			}
    			ht1=0;
    			hurt1=false;
    		}
    	}
    	if(hurt2)
    	{
    		// Drains at twice the hurt1 rate. When hurt2 ends it clears hurt and die whether or
    		// not hurt1 is still running.
    		Mau -=2*Time.deltaTime;
    		HealthEne.TruNhiuMau();
    		ht2 += Time.deltaTime ;
    		if(ht2>hu2)
    		{	
    			myanim.SetBool("stone",false);
    			die =false;
    			ht2=0;
    			hurt=false;
    			hurt2=false;
    		}
    	}
    }
    /// <summary>
    /// A negative x scale faces left. The 3.4 size is fixed here, so any other scale set on the
    /// object is replaced.
    /// </summary>
    IEnumerator XOOay1()
    {	
    	yield return new WaitForSeconds(0.5f);
    	transform.localScale = new Vector3(-3.4f,3.4f,1f);
    }
    IEnumerator XOOay2()
    {	
    	yield return new WaitForSeconds(0.5f);
    	transform.localScale = new Vector3(3.4f,3.4f,1f);
    }
    void Aniim()
    {	
    	myanim.SetBool("ground",ground);
    	myanim.SetBool("att",att);
    	myanim.SetBool("skil1",sk1);
    	myanim.SetBool("skil2",sk2);
    	myanim.SetBool("skil3",sk3);
    	myanim.SetBool("hurt",hurt);
    	myanim.SetBool("die",die);
    	myanim.SetBool("chet",chet);
    	// The speed parameter uses the absolute value, so walking left or right reads the same.
    	myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }
    void Movve()
    {	
    	// a runs from 1 to 99. Values 1 to 10 walk forward, 11 to 14 stop if grounded, 20, 30 and
    	// 40 try a skill whose cooldown is ready, and 80 jumps. Any other value leaves velocity
    	// unchanged.
    	int a = UnityEngine.Random.Range(1,100);
		if(hurt == false)
		{
    	if(a>=1 && a<=10 )
    	{	if(transform.localScale.x>0)
    		{
    			mybody.velocity = new Vector2(speed , mybody.velocity.y);
    		}
    		else
    		{
    			mybody.velocity = new Vector2(-speed,mybody.velocity.y);
    		}
    	}
    	if(a >10 && a<15 && ground == true)
    	{
    		mybody.velocity = new Vector2(0,mybody.velocity.y);
    	}
    	if(a == 80)
    	{
    		Jumpp();
    	}
    	//skill1
    	if (a == 20 && t1>=max1) {
    		// The stop happens even when Skill1 then refuses to start, for example in the air.
    		mybody.velocity = new Vector2(0,mybody.velocity.y);
    		Skill1 ();
    	}
    	//skill2
    	if (a == 30 && t2>=max2) {
    		Skill2 ();
    	}
    	//skill3
    	if (a == 40 && t3>=max3) {
    		mybody.velocity = new Vector2(0,mybody.velocity.y);
    		Skill3 ();
    	}
		}	
    }
    /// <summary>
    /// On the ground both checks can pass in one call, which sets the same upward speed twice and
    /// uses up the double jump. In the air, only an unused double jump gives lift.
    /// </summary>
    public void Jumpp()
    {
    	if(ground == true)
    	{
    		mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
    	}
    	if(doubleJump == false)
    	{
    		mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
    		doubleJump = true;
    	}
    }
    public void Attackk()
    {
    	att = true;
    	if(transform.localScale.x > 0)
    	{
    		// Moves forward slowly while attacking. With speed 10, that is 2.5 units per second in
    		// the facing direction.
    		mybody.velocity = new Vector2(speed/4 , mybody.velocity.y);
    	}
    	else
    		mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
    }
    public void Skill1()
    {	
    	
    	if(ground == true && hurt == false && sk2 == false)
    	{	
			ban.GetComponent<AudioSource>().Play ();
    		t1 = 0;
    		sk1 = true ;
    	}
    }
    public void Skill2()
    {
    	if(ground == true && hurt==false && sk1 == false)
    	{
			ban.GetComponent<AudioSource>().Play ();

    		t2 =0;
    		sk2 = true;
    		// The projectile comes from SKK2 after its delay, not at once.
    		StartCoroutine(SKK2());
    	}
    }
    IEnumerator SKK2(){
    	yield return new WaitForSeconds(0.3f);
    	// After 0.3 seconds the shot is skipped if the fighter is knocked down or defeated by
    	// then.
    	if (chet == false && die == false) {
    		GameObject BanC = Instantiate (Dan, ban.transform.position, Quaternion.identity);
    		if (transform.localScale.x >0) {
    			BanC.GetComponent<Rigidbody2D> ().velocity = new Vector2 (20, 0);
    		} else {
    			// A shot fired while facing left gets its x scale mirrored, so it points the way
    			// it travels.
    			float t = BanC.transform.localScale.x;
    			t = -t;
    			BanC.transform.localScale = new Vector3 (t , BanC.transform.localScale.y , 1);
    			BanC.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-20, 0);
    		}
    	}
    }
    public void Skill3()
    {
    	if (ground == true && hurt == false && sk1 == false && sk2 == false) {
			// This sound comes from ce, the ground-check transform, not from ban.
			ce.GetComponent<AudioSource>().Play ();

    		t3 =0;
    		sk3 = true;
    	}
    }
    private void OnTriggerEnter2D(Collider2D col)
    {	
    	if(col.tag =="danh")
    	{	
			GetComponent<AudioSource>().Play ();
    		hurt = true;
    		hurt1 =true;
    		// Range(1,9) gives 1 to 8, so one roll in 8 knocks the fighter down and launches it
    		// away from the collider at speed and jumpHigh. Otherwise it is pushed sideways at
    		// speed/2 with no lift.
    		int a = UnityEngine.Random.Range(1,9);
    		if(a==1)
			{
    			die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else 
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		// "cau" plays no sound and starts hurt2, the faster drain.
		if(col.tag =="cau")
    	{	
    		hurt = true;
    		hurt2 =true;
    		int a = UnityEngine.Random.Range(1,9);
    		if(a==1)
			{
    			die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else 
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		// "box" knocks the fighter down without any push.
		if(col.tag =="box" )  
		{
			hurt=true;
			hurt2 =true;
			die =true;
		}
    	if(col.tag =="bay") 
		{	
			hurt = true;
			hurt1 = true;
    		die=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		if(col.tag =="kik") 
		{	
			hurt = true;
			hurt2 = true;
    		die=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		// Colliders without a SpriteRenderer are skipped here.
		if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName =="stone")
		{
			myanim.SetBool("stone",true);
		}
	}
    /// <summary>
    /// Runs every physics step while an overlap lasts. A lasting "cau" contact re-rolls the 1-in-8
    /// knockdown each step and keeps hurt2 on without resetting ht2.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
    	if(col.tag =="box") 
    	{
    		hurt=true;
    		hurt2 = true;
    		die=true;
    	}
    	// "giu" keeps the fighter hurt with no knockdown or push.
    	if(col.tag =="giu") 
    	{
    		hurt=true;
    		hurt2 = true;
    	}
		if(col.tag =="len") 
		{
			hurt =true;
			hurt1 =true;
			die=true;
			// "len" lifts the fighter at a quarter of jumpHigh with no sideways motion.
			mybody.velocity = new Vector2(0 , jumpHigh/4);
		}
		if(col.tag =="cau")
    	{	
    		hurt = true;
    		hurt2 =true;
    		int a = UnityEngine.Random.Range(1,9);
    		if(a==1)
			{
    			die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
			}
			else 
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
	}
}
