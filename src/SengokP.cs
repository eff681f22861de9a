/*
 * Runs the same fighter logic as SengokE: it turns toward the object tagged "ene", acts at random
 * after a 3 second delay, attacks along its stat-to-attt sightline, fires three timed skills and
 * takes hits from the tags ending in 1. Update orders the work as timers, Animator, Movve, ground,
 * facing, attack, skills, then hurt timers. The trigger handlers only set flags and knockback for
 * those timers to undo. chet follows HealthPla.Mau, and the target is looked up again every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SengokP : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    /// <summary>
    /// Both are overwritten while a skill runs and set to 10 and 12 when it ends, so values from
    /// the Inspector only hold until the first skill finishes.
    /// </summary>
    public float speed, jumpHigh;
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// A skill is only started by Movve once its t counter reaches the max; Skill1 to Skill3 reset
    /// the counter but never compare it.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt1 and hurt2 time out separately via ht1 and ht2; hurt is the flag that Movve, the
    /// sightline and the skill methods check.
    /// </summary>
    public bool hurt, hurt1,hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax, demm;
    public Transform stat;
 
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;



    void Start()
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


    void Update()
    {
        // Searched again every frame, so a new "ene" object is picked up after the old one goes.
        // When none exists plaa is null, the facing code below is skipped and the scale stays as
        // it was.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if(demm<3)
        {
            demm= demm+Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // chet is never cleared here, so once HealthPla.Mau hits 0 the fighter stops wandering and
        // sightline attacks for good.
        if (HealthPla.Mau <= 0)
        {
            chet = true;

        }
        if (!hurt&&demm>3&&!chet&&!die&&!sk2&&!sk1)
        {
            Movve();
        }
        
        // Checked after Movve ran, so a jump or stop decided this frame uses the previous ground
        // state.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Every frame queues a coroutine that applies the facing half a second later, so a fighter
        // passing its target keeps the old facing for 0.5 s and then turns. The sign of
        // localScale.x is what Movve and Attackk treat as forward.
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
        if (!hurt&&!sk1&&!sk2)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt && !hurt && !chet)
        {
            Attackk();

        }
        else
        {
            att = false;
        }
        // For 1.3 s speed and jumpHigh are 0, so Attackk adds no push and knockbacks send the
        // fighter nowhere. Afterwards both are set to 10 and 12, not to their earlier values.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 = demSkil1 + Time.deltaTime;
            if (demSkil1 > 1.3f)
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
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 = demSkil2 + Time.deltaTime;
            if (demSkil2 > 1.3f)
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
        // For 8.5 s the fighter runs at speed 7 without jumping. Each frame it rolls 1 to 9, with
        // a 1 in 9 chance of Attackk, whether or not the sightline hits.
        if (sk3)
        {
            speed = 7;
            jumpHigh = 0;
          

            int aa = Random.Range(1, 10);
            if (aa == 3)
            {
                Attackk();

            }
            demSkil3 = demSkil3 + Time.deltaTime;
            if (demSkil3 > 8.5f)
            {
                demSkil3 = 0;
                speed = 10;
                jumpHigh = 12;
              
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // Light hurt costs 1 Mau per second for hu1 seconds and calls HealthPla.TruMau every
        // frame. Ending it clears hurt, die and stone unless a heavy stun is still running.
        if (hurt1)
        {
            Mau = Mau - Time.deltaTime;
            HealthPla.TruMau();
            ht1 = ht1 + Time.deltaTime;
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
        // Doubles the hurt1 drain and calls HealthPla.TruNhiuMau each frame. When ht2 passes hu2
        // it clears hurt, die and stone at once, even while hurt1 is still draining.
        if (hurt2)
        {
            Mau = Mau - Time.deltaTime*2;
            HealthPla.TruNhiuMau();
            ht2 = ht2 + Time.deltaTime;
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
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.3f, 3.3f, 1);

    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.3f, 3.3f, 1);
    }
    /// <summary>
    /// Called before the skill and hurt updates, so the Animator shows last frame's flags.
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
private void Movve()
{
        // Rolls 1 to 99 each call: 10 in 99 drive forward, 4 stop when grounded, and single values
        // jump (80) or try skills 1, 2 and 3 (20, 30, 40) when their t counter has reached the
        // max. All other rolls change nothing.
        int aa = Random.Range(1, 100);
        if (!hurt)
        {
            if (aa >= 1 && aa <= 10)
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
            if (aa > 10 && aa < 15)
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }
            if (aa == 80)
            {
                Jumpp();
            }
            if (aa == 20)
            {
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }

            }
            if (aa == 30)
            {
                if (t2 >= max2)
                {
                   
                    Skill2();
                }
            }
            if (aa == 40)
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
    /// doubleJump is set even on a ground jump, but Update resets it while grounded, so after
    /// leaving the ground one more jump is allowed.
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
    /// Pushes a quarter of speed toward the facing side, for example 2.5 at speed 10. During skills
    /// 1 and 2 speed is 0, so the fighter holds still.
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
    /// Refused unless grounded, unhurt and no other skill is running; a refused call leaves t1 and
    /// the sound untouched.
    /// </summary>
    public void Skill1()
    {
        if (ground)
        {
            if (!hurt)
            {
                if (!sk2&&!sk3)
                {
                    ce.GetComponent<AudioSource>().Play();
                    t1 = 0;
                    sk1 = true;
                }
                
            }
        }
    }
    public void Skill2()
    {
        if (ground)
        {
            if (!hurt)
            {
                if (!sk1&&!sk3)
                {
                    ce.GetComponent<AudioSource>().Play();
                    t2 = 0;
                    sk2 = true;
                }
                   
            }
        }
    }
    public void Skill3()
    {
        if (ground)
        {
            if (!hurt)
            {
                if (!sk1 && !sk2)
                {
                    ce.GetComponent<AudioSource>().Play();
                    t3 = 0;
                    sk3 = true;
                }

            }
        }
    }
    /// <summary>
    /// "danh1" plays this object's AudioSource and starts hurt1, while "cau1" starts hurt2. For
    /// both, Random.Range(1, 9) yields 1 to 8. A roll of 1 sets die and throws the fighter away
    /// from the collider at (speed, jumpHigh); otherwise it slides away at speed / 2. At speed 10
    /// and jumpHigh 12 that is (10, 12) versus (5, 0).
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int aa = Random.Range(1, 9);
            if (aa == 1)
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
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int aa = Random.Range(1, 9);
            if (aa == 1)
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
        // "box1" stuns without knockback; "bay1" and "kik1" always set die and launch.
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
        // Checked for every collider regardless of tag; stone is cleared only when a hurt timer
        // ends.
        SpriteRenderer colSprite = col.gameObject.GetComponent<SpriteRenderer>();
        if (colSprite != null && colSprite.sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
        
    }
    /// <summary>
    /// Called repeatedly while overlapping. "box1" and "giu1" keep hurt2 set, so the stun restarts
    /// as soon as ht2 passes hu2. "len1" resets velocity to a quarter of jumpHigh straight up each
    /// call, and "cau1" rolls its 1 in 8 launch again each time.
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
            mybody.velocity = new Vector2(0, jumpHigh / 4);



        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int aa = Random.Range(1, 9);
            if (aa == 1)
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
