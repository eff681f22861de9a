/*
 * Runs a computer-controlled fighter that turns toward the object tagged "pla", rolls random moves
 * and skills, attacks when its sight line hits, and takes damage through trigger contacts. Update
 * advances the timers, refreshes the Animator, picks a move only when free to act, then updates
 * ground, facing, attack and skill state and runs the damage timers. The trigger callbacks only
 * set hurt, hurt1, hurt2 and die and push the body; Update later counts those flags down and
 * clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BugyEn : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;

    public float speed, jumpHigh;
    private bool R, L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Center of the ground probe in Update; its GameObject also carries the AudioSource that
    /// Skill2 plays.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    /// <summary>
    /// Activated by Skill3 and deactivated by Update on every frame that sk3 is false.
    /// </summary>
    public GameObject Giap;
    
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Elapsed time of each running skill: Update ends sk1 after 1 second, sk2 after 3 and sk3
    /// after 7, and holds each counter at zero while its skill is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Seconds since each skill last started; Movve tries a skill only once its t value reaches the
    /// matching max value, so max1 to max3 act as cooldowns.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    /// <summary>
    /// hurt blocks movement, attacks, new skills and the sight check; hurt1 and hurt2 start drains
    /// lasting hu1 and hu2 seconds, counted in ht1 and ht2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// die is set by knockdown hits and cleared when a hurt timer ends; chet is set once
    /// HealthEne.Mau is at or below zero, and nothing in this class clears it.
    /// </summary>
    public bool die, chet;
    public float Mau, mauMax;
    public float demm;
    
    //CONG NGHE MOI
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");
        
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
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Animator parameters are set before this frame's changes, so they show the flags as the
        // previous frame left them.
        Aniim();

        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // Movement waits for the 3 second start delay in demm. ground is refreshed only after this
        // call, so Movve and its skills read the previous frame's ground result.
        if(!hurt && demm > 3 && chet == false && die == false )
        {
            Movve();
        }

        
        //groundCheck
         ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new half-second coroutine starts every frame, so the scale follows where plaa was
        // about 0.5 seconds earlier; being right of plaa gives a negative x scale, which Movve and
        // Attackk turn into movement toward -x, that is toward plaa.
        if(transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }

        if(ground)
        {
            doubleJump = false;
        }

        // While hurt or using a skill, sightAtt keeps its last value, so during a skill attacking
        // is not re-evaluated until it ends; while hurt or out of health (chet) Attackk is off.
        if(hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk runs after Movve, so while attacking its velocity replaces whatever Movve set
        // this frame.
        if(sightAtt && hurt == false && chet == false)
        {
            Attackk();
        }

        else
        {
            att = false;
        }

        if(sk1)
        {
            demSkil1 += Time.deltaTime;

            if(demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }

        else
        {
            demSkil1 = 0;
        }

        if(sk2)
        {
            demSkil2 += Time.deltaTime;

            if(demSkil2 > 3)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }

        else
        {
            demSkil2 = 0;
        }

        if(sk3)
        {
            // Integer Random.Range excludes the upper bound, so SS is 1 to 9 and "attack" is
            // replayed on about one frame in nine while sk3 lasts.
            int SS = Random.Range(1, 10);
            if(SS == 3)
            {
                Giap.GetComponent<Animator>().Play("attack");
            }
            demSkil3 += Time.deltaTime;

            if(demSkil3 > 7)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }

        else
        {
            Giap.SetActive(false);
            demSkil3 = 0;
        }
		
		// Damage over time: hurt1 drains 1 Mau per second for hu1 seconds, and hurt2 drains 2 per
		// second for hu2 seconds. With hu2 = 1.5, Mau drops by about 3. The light timer leaves
		// hurt, die and the "stone" flag to a heavy stun that is still running; the heavy timer's
		// end clears them even while the light one runs.
		if(hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            
            // ht1 is reset only when the drain ends; another hurt1 hit meanwhile does not restart
            // it, so the drain stops hu1 seconds after the first hit.
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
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

        if(hurt2 == true)
        {
            Mau -= Time.deltaTime * 2;
            HealthEne.TruNhiuMau();
            
            // Staying in "box", "giu" or "cau" contact sets hurt2 again right after it is cleared,
            // so a new drain starts at once.
            ht2 += Time.deltaTime;
            if(ht2 > hu2)
            {
                myanim.SetBool("stone", false);
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }

    }

    //HUONG
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.6f, 3.6f, 1);
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.6f, 3.6f, 1);
    }

    //ANIM
    void Aniim()
    {
        // "speed" gets the absolute horizontal velocity, so the Animator sees the same value for
        // either direction.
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
    //CONTROLLLLLL========
    void Movve()
    {
        // The roll is 1 to 149: 1 to 10 walk at speed in the facing direction, 11 to 14 stop if
        // grounded, 20, 30 and 40 try Skill1 to Skill3 when off cooldown, 80 jumps, and other
        // values change nothing. For example, a roll of 20 with t1 below max1 does nothing.
        int pplpplpENE = Random.Range(1, 150);
        if(hurt == false)
        {

            if(pplpplpENE >= 1 && pplpplpENE <= 10)
            {
                if(transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }

                else 
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }

            if(pplpplpENE > 10 && pplpplpENE < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if(pplpplpENE == 80)
            {
                Jumpp();
            }

            if(pplpplpENE == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if(pplpplpENE == 30 && t2 >= max2)
            {
                Skill2();
            }
            

            if(pplpplpENE == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    public void Jumpp()
    {
        // From the ground both branches run and use up doubleJump; Update restores it on the next
        // grounded frame. In the air, one extra jump is allowed while doubleJump is still false.
        if(ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh); 
        }
        if(doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh); 
            doubleJump = true;
        }
    }

    
    public void Attackk()
    {
        // Attacking moves forward at a quarter of speed, for example 2 units per second when speed
        // is 8.
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }

        else 
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }

    

    public void Skill1()
    {
        // The three skills exclude one another and need ground and no hurt; a refused call leaves
        // its cooldown timer running.
        if(ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {
        if(ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if(ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0;
            Giap.SetActive(true);
            sk3 = true;
        }
    }
    //SHARP COLIDER
    private void OnTriggerEnter2D(Collider2D col)
    {
        //sat thuong
        if(col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Ky is 1 to 8, so one hit in eight knocks down: die is set and the body is thrown up
            // at jumpHigh and away from the collider at speed. Otherwise it slides away at half
            // speed with no vertical velocity.
            int Ky = Random.Range(1, 9);
            if(Ky == 1)
            {
                die = true;
                if(transform.position.x > col.transform.position.x)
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
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed/2, 0);
                }

                else 
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }

        //sat thuong 2
        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int Ky = Random.Range(1, 9);
            if(Ky == 1)
            {
                die = true;
                if(transform.position.x > col.transform.position.x)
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
                if(transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed/2, 0);
                }

                else 
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }
        
        //sat thuong 3
        if(col.tag == "box")
        {
            // A "box" hit knocks down with the heavy drain but no push; OnTriggerStay2D repeats it
            // while contact lasts.
            hurt = true;
            hurt2 = true;
            die = true;
        }

        //sat thuong 4
        if(col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            // "bay" and "kik" knockdowns push sideways at a fixed 10, not at speed.
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }

            else 
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }

        if(col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;

            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }

            else 
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }

        // Colliders without a SpriteRenderer are skipped here. The "stone" flag set here is cleared
        // only when a hurt timer ends.
        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }

    //STAY
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if(col.tag == "giu")
        {
            hurt = true;
            hurt2 = true;
        }

        if(col.tag == "len")
        {
            // Each physics step of "len" contact sets velocity to 0 across and 3 upward.
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }

        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            // This roll repeats every physics step of contact, so over 8 steps the chance of at
            // least one knockdown is about 66 percent, and the push is reapplied each step.
            int Ky = Random.Range(1, 9);
            if(Ky == 1)
            {
                die = true;
                if(transform.position.x > col.transform.position.x)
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
                if(transform.position.x > col.transform.position.x)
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
