/*
 * Drives a fighter steered through public calls. Left, Right and Thooi set the walk flags and
 * JuMp, ATTACKK and Skill1 to Skill3 start actions, while Update turns the flags into velocity and
 * times the attack, skills and hurt states. Trigger callbacks set hurt, hurt1, hurt2 and die from
 * the other collider's tag. Collision callbacks set dinh while pressed against a wall in the air,
 * which stops walking. Skills zero speed, and for the second and third also jumpHigh, for a fixed
 * time and then set them to 10 and 12.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Sakazuki : MonoBehaviour {


    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Left and Right set these and only Thooi clears both. When both are set, R wins because
    /// Update applies it second.
    /// </summary>
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// attTimer grows only while att is true; att clears once attTimer passes MaxAttTimer.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public Transform cc;
    public Transform cc1;

    /// <summary>
    /// Only one skill starts at a time: each skill method refuses while another flag is set.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public GameObject skil1;
    public GameObject skil3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Time since the third skill's last projectile burst; a burst starts each time it passes
    /// t3Max.
    /// </summary>
    public float t3t;
    public float t3Max;

    /// <summary>
    /// Seconds since each skill was last started; Skill1 to Skill3 reset them.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    /// <summary>
    /// Lengths in seconds of the light and heavy hurt states; ht1 and ht2 count up to them.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// True while touching a wall off the ground; it stops L and R from setting velocity.
    /// </summary>
    public bool dinh;


    // Use this for initialization
    void Start () {
        // Mau is filled and the skill timers restart each time the component starts.
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {


        // The cooldown timers grow without limit; the skill methods set them back to 0.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // The comparison is strict, so HealthPla.Mau must drop below 0. chet is never cleared in
        // this class.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is recomputed, so the Animator gets the previous frame's ground
        // value.
        Aniim();

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        

        // Walking ignores skills, but every skill sets speed to 0, so L or R then write zero
        // horizontal velocity. With neither flag set, velocity is left to physics until Thooi
        // zeroes it.
        if (!hurt && !dinh && !die)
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

        



        // Landing re-arms the air jump in JuMp.
        if (ground)
        {
            doubleJump = false;
        }



        // The attack lasts just over MaxAttTimer from the first ATTACKK; calling it again while
        // att is true does not restart the count.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }








        // Speed is held at 0 until demSkil1 passes 1 s, then set to 10, not back to its earlier
        // value.
        if (sk1)
        {
            speed = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                speed = 10;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }




        // Both speed and jumpHigh stay 0 until demSkil2 passes 1.5 s, then become 10 and 12.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                speed = 10;
                jumpHigh = 12;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }




        // Example: with t3Max = 1, about three bursts of two projectiles fire before demSkil3
        // passes 4 and the skill ends.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            t3t += Time.deltaTime;
            if (t3t > t3Max)
            {
                StartCoroutine(SKK3());
                t3t = 0;
            }

            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                t3t = 0;
                sk3 = false;
            }
        }
        else
        {
            t3t = 0;
            demSkil3 = 0;
        }






        // HealthPla.TruMau is called once per frame for the whole light state; Mau itself is not
        // changed here.
        if (hurt1)
        {
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // While the heavy state still runs, hurt, die and the "stone" pose stay on until
                // the heavy branch ends.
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




        // Ends after hu2 seconds, clearing hurt, die and "stone" but leaving hurt1 to finish on
        // its own.
        if (hurt2)
        {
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
    /// The "speed" parameter is the absolute horizontal velocity, so it does not depend on
    /// direction.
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
    /// Turns left at once and starts walking. R is not cleared, so after Right then Left both flags
    /// are set and the fighter still walks right until Thooi.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);
        L = true;
    }

    public void Right()
    {
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
        R = true;
    }

    /// <summary>
    /// Clears both walk flags and zeroes horizontal velocity, keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

  
    /// <summary>
    /// A grounded call jumps. An airborne call jumps once more and sets doubleJump, which Update
    /// clears on landing. ground is the value from the latest Update.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }


        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }


    /// <summary>
    /// Sets att, which Update clears after MaxAttTimer, and lunges forward at a quarter of speed:
    /// with speed 10 that is 2.5. Nothing here checks hurt or the skills.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }



    /// <summary>
    /// Needs ground, no hurt and no other skill. Starting resets t1; the projectile follows 0.6 s
    /// later from SKK1.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2 )
            
        {
            ban.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// If hurt, die or chet is set when the 0.6 s wait ends, no projectile is spawned.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.6f);
        if (!hurt && !die && !chet )
        {
            GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            // Facing left mirrors the projectile's x scale and sends it at -20 instead of 20.
            if (transform.localScale.x < 0)
            {
                float i = BanClone.transform.localScale.x;
                i = -i;
                BanClone.transform.localScale = new Vector3(i, BanClone.transform.localScale.y, 1);
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-20f, 0);
            }
            else
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(20f, 0);
            }
        }
    }




    /// <summary>
    /// Only sets sk2 and resets t2; Update then freezes speed and jumpHigh for 1.5 s.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1 )

        
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }




    /// <summary>
    /// Same gates as the other skills; Update then holds the fighter for 4 s while SKK3 bursts
    /// fire.
    /// </summary>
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
    /// Spawns two projectiles 0.1 s apart, at cc and cc1, keeping the prefab's z and rotation. Each
    /// flies up at 18 with a random sideways speed between -3.5 and 3.5.
    /// </summary>
    IEnumerator SKK3()
    {

        yield return new WaitForSeconds(0.2f);
        GameObject BanClone = Instantiate(skil3, new Vector3(cc.transform.position.x, cc.transform.position.y, skil3.transform.position.z), skil3.transform.rotation);
        BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-3.5f,3.5f), 18f);

        yield return new WaitForSeconds(0.1f);
        GameObject BanClone1 = Instantiate(skil3, new Vector3(cc1.transform.position.x, cc1.transform.position.y, skil3.transform.position.z), skil3.transform.rotation);
        BanClone1.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-3.5f, 3.5f), 18f);
    }














    //check 
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Random.Range(1, 9) gives 1 to 8. One hit in eight sets die and launches the fighter up
        // and away; the rest push it away at half speed with vertical velocity zeroed.
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
            {
                die = true;
                // Away from the collider: x is positive when this fighter is to its right. During
                // a skill speed is 0, so the push has no horizontal part.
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


        // Same roll as danh1, but it starts the heavy state and plays no sound.
        if (col.tag == "cau1")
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


        // Sets die without knockback; velocity is left as it is.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }


        // Always launches, with no roll; bay1 starts the light state and kik1 below the heavy one.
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


        // Triggers without a SpriteRenderer are skipped. The "stone" pose set here is cleared when
        // the hurt states end.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }




    }







    /// <summary>
    /// Runs each physics step while overlapping. ht1 and ht2 are not reset here, so a state that
    /// times out is switched on again in the next step and lasts as long as the overlap.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Holds the heavy state without die or knockback.
        if (col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;
        }


        // Holds a slow upward velocity: with jumpHigh 12 it is 3, and 0 while a skill has jumpHigh
        // at 0.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh / 4);
        }



        // The one-in-eight roll repeats every physics step of the overlap, so a long overlap makes
        // die and the launch very likely.
        if (col.tag == "cau1")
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


    /// <summary>
    /// Called for each touching collider every physics step. Any non-wall contact, or a wall while
    /// grounded, writes false, so with several contacts the last call in the step decides dinh.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
            
        
    }

    /// <summary>
    /// Leaving any wall clears dinh even if another wall still touches; the next OnCollisionStay2D
    /// sets it again.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" )
        {
            dinh = false;
        }
           
       
    }


}
