/*
 * Drives an automatic 2D fighter with state flags that Update reads and clears each frame, and
 * that trigger callbacks set. Each frame Update advances its timers, copies the flags to the
 * Animator, turns toward the object tagged "pla", and checks ground and attack reach with physics
 * queries. Random moves and skills run only after demm passes 3 and while no hurt, die or chet
 * flag blocks them. A trigger hit sets hurt with hurt1 or hurt2, maybe die, and a knockback
 * velocity. Update then drains Mau over those hurt windows and clears the flags when they expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SanJEne : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Found once in Start by the "pla" tag; every Update compares its x position with this
    /// fighter's to choose a facing.
    /// </summary>
    public GameObject plaa;

    public float speed;
    public float jumpHigh;
    bool R;
    bool L;

    /// <summary>
    /// Recomputed each Update from a 0.1-radius overlap circle at ce on layers las; jumps and all
    /// three skills require it.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground-check point; its own AudioSource is also the one Skill1 plays.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// Set by Attackk, and cleared in Update on any frame the reach or state check fails.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    /// <summary>
    /// Time spent in each active skill; Update resets it to 0 whenever that skill flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    public GameObject au3;

    /// <summary>
    /// Cooldown timers that grow every frame; Movve starts a skill only once its timer reaches
    /// max1, max2 or max3, and starting the skill sets it back to 0.
    /// </summary>
    public float t1,t2,t3;
    public float max1,max2,max3;

    /// <summary>
    /// hurt blocks moving, attacking and skills. hurt1 and hurt2 are separate damage windows
    /// lasting hu1 and hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1, hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    
    /// <summary>
    /// die marks a knockdown that ends with a hurt window; chet is set from HealthEne.Mau and is
    /// not cleared anywhere here.
    /// </summary>
    public bool die,chet;

    public float Mau, mauMax;

    /// <summary>
    /// Start delay: Movve waits until this exceeds 3, e.g. 2.99 plus a 0.02 frame gives 3.01.
    /// </summary>
    public float demm;

    /// <summary>
    /// stat and attt are the ends of the reach line; sightAtt is true when that line crosses a
    /// collider on layers mas.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    private void Start()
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
    private void Update()
    {
        if(demm <3) demm += Time.deltaTime;
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // Reads the static HealthEne.Mau, not this instance's Mau field.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        if(!hurt && demm >3 && !chet && !die)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        // A new coroutine starts every frame, and each sets the scale after 0.5 s, so turning lags
        // the target's side by half a second. Negative x scale faces left, which makes Movve and
        // Attackk push toward negative x.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }
        // Touching ground gives back the mid-air jump that Jumpp uses.
        if (ground)
        {
            doubleJump = false;
        }


        // While hurt or during a skill, sightAtt is not recomputed and keeps its last result, but
        // Attackk waits until the fighter is free again and not out of health (chet).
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
            // Skill 1 ends once its time exceeds 3 s, skill 2 after 2 s and skill 3 after 4 s,
            // counted in frame deltas.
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
                // Ending skill 3 puts speed back to 10 after SKK3 raised it to 20.
                speed = 10;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // While hurt1 runs, Mau drops 1 per second and HealthEne.TruMau is called every frame.
        // When the window ends, hurt, die and the "stone" pose are cleared only if hurt2 is not
        // also running, so an overlapping hurt2 keeps the fighter down.
        if (hurt1)
        {
            
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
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
        if (hurt2)
        {
            // Drains twice as fast as hurt1. Its end clears hurt and die without checking hurt1.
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
    /// Waits 0.5 s, then faces left at a fixed scale of 3.1; XOOay2 does the same facing right.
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
    /// The "speed" parameter gets the absolute horizontal velocity, so moving left or right gives
    /// the same value.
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
        // The integer overload excludes its upper bound, so the roll is 1 to 149. Rolls 1–10 run
        // in the facing direction and 11–14 stop the fighter if grounded. Rolls 20, 30 and 40 try
        // skills 1, 2 and 3, and 80 jumps. Any other roll, e.g. 25, keeps the current velocity.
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
                    // Horizontal motion is zeroed before Skill1 even if Skill1's own ground and
                    // skill checks then refuse to start it.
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
    /// On the ground both branches run with the same upward speed and set doubleJump, which the
    /// ground check clears again next frame. In the air, only the second branch fires, and only
    /// once before landing.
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
    /// Creeps forward at a quarter of speed while attacking, e.g. speed 10 gives 2.5 in the facing
    /// direction.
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
    /// Each skill starts only on the ground, when not hurt, and while neither of the other two
    /// skills is active, so at most one runs at a time.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            au3.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            au3.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            // The dash comes 0.3 s after the skill starts, through SKK3.
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Dashes at the current speed with vertical velocity zeroed, then raises speed to 20 until
    /// Update ends skill 3 and sets it to 10.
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
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;
            // Rolls 1 to 8, so one hit in eight knocks the fighter down and launches it up and
            // away. Otherwise it is pushed away at half speed. Example: fighter at x 5 and hitter
            // at x 3 give +speed.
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

        // Same roll and knockback as "danh" but opens the faster-draining hurt2 window, with no
        // sound.
        if (col.tag == "cau")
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



        // Knocks down with no velocity change.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }



        // Launches away at a fixed 10 rather than speed.
        if (col.tag == "bay")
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

        if(col.tag == "kik")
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

        // Colliders that touch this fighter without a SpriteRenderer are skipped by this read.
        SpriteRenderer colSprite = col.gameObject.GetComponent<SpriteRenderer>();
        if (colSprite != null && colSprite.sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }



    /// <summary>
    /// Runs for every physics step of an overlap, so these flags are reset while the fighter stays
    /// inside. A hurt window that expires is reopened on the next step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu")
        {
            hurt = true;
            hurt2 = true;
        }
        // Holds an upward speed of 3 for as long as the overlap lasts.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            // The roll repeats every step of the overlap, so a long contact makes a knockdown ever
            // more likely.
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
