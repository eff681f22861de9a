/*
 * Drives a computer-controlled 2D fighter: it waits about three seconds after Start, then picks
 * random actions in Movve, attacks whenever a linecast finds something on the mas layers, and runs
 * three timed skills that freeze its speed and jump height. Facing follows the object tagged "pla"
 * with a half-second lag. Trigger contacts set the hurt flags, often with knockback, and Update
 * then drains Mau and calls HealthEne every frame until the hu1 or hu2 duration passes. The
 * boolean fields are shared between the physics callbacks, Update and the Animator parameters set
 * in Aniim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KizaruEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Found by the "pla" tag in Start; Update reads its position every frame, so a scene without
    /// that tag fails on the first frame.
    /// </summary>
    public GameObject plaa;
    public float speed,jumpHigh;
    /// <summary>
    /// R and L are not read or written anywhere in this class.
    /// </summary>
    private bool R, L;
    public bool ground;
    /// <summary>
    /// Set by the first Jumpp call and cleared by Update whenever ground is true, which allows one
    /// jump in the air.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// attTimer and MaxAttTimer are not used by the code shown here.
    /// </summary>
    public float attTimer,MaxAttTimer;
    /// <summary>
    /// Spawn point for the Skill3 projectiles; Skill2 plays an AudioSource taken from it.
    /// </summary>
    public Transform ban;
    /// <summary>
    /// SKK3 indexes sang[0] through sang[8], so the array needs at least nine prefabs.
    /// </summary>
    public GameObject[] sang;
    public bool sk1,sk2,sk3;
    /// <summary>
    /// Seconds the current skill has run; Update resets each one to zero whenever its skill flag is
    /// off.
    /// </summary>
    public float demSkil1,demSkil2,demSkil3;
    /// <summary>
    /// t1..t3 count seconds since each skill last started, and Movve lets skill n start only once
    /// tn reaches maxn.
    /// </summary>
    public float t1,t2,t3,max1,max2,max3;
    public bool hurt,hurt1,hurt2;
    /// <summary>
    /// How long hurt1 and hurt2 last, measured by the private ht1 and ht2 timers.
    /// </summary>
    public float hu1,hu2;
    private float ht1,ht2;
    public bool die,chet;
    /// <summary>
    /// demm holds movement back after spawning; Mau starts at mauMax and only this class lowers it.
    /// </summary>
    public float Mau,mauMax,demm;
     /// <summary>
     /// Endpoints of the attack linecast in Update.
     /// </summary>
     public Transform stat, attt;

    public bool sightAtt;

    public LayerMask mas;
    // Use this for initialization
    void Start()
    {
        // Restarts the startup delay, so Movve stays off for about three seconds.
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // The Rigidbody2D and Animator are taken from this object; OnTriggerEnter2D also expects
        // an AudioSource here.
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
     // demm stops growing once it reaches 3, and the last step usually takes it just past 3, so
     // the demm>3 test below stays true from then on.
     if(demm<3)
        {
            demm += Time.deltaTime;
        }
        // These cooldown timers have no upper limit; the Skill methods reset them to zero.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // chet depends only on HealthEne's Mau, not on this object's Mau, and nothing in this
        // class sets it back to false.
        if (HealthEne.Mau<= 0)
        {
            chet = true;
        }
        
        // Random actions pause during hurt, die, chet and Skill3, but they can still fire during
        // Skill1 and Skill2.
        if(!hurt&& demm>3&&!chet&&!die && !sk3)
        {
            Movve();
        }
        // Ground check: a 0.1-unit circle at ce against the las layers.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f,las);

        

        // A new delayed coroutine starts every frame, so facing is applied 0.5 s late, based on
        // where the player was when that frame's coroutine began.
        if(transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }
        if (ground)
        {
            doubleJump = false;
        }
        // sightAtt is only refreshed when the opponent is not hurt and no skill is running.
        // Otherwise it keeps its last value, and Attackk can go on firing during a skill, but
        // not while hurt or chet is set.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk can keep running during a skill, but speed is 0 then, so its forward push is 0/4
        // = 0.
        if(sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
       
      

        // For as long as a skill runs, speed and jumpHigh are held at 0. This also zeroes
        // knockback from hits during a skill, because OnTriggerEnter2D reads speed.
        if(sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.4f)
            {
                // When a skill ends, the hard-coded 10 and 12 replace whatever speed and jumpHigh
                // were set to in the Inspector.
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
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.2f)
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
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            // Skill3 lasts just over 2.5 s, longer than the last SKK3 volley at 0.65 + 4 × 0.2 =
            // 1.45 s, so facing stays locked through all of them.
            if (demSkil3 > 2.5f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // Light damage: Mau drops by 1 per second and HealthEne.TruMau runs every frame. With hu1
        // = 0.5, for example, Mau falls by about 0.5 before the state ends.
        if(hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
           ht1 += Time.deltaTime;
            if(ht1> hu1)
            {
                // If hurt2 is still running, the hurt and stone states stay on and only hurt1's
                // damage stops.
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
        // Heavy damage drains Mau twice as fast and calls HealthEne.TruNhiuMau every frame. Ending
        // it clears hurt, die and the stone animation, but not hurt1.
        if (hurt2)
        {
            Mau -= 2*Time.deltaTime;
            HealthEne.TruNhiuMau();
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
    /// After 0.5 s, turns the object to face negative x (scale -3.2); skipped if a skill is running
    /// by then.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if(!sk2 &&!sk1 && !sk3)
        {
            transform.localScale = new Vector3(-3.2f, 3.2f, 1);
        }
       
    }
    /// <summary>
    /// Same as XOOay1, but turns it to positive x.
    /// </summary>
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk2 && !sk1 && !sk3)
        {
            transform.localScale = new Vector3(3.2f, 3.2f, 1);
        }
       
    }

    /// <summary>
    /// Copies state flags to Animator parameters each frame; speed is the absolute horizontal
    /// velocity, so moving either way drives the same blend.
    /// </summary>
    private void Aniim()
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
        // Random.Range with ints excludes the top value, so a is 1..99 and each single value has a
        // 1-in-99 chance per frame. The odds therefore depend on frame rate.
        int a = Random.Range(1, 100);
        if(!hurt)
        {
            // About 10 in 99 frames push the fighter at full speed in the direction its scale
            // faces.
            if(a>=1&&a<=10)
            {
                if(transform.localScale.x>0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // Values 11..14 stop horizontal motion, but only on the ground.
            if(a>10 && a <15 &&ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if(a==80)
            {
                Jumpp();
            }
            // Skill1 needs att to be set already, so it only happens while the attack linecast is
            // hitting.
            if(a==20 &&att &&t1>=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            // Unlike Skill1 and Skill3, horizontal velocity is not zeroed before Skill2.
            if(a==30&&t2>=max2)
            {
               
                Skill2();
            }
            if(a==40 &&t3>=max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// On the ground both branches run: the second sets the same velocity and marks doubleJump, and
    /// Update clears the mark again next frame while grounded. In the air only the second branch
    /// can act, once.
    /// </summary>
    public void Jumpp()
    {
        if(ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Slides forward at a quarter of speed, for example 10 / 4 = 2.5 units per second.
    /// </summary>
    public void Attackk()
    {
       
       att = true;
        if(transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// The three Skill methods share one guard: grounded, not hurt, and neither of the other two
    /// skills active. Each restarts its own cooldown timer.
    /// </summary>
    public void Skill1()
    {
      
        if(ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        
        if (ground && !hurt && !sk3 && !sk1)
        {
            ban.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
       
        if (ground && !hurt && !sk1 && !sk2)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Fires five volleys 0.2 s apart, starting 0.65 s after Skill3 begins, for 45 instances in
    /// all. Each is placed at ban's current x and y, with the prefab's own z and no rotation.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.65f);
        Instantiate(sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[0].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));

        Instantiate(sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[1].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[2].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[3].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[4].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[5].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[6].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[7].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[8].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));

        // ban's position is read again for each volley, so later volleys follow it if it moves.
        yield return new WaitForSeconds(0.2f);
        Instantiate(sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[0].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));

        Instantiate(sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[1].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[2].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[3].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[4].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[5].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[6].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[7].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[8].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        yield return new WaitForSeconds(0.2f);
        Instantiate(sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[0].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));

        Instantiate(sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[1].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[2].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[3].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[4].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[5].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[6].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[7].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[8].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));

        yield return new WaitForSeconds(0.2f);
        Instantiate(sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[0].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));

        Instantiate(sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[1].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[2].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[3].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[4].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[5].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[6].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[7].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[8].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));

        yield return new WaitForSeconds(0.2f);
        Instantiate(sang[0], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[0].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));

        Instantiate(sang[1], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[1].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[2], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[2].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[3], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[3].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[4], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[4].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[5], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[5].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[6], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[6].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[7], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[7].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
        Instantiate(sang[8], new Vector3(ban.transform.position.x, ban.transform.position.y, sang[8].transform.position.z), Quaternion.Euler(0f, 0f, 0.0f));
    }
    /// <summary>
    /// Each tag sets a hurt level: hurt1 for "danh" and "bay", hurt2 for "cau", "box" and "kik".
    /// Knockback always points away from the collider's x.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="danh")
        {
            // Only "danh" plays this object's own AudioSource.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Values 1..8, so there is a 1-in-8 chance of the die state and a launch of (±speed,
            // jumpHigh). Otherwise it slides at ±speed/2 with vertical speed set to 0.
            int a = Random.Range(1, 9);
            if(a==1)
            {
                die = true;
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
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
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
        // "box" sets all three flags without touching velocity.
        if (col.tag == "box")
        {
       
            hurt = true;
            hurt2 = true;
            die= true    ;
        }
        // "bay" and "kik" always set die and always launch; they differ only in hurt1 versus
        // hurt2.
        if(col.tag=="bay")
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
        if(col.tag=="kik")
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
       
        // Runs for every trigger, not only the tagged ones; colliders without a SpriteRenderer are
        // skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
           
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs every physics step while overlapping, so these tags keep hurt1 or hurt2 set and their
    /// damage continues until contact ends and hu1 or hu2 then passes.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag=="box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "giu" holds the heavy hurt state without die and leaves velocity alone.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt2 = true;
           
        }
        if(col.tag=="len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
         
         
              // With the default jumpHigh of 12, this lifts at 3 units per second and stops
              // horizontal motion every step.
              mybody.velocity = new Vector2(0, jumpHigh/4);
            
        
          

        }
        if(col.tag=="cau")
        {
            hurt = true;
            hurt2 = true;
            // Re-rolled every step of contact, so a long overlap makes the 1-in-8 launch very
            // likely.
            int a = Random.Range(1, 9);
            if (a == 1)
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
