/*
 * Controls a computer-driven opponent with the same flag-and-timer scheme as Hodyy. Each frame
 * Update finds the object tagged ene, waits until demm passes 3 s before letting Movve act, and
 * turns to face the target through delayed coroutines. It attacks while a linecast from stat to
 * attt hits mas. Movve rolls a random number every frame to walk, stop, jump or fire a skill whose
 * t counter has reached its max. Skill coroutines spawn prefabs. Hurt flags set by triggers drain
 * this object's Mau and call HealthPla each frame until hu1 or hu2 seconds pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
public class IshoP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;

    [Header("Move")]
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;

    [Header("Ground + Wall")]
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    [Header("Attack")]
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public Transform Tha;
    [Header("Skill")]
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2, demSkil3;
    public GameObject skil1, skil2, skil3, vong;
    public float t1, t2, t3, max1, max2, max3;
    
    [Header("Get Hurt")]
    public bool hurt;
    public bool hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die;

    [Header("Tien Do Mau")]
    public bool chet;
    /// <summary>
    /// demm is a start-up delay counter. Mau is this opponent's own health, drained while hurt.
    /// </summary>
    public float Mau, mauMax,demm;

    [Header("Marker Enemy")]
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    // Start is called before the first frame update
    void Start()
    {
    	// Resetting demm holds Movve back for the first 3 s.
    	demm = 0f;
    	plaa = GameObject.FindGameObjectWithTag("ene");
    	Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    	// The opponent is looked up again every frame; while none exists, the facing check below is
    	// skipped.
    	plaa = GameObject.FindGameObjectWithTag("ene");
    	// demm stops growing once it passes 3. For example, 2.99 plus a 0.02 s frame gives 3.01,
    	// which opens the Movve gate below.
    	if (demm < 3f)
    	{
    		demm += Time.deltaTime;
    	}
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();

        // Death is read from the static HealthPla.Mau, and zero counts as dead.
        if (HealthPla.Mau <= 0f)
		{
			chet = true;
		}
        if (hurt == false && demm > 3f && chet == false && die == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// A new coroutine starts every frame and flips scale 0.5 s later, so the facing always
		// lags half a second behind the relative position.
		if (plaa != null && transform.position.x > plaa.transform.position.x)
		{
			StartCoroutine(XOOay1());
		}
		else if (plaa != null)
		{
			StartCoroutine(XOOay2());
		}
        if (ground)
        {
            doubleJump = false;
        }
        // The sight check is only refreshed outside hurt and skills. Otherwise sightAtt keeps its
        // last value, but Attackk waits until hurt, die, chet and the skill flags are all clear.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attackk is called on every frame these conditions hold, and att drops to false on the
        // first frame any of them fails.
        if (sightAtt && hurt == false && die == false && chet == false && sk1 == false && sk2 == false && sk3 == false)
        {
        	Attackk();
        }
        else
        {
             att = false;
        }
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.5f)
            {
                demSkil1 = 0f;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
         // For 1 s, speed and jumpHigh are forced to 0. They are then restored to the fixed values
         // 10 and 12, not to the Inspector values.
         if (sk2 == true)
        {
        	speed = 0f;
			jumpHigh = 0f;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
            {
                demSkil2 = 0f;
				speed = 10f;
				jumpHigh = 12f;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0f;
        } 
        // After 3 s, the body is made non-kinematic again, undoing the freeze applied by SKK3.
        if (sk3 == true)
        {
        	speed = 0f;
			jumpHigh = 0f;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3f)
            {
            	mybody.isKinematic = false;
				speed = 10f;
				jumpHigh = 12f;
                demSkil3 = 0f;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }
        // Mau drains 1 per second here and 2 per second under hurt2. For example, hu1 = 2 costs
        // about 2 Mau, on top of the per-frame HealthPla calls.
        if (hurt1 == true)
        {
            Mau -= 1f*Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
            	if (!hurt2)
            	{
            		myanim.SetBool("stone", false);
            		die = false;
            		hurt = false;
            	}
            	ht1 = 0f;
            	hurt1 = false;
            }
        }
        if (hurt2 == true)
        {
            Mau -= 2f*Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
            	myanim.SetBool("stone", false);
                die = false;
                ht2 = 0f;
                hurt = false;
                hurt2 = false;
            }
        }
    }

    /// <summary>
    /// XOOay1 faces left with a negative x scale of 3.2; XOOay2 faces right.
    /// </summary>
    IEnumerator XOOay1()
	{
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3 (-3.2f, 3.2f, 1f);
	}
	IEnumerator XOOay2()
	{
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3 (3.2f, 3.2f, 1f);
	}

    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// With int arguments sp ranges from 1 to 149. Values 1 to 10 walk in the facing direction
    /// (about 6.7% per frame), 11 to 14 stop when grounded, 80 jumps, and 20, 30 and 40 try skills
    /// whose cooldown has passed. Any other value leaves velocity unchanged. Because it rolls once
    /// per frame, how often each action happens depends on frame rate.
    /// </summary>
    void Movve()
    {
      
        int sp = Random.Range(1, 150);
            if (hurt == false )
            {
                if (sp >= 1 && sp <=10)
                {
                        if (transform.localScale.x > 0f)
                    {
                        mybody.velocity = new Vector2(speed, mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                    }
                }
                if (sp > 10 && sp < 15 && ground == true)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            if (sp == 80)
            {
            	Jumpp();
            }
            if (sp == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (sp == 30 && t2 >= max2)
            {
            	Skill2();
            }
            if (sp == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            	Skill3();
            }
        }
    }

    /// <summary>
    /// The second branch does not require being airborne. A grounded call therefore runs both
    /// branches with the same result and sets doubleJump, which Update clears again while grounded.
    /// An airborne call jumps once until landing.
    /// </summary>
    public void Jumpp()
    {
        
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Called every frame while the target is in sight, so the forward drift at speed / 4 continues
    /// as long as it stays in sight.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
        
    }
    /// <summary>
    /// Movve only calls this once t1 has reached max1. The method itself checks only grounding,
    /// hurt and the other skills.
    /// </summary>
    public void Skill1()
	{
		if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            ce.GetComponent<AudioSource>().Play();
			t1 = 0f;
			sk1 = true;
			StartCoroutine(SKK1());
        }
	}
	/// <summary>
	/// After 0.3 s, spawns one skil1 at ban, mirrored when facing left, unless hurt or dead by
	/// then.
	/// </summary>
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds(0.3f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float sc = BanClone.transform.localScale.x;
                sc = -sc;
                BanClone.transform.localScale = new Vector3(sc, BanClone.transform.localScale.y, 1);
            }
        }
        
	}
	public void Skill2()
	{
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            ce.GetComponent<AudioSource>().Play();
            t2 = 0f;
            sk2 = true;
            StartCoroutine(SKK2());
        }
	}
	/// <summary>
	/// After 0.4 s, spawns skil2 at this object's x but keeps the prefab's own y and z. There is no
	/// hurt check.
	/// </summary>
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.4f);
		Instantiate(skil2, new Vector3(transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
	}
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0f;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// After 0.3 s, launches upward at 18. After 0.4 s more, it stops and becomes kinematic so it
    /// hangs in place, and spawns vong at its position with the prefab's z. After 0.5 s, it spawns
    /// skil3 at Tha. Update releases the body when sk3 ends after 3 s.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.3f);
        mybody.velocity = new Vector2(0,18);
        yield return new WaitForSeconds(0.4f);
        mybody.velocity = Vector2.zero;
        mybody.isKinematic = true;  
        Instantiate(vong, new Vector3(transform.position.x, transform.position.y, vong.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        Instantiate(skil3,Tha.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Same tag handling as Hodyy, except bay1 and kik1 scale knockback by speed. During sk2 or sk3
    /// speed and jumpHigh are 0, so any knockback there is (0, 0).
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            this.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int di = Random.Range(1, 9);
            if (di == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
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
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
                }
            }
        }

        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int di = Random.Range(1, 9);
            if (di == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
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
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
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
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "kik1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
     /// <summary>
     /// Runs on every physics step while overlapping. len1 holds the body at an upward velocity of
     /// 3, and the cau1 roll repeats each step.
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
            mybody.velocity = new Vector2(0f,3f);
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int di = Random.Range(1, 9);
            if (di == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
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
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
                }
            }
        }
    }
}
