/*
 * Drives a computer-controlled fighter. Each Update advances skill cooldowns, refreshes Animator
 * parameters and rolls a random action. It also turns the fighter toward the object tagged "ene",
 * attacks while a linecast hits the mas layer, and counts down skill and hurt states. Trigger
 * callbacks set hurt, hurt1, hurt2 and die and apply knockback; Update then drains Mau and calls
 * HealthPla every frame until the hu1 and hu2 timers expire. Each skill refuses to start while
 * another is active, and random actions wait about 3 seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarcP : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    public GameObject plaa;

    public float speed;
    public float jumpHigh;
    bool R = false;
    bool L = false;
    public bool ground;

    /// <summary>
    /// Set once an air jump is spent; cleared on every grounded frame.
    /// </summary>
    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;


    public Transform ban;
    /// <summary>
    /// Active flags for the three skills; Update counts each one up in demSkil1, demSkil2 or
    /// demSkil3 and clears it when its duration passes.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public GameObject Dan;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill last started; a skill may start only once its timer reaches the
    /// matching max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement, attack and skills. hurt1 drains at single rate and hurt2 at double
    /// rate; they are timed by ht1 against hu1 and ht2 against hu2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die is the knocked-down state that ends with the hurt timers; chet is set once HealthPla.Mau
    /// falls to zero and nothing here clears it.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// This fighter's own health, filled from mauMax at Start and drained by the hurt states in
    /// Update.
    /// </summary>
    public float Mau;
    public float mauMax;

    /// <summary>
    /// Seconds since Start; it stops growing once it reaches 3, and random actions need it above 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// stat and attt are the two ends of the attack sight line tested against mas.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    
    // Start is called before the first frame update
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

    // Update is called once per frame
    void Update()
    {
        // Looked up again every frame, so a replaced object with tag "ene" is still tracked. If
        // none exists, plaa is null and the facing check below is skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");

        if(demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Aniim();

        // Reads the shared static HealthPla.Mau, not this fighter's own Mau.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        // Random actions run only while none of hurt, chet, die, sk1 or sk2 is set; skill 3 still
        // lets them run.
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !sk1)
        {
            Movve();
          
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        
        // A new coroutine starts every frame, so each frame's facing choice lands 0.5 seconds
        // later. The fighter follows its target with that lag; a scale of -3.2 faces left, toward
        // a target on the left.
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

        // The sight line is kept from the last check while hurt or in skill 1 or 2, but Attackk
        // waits until the fighter is free of them again and neither die nor chet is set.
        if (!hurt && !sk1 && !sk2)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position,mas);
        }

        if(sightAtt && !chet && !die && !hurt && !sk1 && !sk2)
        {
            Attackk();
           
                
            
        }
        else
        {
            // Without a sight hit att drops the same frame, so the attack animation runs only
            // while the linecast keeps hitting.
            att = false;
        }

        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            // Skill 1 lasts just over one second of scaled time.
            if (demSkil1 > 1f)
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
            // Jumping is disabled for the 1.5-second dash, and afterwards jumpHigh is set to a
            // fixed 12, replacing whatever value it held before.
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5)
            {
                jumpHigh = 12;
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
            jumpHigh = 0;
            // Integer Random.Range excludes the upper bound, giving 1 to 9, so about one frame in
            // nine calls Attackk. With sk3 set, Attackk lunges at three times speed. The skill
            // ends after 7.5 seconds.
            int ba = Random.Range(1, 10);
            if(ba == 3)
            {
                Attackk();
            }
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 7.5f)
            {
                demSkil3 = 0;
                jumpHigh = 12;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        if (hurt1)
        {
            // Drains one point of Mau per second, about 0.017 per frame at 60 frames per second,
            // and calls HealthPla.TruMau every frame while hurt1 lasts.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // While hurt2 is still running, recovery is left to it, so the stone pose, die and
                // hurt stay until hu2 ends.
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

        if (hurt2)
        {
            // Drains Mau at twice the hurt1 rate; when hu2 expires it clears hurt and die even if
            // hurt1 is still running.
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
    /// Waits 0.5 seconds, then faces left unless skill 2 is dashing, so a dash keeps its direction.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if(!sk2)
        transform.localScale = new Vector3(-3.2f, 3.2f, 1f);
    }
    /// <summary>
    /// Same as XOOay1 but faces right.
    /// </summary>
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk2)
            transform.localScale = new Vector3(3.2f, 3.2f, 1f);
    }

    /// <summary>
    /// Copies the state flags and the absolute horizontal speed to the Animator; the parameter
    /// names must match the controller.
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
        // Random.Range(1, 100) yields 1 to 99. Values 1 to 10 walk along the current facing, and
        // 11 to 14 stop the fighter when grounded. Values 20, 30, 40 and 80 each try one action,
        // and every other value does nothing. So o = 12 halts the fighter, while o = 30 starts
        // skill 2 only if t2 has reached max2.
        int o = Random.Range(1, 100);
        if (!hurt)
        {
            if (o >= 1 && o <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed , mybody.velocity.y);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed , mybody.velocity.y);
                }
            }

            if (o > 10 && o < 15)
            {
                if(ground)
                mybody.velocity = new Vector2(0, mybody.velocity.y);

            }

            if (o == 80)
            {
                Jumpp();
            }
            if(o == 20)
            {
                if (t1 >= max1 )
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if(o == 30)
            {
                if(t2 >= max2 )
                {
                    Skill2();
                }
            }
            if (o == 40)
            {
                if (t3 >= max3 )
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
         }
    }

    //Di chuyen


    public void Jumpp()
    {
        // From the ground both blocks run and doubleJump gets set; Update clears it again while
        // grounded. In the air only the second block can fire, once per airtime.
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
    /// Sets att and pushes the fighter along its facing: speed/4 normally, speed*3 while sk3 is on.
    /// With speed 8 that gives 2 or 24.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (!sk3)
        {
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
            }
        }
        else
        {
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed*3, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*3, mybody.velocity.y);
            }
        }
    }

    /// <summary>
    /// Plays the sound on ce, resets cooldown t1 and starts SKK1; refused in the air, while hurt,
    /// or during another skill.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk2 && !sk3)
        {
            ce.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.1 s the fighter hops straight up at jumpHigh. Another 0.3 s later, unless chet is
    /// set, it spawns Dan at ban moving down and forward at (40, -50), mirrored for a left-facing
    /// fighter.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        mybody.velocity = new Vector2(0, jumpHigh);
        yield return new WaitForSeconds(0.3f);
        if (!chet)
        {
            GameObject BanC = (GameObject)Instantiate(Dan, ban.transform.position, ban.transform.rotation);
            if (transform.localScale.x > 0)
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(40,-50);
            }
            else
            {
                float s = BanC.transform.localScale.x;
                s = -s;
                BanC.transform.localScale = new Vector3(s, BanC.transform.localScale.y, 1f);
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-40, -50);
            }
        }


    }
    public void Skill2()
    {
        if (ground && !hurt && !sk1 && !sk3)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After a 0.5 s wind-up, dashes at three times speed with vertical velocity zeroed; the dash
    /// is skipped if die was set meanwhile.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.5f);
        if (!die)
        {
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed  * 3, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed  * 3, 0);
            }
        }

    }
    /// <summary>
    /// Only sets sk3, resets t3 and plays the sound on ban; Update runs the 7.5-second skill.
    /// </summary>
    public void Skill3()
    {
        if(ground && !hurt && !sk1 && !sk2)
        {
            ban.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3= true;
        }
    }

    //Health
    private void OnTriggerEnter2D(Collider2D col)
    {
        // danh1 and cau1 roll Random.Range(1, 9), which gives 1 to 8. One hit in eight sets die
        // and knocks the fighter up and away from the collider; the rest push it away at half
        // speed with no lift. danh1 starts the hurt1 drain and cau1 the hurt2 drain.
        if(col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            var c = Random.Range(1, 9);
            if(c == 1)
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

        if(col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            var c = Random.Range(1, 9);
            if (c == 1)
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

        // box1, bay1 and kik1 always set die; bay1 and kik1 also launch the fighter away from the
        // collider at full speed and jumpHigh.
        if(col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if(col.tag == "bay1")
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

        // Colliders without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone",true);
        }
       
    }
    private void OnTriggerStay2D(Collider2D col)
    {
        // Runs on each physics step while overlapping, so these states keep being renewed, and for
        // cau1 the one-in-eight roll repeats every step.
        if(col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // giu1 keeps hurt2 draining without a knockdown or push.
        if(col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;
        }

        // len1 keeps the fighter knocked down with a small lift of a quarter of jumpHigh and no
        // horizontal speed.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh/4);
        }

        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            var c = Random.Range(1, 9);
            if (c == 1)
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
