/*
 * Runs a computer-controlled fighter that targets the object tagged "ene" and reports damage
 * through HealthPla. Update ticks its timers, feeds the Animator, probes the ground and a sight
 * line, and when the fighter is free lets Movve roll a random action. Skill, attack and hurt flags
 * gate one another and expire on their own timers. Trigger callbacks react to tags ending in "1"
 * and open light or heavy hurt windows that drain Mau. The target is looked up every frame, facing
 * is skipped while none exists, and the fighter neither turns nor rolls new actions during skill
 * 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArlongPla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Target tagged "ene", found again every Update. It may be null, in which case facing is left
    /// as it is.
    /// </summary>
    public GameObject plaa;

    public float speed;
    public float jumpHigh;

    bool R;
    bool L;

    /// <summary>
    /// Result of the ground probe at ce. Skills require it, and it re-arms doubleJump.
    /// </summary>
    public bool ground;
    public bool doubleJump;

    /// <summary>
    /// Ground probe point. The skills also play the AudioSource on its GameObject.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// The Skill methods start one of these only while the other two are false. Update ends them
    /// after 1, 2 and 4 seconds, counted in demSkil1, demSkil2 and demSkil3.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill last started. max1, max2 and max3 are the cooldowns Movve waits for
    /// before trying that skill.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// While hurt is set there are no moves, attacks or skills. hurt1 is the light window (hu1
    /// seconds) and hurt2 the heavy one (hu2 seconds).
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die holds the knockdown pose and stops Movve until a window closes. chet latches once
    /// HealthPla.Mau is zero or less.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// Counts up only while below 3 after Start, and Movve waits for it to pass 3.
    /// </summary>
    public float demm;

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
        // Looked up again each frame, so a new object with the tag is picked up, and a missing one
        // gives null.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm< 3)
        {
            demm += Time.deltaTime;
        }
   
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();

        if (HealthPla.Mau<=0)
        {
            chet = true;
        }

        // Movve is also idle during skill 2, so random moves cannot overwrite the leap velocity
        // that SKK2 sets.
        if (hurt == false && demm > 3 && chet == false && die== false && sk2==false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Each frame starts a half-second-delayed flip toward the target, so facing trails its
        // position by 0.5 s. With no target, no flip starts.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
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

        // The sight line is measured only when idle. Otherwise sightAtt keeps its last value.
        if (hurt == false && sk1 == false && sk2==false && sk3==false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        if (sightAtt == true && hurt == false && sk1 == false && sk2 == false && sk3 == false && chet == false)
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
            if (demSkil1 > 1)
            {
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

        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4)
            {
                // A fixed 10 replaces the 20 set by SKK3.
                speed = 10;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // Light window: Mau falls 1 per second and HealthPla.TruMau is called each frame. New hits
        // do not reset ht1, so the window ends hu1 seconds after it opened.
        if (hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();

            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // A still-open heavy window keeps hurt, die and the stone pose.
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

        // Heavy window: Mau falls 2 per second and HealthPla.TruNhiuMau is called each frame. Its
        // end frees the fighter even while hurt1 is still running.
        if (hurt2 == true)
        {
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
    /// Faces left after 0.5 s, unless skill 2 is running by then, so the leap keeps the facing it
    /// had when Skill2 started.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);

        if (sk2 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk2 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
        }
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
    /// Draws 1 to 149, since the upper bound is excluded. 1-10 walks forward, 11-14 halts when
    /// grounded, 80 jumps, and 20, 30 and 40 try the skills once they are off cooldown. Any other
    /// value leaves velocity alone, so a ready skill 3, for example, is tried on about 1 frame in
    /// 149.
    /// </summary>
    void Movve()
    {
        int lua = Random.Range(1, 150);
        if (hurt == false)
        {
            if (lua >= 1 && lua <= 10)
            {
                if (transform.localScale.x > 0)
                {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
                else {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
        }

            if (lua > 10 && lua < 15)
            {
                if (ground == true)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }

            if (lua == 80)
            {
                Jumpp();
            }

        if (lua == 20)
        {
            if (t1 >= max1)
            {
                // Halts first, even if Skill1 then declines.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
        }
        
        if (lua == 30)
        {
            if (t2 >= max2)
            {
                Skill2();
            }
        }
        
        if (lua == 40)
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
    /// Sets upward speed to jumpHigh when grounded, or when the spare air jump is unused. Update's
    /// ground check re-arms the spare.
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
    /// Drifts forward at a quarter of speed (2.5 for speed 10) on every frame the sight line holds.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }


    /// <summary>
    /// Starts only when grounded, not hurt and with no other skill active. It plays the sound on
    /// ce, zeroes t1 and sets sk1.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3==false && sk2==false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {

        if (ground == true && hurt == false && sk3==false && sk1==false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }


    /// <summary>
    /// Leaps after 0.3 s at three times speed forward and jumpHigh up.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, jumpHigh);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, jumpHigh);
        }
    }

    public void Skill3()
    {
        if (ground == true && hurt == false && sk1==false && sk2==false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }

    /// <summary>
    /// Dashes after 0.3 s at three times the current speed with vertical speed zeroed, then sets
    /// speed to 20 until sk3 expires.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.3f);
        

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, 0);
            
        }
        speed = 20;
    }


    /// <summary>
    /// Handles tags ending in "1". "danh1" (light, with sound) and "cau1" (heavy) knock the fighter
    /// down on a roll of 1 from 1 to 8, a 1 in 8 chance, launching it away at speed and jumpHigh;
    /// otherwise they push it away at half speed. "box1" knocks it down in place, while "bay1" and
    /// "kik1" knock it down with a fixed sideways speed of 10.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;

            int lua = Random.Range(1, 9);
            if (lua == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity  = new Vector2(-speed, jumpHigh);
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

            int lua = Random.Range(1, 9);
            if (lua == 1)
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


        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
            {
                myanim.SetBool("stone", true);
            }
            



    }

    /// <summary>
    /// Repeats on every physics step of an overlap, re-setting the flags, so windows stay open
    /// while contact lasts. The "cau1" roll repeats too.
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
            // Keeps the fighter drifting upward at 3 while it stays inside.
            mybody.velocity = new Vector2(0, 3);
        }

        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;

            int lua = Random.Range(1, 9);
            if (lua == 1)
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
