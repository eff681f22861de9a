/*
 * Drives a 2D fighter that acts on its own: each frame it advances skill cooldowns, rolls a random
 * action in Movve, turns toward the object tagged "ene", and attacks while a linecast from stat to
 * attt hits the mas layer. Skill, hurt and death states are bools that gate one another and are
 * copied to the Animator by Aniim. Trigger hits set hurt flags and knockback; Update then runs the
 * hurt timers that drain Mau and call HealthPla before clearing them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmokePl : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// t1..t3 count seconds since each skill last fired and are compared with max1..max3 as
    /// cooldowns; demSkil1..3 time how long an active skill lasts.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3, t1, t2, t3, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax, demm;
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
    // Start is called before the first frame update
    void Start()
    {
        demm =0;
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
        // Looked up again every frame; while no object is tagged "ene", the facing check below is
        // skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        // demm stops growing once it reaches 3 and movement needs it above 3, so the character
        // stands still for about its first three seconds.
        if (demm<3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
 
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Random movement is skipped while hurt, die or chet is set, during the start delay, or
        // during skill 1 or 2; skill 3 still allows it.
        if (!hurt && demm > 3 && !chet && !die && !sk2  && !sk1)
        {
                Movve();  
        }
            // ground is sampled after Movve, so Movve's grounded checks use the previous frame's
            // value.
            ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // One facing coroutine starts every frame the target exists, and each waits 0.5 s before
        // flipping, so the facing lags the target's position by half a second.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        } else if (plaa != null)
        {
            StartCoroutine(XOOay2());

        }
        if (ground)
        {
            doubleJump = false;
        }

        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        

        // Update calls Attackk every frame the line hits, so att has no timer here and drops as
        // soon as the line misses or a blocking state begins.
        if (sightAtt == true && !hurt && !die && !chet && !sk1 && !sk2 && !sk3)
        {
            Attackk();
        } else
        {
            att = false;
        }
        // Active skills last about 1 s, 0.5 s and 3.5 s; each duration counter is held at zero
        // while its skill is off.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
            if (demSkil2 > 0.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        } else
        {
            demSkil2 = 0;
        }

        // While skill 3 runs jumpHigh is 0, which also removes the upward part of knockbacks that
        // use it; otherwise it is forced to 12 every frame, overriding any Inspector value.
        if (sk3)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3.5f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        } else
        {
            jumpHigh = 12;
            demSkil3 = 0;
        }
        // hurt1 lowers Mau by 1 per second and hurt2 by 2 per second, and both can run together.
        // The end of hurt2 clears hurt and die for both. The end of hurt1 clears them only if
        // hurt2 is not still running.
        if (hurt1)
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
        } if (hurt2)
        {
            Mau -= 2 * Time.deltaTime;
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
    /// A negative x scale faces left; the flip is dropped if skill 2's dash is running when the
    /// wait ends, so the sprite does not turn during the dash.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk2)
        {
            transform.localScale = new Vector3(-3.2f, 3.2f, 1);
        }
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk2)
        {
            transform.localScale = new Vector3(3.2f, 3.2f, 1);

        }
    }

    /// <summary>
    /// Runs before this frame's state changes, so the Animator receives each flag one frame late.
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
    /// Random.Range(1, 150) yields 1 to 149: 1–10 walks along the facing (10 chances in 149), 11–14
    /// stops when grounded, 80 jumps, and 20, 30 or 40 try skill 1, 2 or 3 once that skill's
    /// cooldown has elapsed. Other rolls leave velocity as it was.
    /// </summary>
    void Movve()
    {
        int rd = Random.Range(1, 150);
        if (!hurt)
        {
            if (rd >= 1 && rd <= 10)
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
            if (rd > 10 && rd < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            
            if (rd == 80)
            {
                Jumpp();
            }
            if (rd == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (rd == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (rd == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// On ground both branches run, since Update clears doubleJump while grounded, so the jump also
    /// sets doubleJump; in the air it jumps only while doubleJump is false.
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
    /// Pushes forward at a quarter of speed, held for as long as Update keeps calling it.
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
    /// Each skill needs ground, no hurt and no other skill that conflicts; a rejected call leaves
    /// its cooldown counter running. Resetting t1 restarts the skill 1 cooldown.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            ce.gameObject.GetComponent<AudioSource>().Play();
            sk1 = true;
           
        }

    }
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.1 s, dashes at five times speed along the facing with vertical speed set to zero.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
    }
    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;        
        }
    }

    /// <summary>
    /// hurt1 comes from danh1 and bay1, hurt2 from cau1, box1 and kik1. Random.Range(1, 9) yields 1
    /// to 8, so one time in eight danh1 and cau1 set die and push up and away from the hitter, and
    /// otherwise push back at half speed with vertical speed zeroed. Only danh1 plays this object's
    /// AudioSource.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ds = Random.Range(1, 9);
            if (ds == 1)
            {
                die = true;
                // Push direction is away from the hitter: standing to its right gives positive x.
                // With speed 4 the die case gives (4, jumpHigh) and a plain hit (2, 0).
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
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int ds = Random.Range(1, 9);
            if (ds == 1)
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
        // Skips triggers whose object has no SpriteRenderer. The stone flag is cleared when a
        // hurt timer runs out.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Stay fires every physics step during overlap, so a hurt flag cleared by its timer is set
    /// again at once, and cau1 rerolls its one-in-eight die chance each step. len1 also holds
    /// velocity at (0, 3).
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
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
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int ds = Random.Range(1, 9);
            if (ds == 1)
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
