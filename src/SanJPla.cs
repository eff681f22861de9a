/*
 * Drives the second automatic fighter, which turns toward the object tagged "ene" and mirrors the
 * other fighter's flag-driven loop. Its trigger tags end in "1", and its defeat check and
 * per-frame damage calls go to HealthPla. Update moves, attacks and counts down skill and hurt
 * windows, while the trigger callbacks only set flags and knockback velocities. Moves wait until
 * demm passes 3 and while hurt, die and chet are all false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SanJPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// The current "ene" target, which Update looks up again each frame and which may be null.
    /// </summary>
    public GameObject plaa;

    public float speed;
    public float jumpHigh;
    bool R;
    bool L;

    /// <summary>
    /// Set each Update from a 0.1-radius overlap at ce on layers las; skills and the ground jump
    /// depend on it.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Skill flags that exclude one another; each is cleared by Update after a fixed time.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    public GameObject au3;

    /// <summary>
    /// Cooldown timers that rise every frame and are reset when their skill starts; a skill needs
    /// its timer at or above max1, max2 or max3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt stops movement and attacks. hurt1 and hurt2 are independent windows of hu1 and hu2
    /// seconds, measured by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1, hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die is a temporary knockdown cleared with a hurt window; chet follows HealthPla.Mau reaching
    /// 0 or below and stays set.
    /// </summary>
    public bool die, chet;

    public float Mau, mauMax;

    /// <summary>
    /// Movve runs only after this passes 3, which also gives a start delay of about 3 s.
    /// </summary>
    public float demm;

    /// <summary>
    /// stat to attt is the line tested against layers mas to set sightAtt.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    private void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    private void Update()
    {
        // The target is looked up again every frame; while none exists, the position read below is
        // skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm < 3) demm += Time.deltaTime;
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // Defeat comes from the static HealthPla.Mau, not from this instance's Mau field.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt && demm > 3 && !chet && !die)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        // While a target exists, a coroutine started each frame turns the fighter 0.5 s later.
        // With no target, the facing is left as it is.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }
        // Landing re-arms the extra jump.
        if(ground)
        {
            doubleJump = false;
        }

        // sightAtt is refreshed only while free. While hurt or in a skill it keeps its last value,
        // but Attackk waits until the fighter is free again and not out of health (chet).
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt && !hurt && !chet && !sk1 && !sk2 && !sk3)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        //Skill

        if (sk1)
        {
            // Active skill time: skill 1 ends past 3 s, skill 2 past 2 s and skill 3 past 4 s.
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 3)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4)
            {
                // Skill 3 ending restores speed to 10 after SKK3 set it to 20.
                speed = 10;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // hurt1 drains 1 Mau per second and calls HealthPla.TruMau every frame. After hu1 seconds
        // it clears, but releases hurt, die and "stone" only if hurt2 is not still active.
        if(hurt1)
        {
            Mau -= Time.deltaTime;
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
                ht1 = 0;
                hurt1 = false;
            }
        }
        if(hurt2)
        {
            // hurt2 drains at double rate and on expiry releases the fighter whether or not hurt1
            // is still running.
            Mau -= 2*Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                myanim.SetBool("stone", false);
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    /// <summary>
    /// Faces left after a 0.5 s delay; XOOay2 faces right with the same 3.1 magnitude.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.1f, 3.1f, 1);
    }    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.1f, 3.1f, 1);
    }
    /// <summary>
    /// Copies every state flag to the Animator; "speed" gets the unsigned horizontal velocity.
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
    void Movve()
    {
        // The roll is 1 to 149. Rolls 1–10 run forward and 11–14 halt on the ground. Rolls 20, 30
        // and 40 attempt a skill when its cooldown is ready, and 80 jumps. For example, 35 does
        // nothing and leaves the velocity as it was.
        int RanSpeed = Random.Range(1, 150);

        if (!hurt)
        {
            if (RanSpeed >= 1 && RanSpeed <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (RanSpeed > 10 && RanSpeed < 15) if (ground) mybody.velocity = new Vector2(0, mybody.velocity.y);
            if (RanSpeed == 80)
            {
                Jumpp();
            }
            if (RanSpeed == 20)
            {
                if (t1 >= max1) 
                {
                    // The stop is applied before Skill1 checks its conditions, so a refused skill
                    // still halts the fighter.
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if (RanSpeed == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if (RanSpeed == 40)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }
    }
    /// <summary>
    /// On the ground both branches set the same upward speed and use up doubleJump, which the next
    /// grounded frame re-arms. Airborne, one extra jump is allowed until landing.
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
    /// Advances at speed / 4 in the facing direction, e.g. speed 20 during skill 3 gives 5.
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
    /// Starts only when grounded, not hurt and with no other skill active, playing the AudioSource
    /// on ce.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
        }
    }public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            au3.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }public void Skill3()
    {
        if(ground && !hurt && !sk1 && !sk2)
        {
            au3.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// After 0.3 s, dashes at the speed in effect before the raise and drops vertical velocity,
    /// then sets speed to 20 until skill 3 ends.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed, 0);
        }
        speed = 20;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            
            hurt = true;
            hurt1 = true;
            // One roll in eight (RanDie 1 of 1–8) knocks down and launches up and away from the
            // hitter. The rest push away at half speed, e.g. speed 10 gives 5.
            int RanDie = Random.Range(1, 9);
            if (RanDie == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

        // Like "danh1", but silent and opening hurt2, which drains twice as fast.
        if(col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int RanDie = Random.Range(1, 9);
            if (RanDie == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }



        // Knockdown with no push.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }



        // Launch away uses a fixed 10 rather than speed, so it does not change during skill 3.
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

        // Same as "bay1" but opens hurt2 instead of hurt1.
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
        // Triggers without a SpriteRenderer are skipped here; this runs after the tag checks
        // above have already applied.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }



    /// <summary>
    /// Called on each physics step of an overlap, so these tags keep re-setting the flags and keep
    /// the fighter hurt for the whole contact.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;
        }
        // Holds the fighter at an upward speed of 3 while inside.
        if(col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }

        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            // Rerolled each step of the overlap, so a knockdown soon becomes likely during a long
            // contact.
            int RanDie = Random.Range(1, 9);
            if (RanDie == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }
}
