/*
 * Runs a computer-controlled 2D fighter that targets the object tagged "ene", found again each
 * frame, and reports health loss through HealthPla. Update works in a fixed order: clocks,
 * Animator parameters, the chet latch from HealthPla.Mau, a random action roll, the ground check,
 * facing coroutines, the sight linecast and attack, then the skill and hurt timers. Triggers
 * tagged "danh1", "cau1", "box1", "bay1", "kik1", "giu1" and "len1" set the hurt flags that pause
 * the fighter until those timers clear them.
 */
using System.Collections;
using UnityEngine;

public class Mr1P : MonoBehaviour
{

    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Public, but overwritten by the tag search in Start and again on each Update.
    /// </summary>
    public GameObject plaa;
    
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;

    /// <summary>
    /// Set from an overlap circle each frame after Movve has run, so Movve and the Jumpp calls it
    /// makes see the previous frame's value.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Jumpp sets it; any grounded frame clears it, restoring one air jump.
    /// </summary>
    public  bool  doubleJump;
    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// Set by Attackk and cleared by Update whenever the attack condition fails; Aniim runs first,
    /// so the Animator sees it a frame late.
    /// </summary>
    public bool att;

    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject skil3;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// Raised by triggers; it keeps the fighter from moving and skips the sight linecast until a
    /// hurt timer in Update lowers it.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die is cleared along with hurt when a timer ends; chet latches from HealthPla.Mau and stays
    /// set.
    /// </summary>
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;

    /// <summary>
    /// Stops counting once it reaches 3; Movve is gated on demm &gt; 3.
    /// </summary>
    public float demm;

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
        // Searched again every frame, so a replaced "ene" object is picked up. If none exists,
        // plaa is null and the facing check is skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        // Clocks advance even while hurt or mid-skill, so a cooldown can finish during a hurt.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Called before ground and att are updated below, so the Animator lags them by one frame.
        Aniim();

        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }
        
        // Only sk1 pauses the roll; sk2 and sk3 leave Movve running, but its skill calls refuse
        // while another skill is set.
        if(hurt == false && demm > 3 && chet == false && die == false && sk1 == false)
        {
            Movve();
        }

        ground = (Physics2D.OverlapCircle(ce.transform.position, 0.1f, las));

        
            // The chosen coroutine applies the facing 0.5 s later, so a target crossing sides at
            // time T turns this fighter at T + 0.5 s; one coroutine starts on every frame.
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

       
        
        if(hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position,mas);
        }

        // While this holds, Attackk overwrites horizontal velocity every frame with speed / 4 in
        // the facing direction; e.g. speed 8 gives 2.
        if (sightAtt && hurt == false && sk1 == false && sk2 == false && sk3 == false && chet == false)
        {
            Attackk();
        }
        else 
        {  
            att = false; 
        }
             
       

        // A skill window is measured from activation because the counter is zeroed on every frame
        // its flag is down; sk2 thus lasts just over 3 s.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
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
            if (demSkil2 > 3)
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
            if (demSkil3 > 1f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }


        // If hurt2 is still running when hurt1 expires, hurt, die and the stone animation stay
        // set, and the hurt2 branch clears them later.
        if (hurt1 == true)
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

        if (hurt2 == true)
        {
            // Twice the hurt1 rate; with both timers active, Mau falls 3 per second.
            Mau -= 2*Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            // Clears hurt and die even if hurt1 is still counting; hurt1 then drains without
            // holding the fighter.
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
    /// Both flip coroutines skip the change if sk1 is set when they resume, so facing stays fixed
    /// for the whole skill 1 window.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk1 == false)
        {
            transform.localScale = new Vector3(-4f, 4.2f, 1);
        }
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk1 == false)
        {
            transform.localScale = new Vector3(4, 4.2f, 1f);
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
    void Movve()
    {
        // Integer Random.Range excludes the upper bound, giving 149 outcomes; the walk branch
        // fires with chance 10/149, about 6.7%, and each single-value branch 1/149.
        int i = Random.Range(1, 150);

        if (hurt == false)
        {
            if (i >= 1 && i <= 10)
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

            if (i > 10 && i < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (i == 80)
            {
                Jumpp();
            }

            if (i == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (i == 30 && t2 >= max2)
            {
                Skill2();
            }

            if (i == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }


    }

    /// <summary>
    /// A jump from the ground uses up doubleJump, so a second call in the air does nothing; only
    /// after walking off an edge with doubleJump still clear does an air call jump.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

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


    public void Skill1()
    {
        if (ground && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// The dash uses the facing at the moment it fires, 0.4 s after Skill1, and zeroes vertical
    /// velocity.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.4f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
       
   
    }


    /// <summary>
    /// Sets no velocity and starts no coroutine; sk2 only gates other actions until Update clears
    /// it.
    /// </summary>
    public void Skill2()
    {
        if (ground && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {

        if (ground && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }

    /// <summary>
    /// ban gives the spawn point; the clone starts with the prefab's own scale and is mirrored only
    /// when this fighter's x scale is negative.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.8f);
        GameObject BanClone = (GameObject)Instantiate(skil3, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float xxx = BanClone.transform.localScale.x;
            xxx = -xxx;
            BanClone.transform.localScale = new Vector3(xxx, BanClone.transform.localScale.y, 1f);
        }
    }






 
    /// <summary>
    /// The tag blocks are independent, then a final check turns on the stone animation for
    /// colliders on the "stone" sorting layer; Update turns it off when a hurt timer ends.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {  
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // The roll is 1 to 8 inclusive: a 1 (chance 1/8) knocks down with a launch of (±speed,
            // jumpHigh); other rolls push at ±speed / 2 with vertical velocity zeroed.
            int i = Random.Range(1, 9);
            if (i == 1)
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
                    mybody.velocity = new Vector2(speed /2 , 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed /2, 0);
                }
             }     
        }

        if(col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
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
            // Direction is away from the collider, with a fixed horizontal 10 instead of speed.
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }


        if(col.tag == "kik1")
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

        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }


    }

    /// <summary>
    /// Fires every physics step during overlap, so flags cleared by the hurt timers are raised
    /// again at once, and the "cau1" roll repeats each step.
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


        if(col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
       
            // Replaces velocity on every step of the overlap, holding a steady rise of 3.
            mybody.velocity = new Vector2(0, 3);
           
        }

        if(col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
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
