/*
 * Drives a fighter that moves on its own. Update advances the cooldown and state timers, runs
 * random movement through Movve, turns toward the object tagged "ene", attacks while a linecast
 * hits mas, and plays out skills and hit reactions. Skill1 to Skill3 set the sk flags and reset
 * their cooldowns. Update then freezes speed (and jumpHigh for the second and third skills) for a
 * fixed time while the SKK coroutines spawn projectiles. Trigger callbacks set hurt, hurt1, hurt2
 * and die from the other collider's tag, Update counts those states down against hu1 and hu2, and
 * Aniim copies all flags to the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SakazuP : MonoBehaviour
{   

    /// <summary>
    /// Fetched in Start from the same GameObject; Update, Movve, the skills and the trigger
    /// handlers all write its velocity.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Only its x position is read, to choose which way to face.
    /// </summary>
    public GameObject plaa;
    


    
    /// <summary>
    /// Used by Movve, Attackk and knockback. Skills set it to 0 and then to the fixed value 10, so
    /// a different inspector value lasts only until the first skill ends.
    /// </summary>
    public float speed;
    /// <summary>
    /// Upward velocity for jumps and launches; the second and third skills zero it and then set it
    /// to 12.
    /// </summary>
    public float jumpHigh;
    private bool R;
    private bool L;
    /// <summary>
    /// Recomputed each Update from an overlap circle of radius 0.1 at ce against las.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set once the air jump in Jumpp is used, and cleared whenever ground is true.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    /// <summary>
    /// True on frames where Attackk ran and false otherwise; it feeds the "att" Animator parameter.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public Transform cc;
    public Transform cc1;

    /// <summary>
    /// At most one skill starts at a time: each skill method refuses while another flag is set.
    /// Update clears each flag when its duration runs out.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    /// <summary>
    /// Projectile prefabs; each needs a Rigidbody2D because the spawn code sets its velocity.
    /// </summary>
    public GameObject skil1;
    public GameObject skil3;

    /// <summary>
    /// Elapsed time of the running skill, reset to 0 on any frame where that skill is off.
    /// </summary>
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
    /// Seconds since each skill was last started. Movve allows a skill only once its timer has
    /// reached max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement, attacks and skills. hurt1 and hurt2 are the light and heavy states;
    /// they run for hu1 and hu2 seconds and end hurt.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    /// <summary>
    /// Elapsed time of the light and heavy states.
    /// </summary>
    private float ht1;
    private float ht2;

    /// <summary>
    /// die is set by the harder hits and cleared when the hurt states end. chet is set from
    /// HealthPla.Mau and never cleared here.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Mau starts at mauMax and drops by 1 per second in the light state and 2 per second in the
    /// heavy one. demm counts the delay before Movve may run.
    /// </summary>
    public float Mau;
    public float mauMax;
    public float demm;

    /// <summary>
    /// Ends of the sight line cast toward mas each frame to decide whether to attack.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    
    void Start()
    {
        // Resetting demm and the timers makes the fighter stand still for 3 s and puts every skill
        // on cooldown until its timer reaches its max.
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
        // The target is looked up again every frame, so a replaced "ene" object is picked up; if
        // none exists, plaa is null and the facing check below is skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        // demm grows until it reaches at least 3 and then stops. Movve needs it above 3, so
        // nothing moves during the first three seconds.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        // The cooldown timers grow without limit; the skill methods set them back to 0.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Aniim runs before ground is recomputed below, so the Animator gets the previous frame's
        // ground value.
        Aniim();

        
        



        if (HealthPla.Mau <= 0) //dieu kien chien thang
        {
            chet = true;
        }




        // Movement is only blocked during the first two skills. During the third, Movve still runs
        // but speed and jumpHigh are 0, so it cannot move the fighter sideways or up.
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !sk1) //ham di
        {
            Movve();
        }


        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las); //kiem tra cham dat




        // A new coroutine starts every frame, and each applies its facing 0.5 s later. A turn
        // therefore shows half a second after the target crosses over.
        if (plaa != null && transform.position.x > plaa.transform.position.x) // xoay goc
        {
           
            StartCoroutine(XOOay1());
        }


        else if (plaa != null) 
        {
            
            StartCoroutine(XOOay2());
        }




        // Landing re-arms the air jump used in Jumpp.
        if (ground) //fix nhay vo han
        {
            doubleJump = false;
        }




        // sightAtt is only refreshed outside hurt and skills; otherwise it keeps its last value
        // until the next refresh.
        if (!hurt && !sk1 && !sk2 && !sk3) //dieu kien tan cong
        {
            Debug.DrawLine(this.stat.transform.position, this.attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(this.stat.transform.position, this.attt.transform.position, mas);
        }

        // Attackk runs every frame while the line hits, so att stays true and the forward velocity
        // is reapplied each frame.
        if (sightAtt && !hurt && !chet && !sk1 && !sk2 && !sk3)
        {
            Attackk();
        }
        else
        {
            att = false;
        }



        //cac skill
        if (sk1) // skill1
        {
            // Speed is held at 0 until demSkil1 passes 1 s. It is then set to 10, not back to its
            // earlier value.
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



        if (sk2)// skill2
        {
            // Both speed and jumpHigh stay 0 until demSkil2 passes 1.5 s, then become 10 and 12.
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



        if (sk3)// skill3
        {
            // Example: with t3Max = 1, bursts start when t3t passes 1 s, then again about 1 s
            // after each reset. That gives about three bursts of two projectiles before demSkil3
            // passes 4.
            speed = 0;
            jumpHigh = 0;
            t3t += Time.deltaTime;
            if (t3t > t3Max)
            {
                StartCoroutine(SKK3());
                t3t = 0;
            }

            // The skill ends after just over 4 s whatever t3Max is.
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




        // HealthPla.TruMau is called once per frame for the whole light state.
        if (hurt1) //dinh nhe
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // If the heavy state is still running, hurt, die and the "stone" pose stay on; the
                // heavy branch clears them when it ends.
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




        // After hu2 seconds this clears hurt, die and "stone", but not hurt1. A light state still
        // running then keeps lowering Mau with hurt already false.
        if (hurt2) //dinh nang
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
    /// A negative x scale mirrors the sprite. Movve, Attackk, SKK1 and the knockback read the sign
    /// of localScale.x as the facing direction.
    /// </summary>
    IEnumerator XOOay1() //xoay sang trai
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);
    }
    IEnumerator XOOay2() //xoay sang phai
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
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




    void Movve()
    {
   
        // Random.Range with int bounds excludes the upper one, so i is 1 to 99. Values 1 to 10
        // walk forward, 11 to 14 stop when grounded, 80 jumps, and 20, 30 and 40 try a skill. The
        // rest leave velocity unchanged.
        int i = Random.Range(1, 100);

        if (!hurt)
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

            // Horizontal motion is stopped first. If Skill1 then declines (not grounded, or
            // another skill active), the fighter simply stays stopped.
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
    /// On the ground both branches run in one call, so the jump is applied and doubleJump is set
    /// together. In the air with doubleJump false, only the second branch jumps.
    /// </summary>
    public void Jumpp() //ham nhay
    {
        if (ground) 
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

         if (!doubleJump) {         
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
            }
    }




    /// <summary>
    /// Called each frame while sightAtt holds and the fighter is not hurt, out of health (chet)
    /// or in a skill; it moves forward at a quarter of speed.
    /// </summary>
    public void Attackk() // ham danh thuong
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
    /// Needs ground, no hurt and no other skill. Starting resets t1 to restart the cooldown; the
    /// projectile follows 0.6 s later from SKK1.
    /// </summary>
    public void Skill1() // ham skill1
    {
        if (ground && !hurt && !sk3 && !sk2)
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
        if (!hurt && !die && !chet)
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
    public void Skill2() // ham skill2
    {
        if (ground && !hurt && !sk3 && !sk1)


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
    public void Skill3() // ham skill3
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
        BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-3.5f, 3.5f), 18f);

        yield return new WaitForSeconds(0.1f);
        GameObject BanClone1 = Instantiate(skil3, new Vector3(cc1.transform.position.x, cc1.transform.position.y, skil3.transform.position.z), skil3.transform.rotation);
        BanClone1.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-3.5f, 3.5f), 18f);
    }





    /// <summary>
    /// The tag decides the hit: danh1 and bay1 start the light state, while cau1, box1 and kik1
    /// start the heavy one. The "stone" sorting-layer check applies on top, whatever the tag.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col) // trigger cham
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) gives 1 to 8. One hit in eight also sets die and launches the
            // fighter up and away. The rest push it away at half speed with vertical velocity
            // zeroed.
            int i = Random.Range(1, 9);
            if (i == 1)
            {
                die = true;
                // The push is away from the collider: when this fighter is to its right, x is
                // positive. During a skill speed is 0, so the launch is only vertical, and zero if
                // jumpHigh is 0 too.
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
        

        // Same one-in-eight roll as danh1, but it starts the heavy state and plays no sound.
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
        

        // Sets die without any knockback; velocity is left as it is.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }


        // Always launches, with no roll.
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
       

        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
       



    }







    /// <summary>
    /// Runs each physics step while overlapping and sets the flags again. ht1 and ht2 are not reset
    /// here, so a state that times out is switched back on in the next step and lasts as long as
    /// the overlap.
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

        
            // Holds a slow upward velocity: with jumpHigh 12 it is 3, and 0 while a skill has
            // jumpHigh at 0.
            if (col.tag == "len1")
            {
                hurt = true;
                hurt1 = true;
                die = true;
                mybody.velocity = new Vector2(0, jumpHigh / 4);
            }
        

        
           // The one-in-eight roll repeats every physics step of the overlap, so a long overlap
           // makes die and the launch very likely.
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
}
