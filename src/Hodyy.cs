/*
 * Moves a 2D character in response to external calls. Left, Right, Thooi, JuMp, ATTACKK and the
 * Skill methods set flags or velocity. Update turns those flags into movement, runs the timed
 * states and copies them into the Animator through Aniim. Each skill resets its t counter and
 * starts a coroutine that acts after a short delay; Update raises the t counters by deltaTime so
 * Control27 can compare them with max1..max3. Trigger and collision callbacks set hurt, hurt1,
 * hurt2, die and dinh, and Update clears the hurt states once hu1 or hu2 seconds have passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Hodyy : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    [Header("Move")]
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// While set, these direction flags make Update apply horizontal velocity every frame until
    /// Thooi clears both. If both are set, R wins because it is applied last.
    /// </summary>
    private bool R;
    private bool L;

    [Header("Ground + Wall")]
    public bool ground;
    /// <summary>
    /// Marks that the air jump has been used. Update clears it on every frame the character is
    /// grounded.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    [Header("Attack")]
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject dann;
    public Transform[] ban;
    [Header("Skill")]
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2, demSkil3;
	/// <summary>
	/// The t counters hold the seconds since each skill was last used. The skill methods never
	/// compare them with max1..max3; only Control27 reads those limits.
	/// </summary>
	public float t1,t2,t3,max1,max2,max3;
    
    [Header("Get Hurt")]
    public bool hurt;
    public bool hurt1, hurt2;
    /// <summary>
    /// hu1 and hu2 are the lengths of the two hurt states. ht1 and ht2 count up toward them.
    /// </summary>
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die;
    [Header("Button SKill")]
    [Header("Tien Do Mau")]
    public bool chet;
    public float Mau, mauMax;
    /// <summary>
    /// True while touching a wall in the air, and it blocks horizontal steering in Update.
    /// </summary>
    public bool dinh;
    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
	void Update()
	{
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
        // Death is read from the static HealthPla.Mau, not from this object's Mau field.
        if (HealthPla.Mau < 0f)
        {
            chet = true;
        }
        Aniim();
		// ground is refreshed after Aniim, so the Animator always receives the value from the
		// previous frame.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// When steering is blocked, no velocity is written here, so a knockback velocity set by a
		// trigger keeps acting.
		if (hurt == false && dinh == false && die == false)
		{
			if (L)
			{
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			}
			if (R)
			{
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
		}
		if (ground)
		{
			doubleJump = false;
		}
		// att stays true for MaxAttTimer seconds. attTimer is not reset by ATTACKK, so calling it
		// again does not lengthen the window.
		if (att == true)
		{
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer)
			{
				attTimer = 0f;
				att = false;
			}
		}
		// sk1 lasts 0.5 s. The else branch keeps the counter at 0, so each use times from zero.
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
		if (sk2 == true)
		{
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 0.7f)
			{
				demSkil2 = 0f;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0f;
		}
		// sk3 lasts 4 s, and at the end speed is set to 10. This undoes the 20 set by SKK3 but
		// also replaces whatever speed was set in the Inspector.
		if (sk3 == true)
		{
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 4f)
			{
				speed = 10f;
				demSkil3 = 0f;
				sk3 = false;
			}
		}
		else
		{
			demSkil3 = 0f;
		}
        // HealthPla.TruMau is called once per frame, so the number of calls depends on frame rate.
        // When hurt1 times out, hurt, die and the stone pose are cleared only if hurt2 is not also
        // running.
        if (hurt1 == true)
        {
            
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
        // Unlike hurt1, the hurt2 timeout clears hurt and die even while hurt1 is still counting.
        if (hurt2 == true)
        {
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
    /// The parameter names must match the Animator controller's parameters exactly.
    /// </summary>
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
    /// Facing is stored as the sign of localScale.x, and ATTACKK and the skill coroutines read it.
    /// R is not cleared here, so if R is still set, Update ends the frame moving right.
    /// </summary>
    public void Left()
    {
    	transform.localScale = new Vector3 (-3.1f, 3.1f, 1f);
        L = true;
        
    }
    
    public void Right()
    {
    	transform.localScale = new Vector3 (3.1f, 3.1f, 1f);
        R = true;
        
    }
    
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0f, mybody.velocity.y);
    }
    /// <summary>
    /// A grounded call jumps. An airborne call jumps once more only if doubleJump is false. After
    /// that, further calls do nothing until ground clears doubleJump again.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
        mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Drifts the character forward at a quarter of speed; with speed 10 that is 2.5 units per
    /// second.
    /// </summary>
    public void ATTACKK()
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
    public void Skill1()
	{
		// Fires only while grounded, not hurt, and with no other skill active. The cooldown is not
		// checked here.
		if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
			t1 = 0f;
			sk1 = true;
			StartCoroutine(SKK1());
        }
	}
	/// <summary>
	/// After 0.4 s, spawns three dann copies at ban[0], ban[1] and ban[2], so ban needs at least
	/// three entries. Each copy's x scale is negated when the character faces left. Nothing spawns
	/// if the character was hurt or dead in the meantime.
	/// </summary>
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = (GameObject)Instantiate(dann, ban[0].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float sc = BanClone.transform.localScale.x;
                sc = -sc;
                BanClone.transform.localScale = new Vector3(sc, BanClone.transform.localScale.y, 1);
            }

            GameObject BanClone1 = (GameObject)Instantiate(dann, ban[1].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float sc = BanClone1.transform.localScale.x;
                sc = -sc;
                BanClone1.transform.localScale = new Vector3(sc, BanClone1.transform.localScale.y, 1);
            }
            GameObject BanClone2 = (GameObject)Instantiate(dann, ban[2].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float sc = BanClone2.transform.localScale.x;
                sc = -sc;
                BanClone2.transform.localScale = new Vector3(sc, BanClone2.transform.localScale.y, 1);
            }
        }
	}
	public void Skill2()
	{
		if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t2 = 0f;
			sk2 = true;
			StartCoroutine(SKK2());
        }
	}
	/// <summary>
	/// After 0.3 s, dashes at three times speed and zeroes vertical velocity; with speed 10 that is
	/// 30 units per second.
	/// </summary>
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed * 3f, 0f);
        }
		else
        {
            mybody.velocity = new Vector2(-speed * 3f, 0f);
        }
	}
	public void Skill3()
	{
		if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0f;
			sk3 = true;
			StartCoroutine(SKK3());
        }
	}
	/// <summary>
	/// The dash uses the current speed, and only then is speed raised to 20. That value holds until
	/// Update resets it to 10 after sk3's 4 s.
	/// </summary>
	IEnumerator SKK3()
	{
		yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed * 3f, 0f);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3f, 0f);
        }
        speed = 20f;
	}

    /// <summary>
    /// Random.Range with int arguments returns 1 to 8, so di == 1 has a 1 in 8 chance: the
    /// character is launched up and away from the trigger. Otherwise it is pushed sideways at half
    /// speed, positive x when this object is to the right of the trigger.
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

        // Same roll and knockback as danh1, but starts hurt2 and plays no sound.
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
        // Knockback uses a fixed 10 horizontally instead of speed.
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
        if (col.tag == "kik1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
        // The stone pose is cleared only when a hurt timer ends in Update.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step while overlapping. The cau1 roll is therefore repeated each step,
    /// and the chance of die grows the longer the contact lasts.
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
            mybody.velocity = new Vector2(0,3);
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
	/// <summary>
	/// Any contact that is not a wall, or a wall touched while grounded, sets dinh back to false.
	/// </summary>
	private void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && ground == false)
        {
			dinh = true;
		}
		else
        {
			dinh = false;
		}
	}
	private void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall")
        {
			dinh = false;
		}
	}
}
