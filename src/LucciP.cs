/*
 * Runs the same computer-controlled fighter logic as LucciE, but it targets the object tagged
 * "ene", checks the static HealthPla for defeat, and reacts to trigger tags ending in "1". Each
 * frame, Update advances the timers and feeds the Animator. After a 3-second delay, Update lets
 * Movve roll random moves, then turns the body toward the target after half a second. It attacks
 * when the linecast between stat and attt hits the mas layers. Skills, damage states and
 * knockdowns share the same flags and fixed durations, and these flags gate one another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
public class LucciP : MonoBehaviour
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
	/// Time spent in each active skill. Each value resets to zero while its skill is off.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Cooldown clocks. A skill can be rolled in Movve only once its t is at least the matching
	/// max.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	/// <summary>
	/// hurt stops all action. hurt1 ends after hu1 seconds and hurt2 after hu2 seconds, and ending
	/// them is the only way hurt is cleared here.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	/// <summary>
	/// die is a knockdown that blocks Movve and the delayed shot. chet follows HealthPla.Mau
	/// reaching zero and stays set.
	/// </summary>
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;
	/// <summary>
	/// Counts up to just past 3 seconds and then stops, holding back Movve until then.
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
    	plaa =  GameObject.FindGameObjectWithTag("ene");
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
		// The target is looked up again every frame, so a replaced "ene" object is picked up. While
		// none exists, the position read below is skipped.
		plaa = GameObject.FindGameObjectWithTag("ene");
    	if (demm <3)
    	{
    		demm +=Time.deltaTime ;
    	}
    	t1 +=Time.deltaTime;
    	t2 +=Time.deltaTime;
    	t3 +=Time.deltaTime;
    	Aniim();
    	// HealthPla is a static value shared by everything that reads it, separate from Mau on
    	// this object.
    	if(HealthPla.Mau <= 0)
    	{
    		chet = true;
    	}
    	// Skill 2 also blocks Movve, so this fighter holds still while throwing.
    	if(hurt == false && demm >3 && chet == false && die == false  && sk2 == false)
    	{
    		Movve();
    	}
   		// This ground check comes after Movve, so moves chosen this frame see the previous frame's
   		// ground state.
   		ground = Physics2D.OverlapCircle(ce.transform.position ,0.1f,las);
    	// When the target is on the left, a coroutine sets a negative scale half a second later.
    	// One such coroutine starts on every frame.
    	if(plaa != null && transform.position.x>plaa.transform.position.x)
    	{
    		StartCoroutine(XOOay1());
    	}
    	else if (plaa != null)
    	{
    		StartCoroutine(XOOay2());
    	}
    	if (ground == true) 
    	{
    		doubleJump = false;
    	}
    	// sightAtt is frozen while hurt or in skill 1 or 2, but the attack waits until hurt, chet,
    	// sk1 and sk2 are all clear.
    	if (hurt == false) {
    		if (sk1 == false && sk2 == false) {
    			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
    			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
    		}
    	}
    	// An attack needs a stored hit from the linecast and none of hurt, chet, sk1 or sk2 set.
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
    		// Skill 1 ends once more than 2.2 seconds have added up.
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
    		// Holding speed and jumpHigh at 0 also cancels any knockback started during skill 2.
    		// After 1.5 seconds they are set to the fixed values 10 and 12.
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
    		// After 7 seconds skill 3 still waits for skills 1 and 2 to finish before it ends.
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
    		// Drains Mau at one per second and calls HealthPla.TruMau every frame until ht1 passes
    		// hu1.
    		Mau -=Time.deltaTime;
    		HealthPla.TruMau();
    		ht1 += Time.deltaTime;
    		if(ht1>hu1)
    		{
    			// If a hurt2 is still running, it decides when hurt and die clear.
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
    		// Drains Mau at two per second. When hu2 is passed, the fighter recovers fully, even
    		// if hurt1 is still running.
    		Mau -=2*Time.deltaTime;
    		HealthPla.TruNhiuMau();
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
    IEnumerator XOOay1()
    {	
    	yield return new WaitForSeconds(0.5f);
    	transform.localScale = new Vector3(-3.4f,3.4f,1f);
    }
    /// <summary>
    /// A positive 3.4 x scale faces right. Attackk, Movve and SKK2 read this sign as the forward
    /// direction.
    /// </summary>
    IEnumerator XOOay2()
    {	
    	yield return new WaitForSeconds(0.5f);
    	transform.localScale = new Vector3(3.4f,3.4f,1f);
    }
    void Aniim()
    {	
    	// Copies the state flags into Animator parameters each frame, before the rest of Update
    	// changes them.
    	myanim.SetBool("ground",ground);
    	myanim.SetBool("att",att);
    	myanim.SetBool("skil1",sk1);
    	myanim.SetBool("skil2",sk2);
    	myanim.SetBool("skil3",sk3);
    	myanim.SetBool("hurt",hurt);
    	myanim.SetBool("die",die);
    	myanim.SetBool("chet",chet);
    	myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }
    void Movve()
    {	
    	// Rolls 1 to 99 each frame. For example, 7 walks forward, 12 stops if grounded, 30 fires
    	// skill 2 if t2 has reached max2, 80 jumps, and 55 changes nothing.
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
    		// Horizontal motion is cut before Skill1 checks its conditions, so a refused skill
    		// still stops the fighter.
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
    /// The first jump and the double jump can both fire in one grounded call. In the air, lift
    /// comes only while doubleJump is false.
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
    		// The fighter creeps forward at a quarter of speed while att is set.
    		mybody.velocity = new Vector2(speed/4 , mybody.velocity.y);
    	}
    	else
    		mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
    }
    public void Skill1()
    {	
    	
    	if(ground == true && hurt == false && sk2==false)
    	{	
			ban.GetComponent<AudioSource>().Play ();
    		t1 = 0;
    		sk1 = true ;
    	}
    }
    public void Skill2()
    {
    	// Skill 2 needs the ground, no hurt and no skill 1. The shot itself is spawned 0.3 seconds
    	// later by SKK2.
    	if(ground == true && hurt==false && sk1 == false)
    	{
			ban.GetComponent<AudioSource>().Play ();

    		t2 =0;
    		sk2 = true;
    		StartCoroutine(SKK2());
    	}
    }
    IEnumerator SKK2(){
    	yield return new WaitForSeconds(0.3f);
    	if (chet == false && die == false) {
    		// The Dan copy moves at 20 units per second in the facing direction. When facing left,
    		// its x scale is mirrored.
    		GameObject BanC = Instantiate (Dan, ban.transform.position, Quaternion.identity);
    		if (transform.localScale.x >0) {
    			BanC.GetComponent<Rigidbody2D> ().velocity = new Vector2 (20, 0);
    		} else {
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
			// The sound plays from ce, the same transform used for the ground check.
			ce.GetComponent<AudioSource>().Play ();

    		t3 =0;
    		sk3 = true;
    	}
    }
    private void OnTriggerEnter2D(Collider2D col)
    {	
    	if(col.tag =="danh1")
    	{	
			GetComponent<AudioSource>().Play ();
    		hurt = true;
    		hurt1 =true;
    		// One roll in 8 knocks the fighter down with a launch of speed and jumpHigh away from
    		// the collider. The other 7 rolls give a flat push of speed/2.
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
		// "cau1" uses hurt2, so it drains twice as fast, and it plays no hit sound.
		if(col.tag =="cau1")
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
		// "box1" knocks the fighter down without changing velocity.
		if(col.tag =="box1" )  
		{
			hurt=true;
			hurt2 =true;
			die =true;
		}
    	if(col.tag =="bay1") 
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
		if(col.tag =="kik1") 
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
    /// Repeats every physics step during an overlap. A lasting "cau1" contact rolls the knockdown
    /// again each step, and hurt2 keeps its running timer.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
    	if(col.tag =="box1") 
    	{
    		hurt=true;
    		hurt2 = true;
    		die=true;
    	}
    	// "giu1" holds the hurt state with no push.
    	if(col.tag =="giu1") 
    	{
    		hurt=true;
    		hurt2 = true;
    	}
		if(col.tag =="len1") 
		{
			hurt =true;
			hurt1 =true;
			die=true;
			// "len1" knocks the fighter down and lifts it straight up at a quarter of jumpHigh.
			mybody.velocity = new Vector2(0 , jumpHigh/4);
		}
		if(col.tag =="cau1")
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
