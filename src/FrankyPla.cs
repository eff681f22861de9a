/*
 * Runs a computer-controlled 2D fighter that faces and fights the object tagged "ene". Each frame
 * it may walk, stop, jump, attack along a sight line or start one of three skills, one of which
 * spawns a projectile. Hits arrive as trigger contacts whose tags end in "1"; they set the stun
 * flags hurt, hurt1 and hurt2, the knockdown flag die and a knockback velocity. Update reads those
 * flags to block actions, counts the stuns down while calling HealthPla methods, and ends them
 * after hu1 or hu2 seconds. Health is read from HealthPla.Mau, and the chet flag it drives stops
 * movement and attacks for good within this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrankyPla : MonoBehaviour {

    private Rigidbody2D mybody;
    private Animator myanim;            // ani

    public GameObject plaa;

    /// <summary>
    /// Used as full walk speed in Movve, a quarter of it while attacking, half of it for a normal
    /// hit push, and the horizontal launch speed on a random knockdown.
    /// </summary>
    public float speed;
    public float jumpHigh;

    private bool R;
    private bool L;
    public bool ground;
    /// <summary>
    /// Set by Jumpp when it gives its extra upward push; Update clears it whenever ground is true.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// True only on frames where Attackk ran; Update resets it otherwise, and Aniim sends it to the
    /// Animator at the start of the next frame.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
  
    public Transform ban;
    public GameObject skil1;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    /// <summary>
    /// Seconds the current skill has run, held at 0 while that skill is off and compared against
    /// 1.5, 1.5 and 1.7 s.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    public float t1;//thời gian
    public float t2;
    public float t3;

    public float max1;// thời gian tối đa
    public float max2;
    public float max3;

    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;

    private float ht1;
    private float ht2;

    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;


    public float demm;

    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of a linecast from stat to attt against the mas layers; it is true when something on
    /// those layers crosses the line.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;

	/// <summary>
	/// Runs once before the first Update. It fills Mau from mauMax, zeros the skill timers so each
	/// skill first waits its full max time, and caches the body and animator used everywhere else.
	/// </summary>
	void Start () {

        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");

        Mau = mauMax;

        t1 = 0;
        t2 = 0;
        t3 =  0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	

	void Update () {

        // The opponent is looked up again every frame. If no object tagged "ene" exists, the facing
        // check below is skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");

        if (demm < 3)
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

        // Random actions wait for the roughly 3 s start delay, and for no stun, knockdown, chet or
        // skill to be active.
        if (hurt == false && demm>3 && chet == false &&  die == false && sk1 == false && sk2 == false && sk3 == false  )
            Movve();

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        if(plaa != null && transform.position.x > plaa.transform.position.x)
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

        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // Skipped while hurt or in a skill, so sightAtt keeps its last value and Attackk can
            // keep running during a skill.
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
          
        if (sightAtt && hurt == false && chet == false)
        {
            Attackk();
        }
        else 
        {
            att = false;
        }


        if (sk1)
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


        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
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
            if (demSkil3 > 1.7f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else 
        {
            demSkil3 = 0;
        }


        if (hurt1)
        {
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // The light stun ending clears hurt, die and "stone" only with no heavy stun still
                // active; the heavy stun ending clears them even with the light stun still active.
                if (!hurt2)
                {
                    myanim.SetBool("stone" , false);
                    die = false;
                    hurt = false;
                }
                ht1 = 0;
                hurt1 = false;
            }
        }


        if (hurt2)
        {
            // Heavy stun countdown: HealthPla.TruNhiuMau is called every frame until ht2 passes
            // hu2.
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
    /// Turns the sprite left half a second after it starts, keeping the 3x size. The sign of
    /// localScale.x is what each facing check in this class reads.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }

    
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3, 3, 1);
    }


    /// <summary>
    /// Pushes the state flags and the absolute horizontal speed into Animator parameters each
    /// frame. "stone" is set separately, by the trigger and stun code.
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
        int p = Random.Range(1, 150);

        if (hurt == false)
        {
            if (p >= 1 && p <= 10)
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
            
            if( p >  10 && p < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (p == 80)
            {
                Jumpp();
            }

            // Skill rolls also need the cooldown. Skills 1 and 3 zero horizontal speed before
            // calling the Skill method, even when that method then refuses to start.
            if (p == 20 && t1>= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (p == 30 && t2 >= max2)
            {
                Skill2();

            }


            if (p == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }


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

    /// <summary>
    /// Pushes forward at a quarter of speed, for example 2 for speed 8, on each frame the sight
    /// line hits. It runs after Movve, so it overwrites any walk speed Movve set this frame.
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
    /// Starts skill 1 only when grounded, unstunned and with no other skill active. A refusal
    /// leaves t1 unchanged, so a later roll of 20 can try again.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
           
            sk1 = true;
        }
    }

    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }

    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);

        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
            // When this character faces left, the clone's x scale is negated, for example 2
            // becomes -2, and its z scale is set to 1.
            if (transform.localScale.x < 0)
            {
                float z = BanClone.transform.localScale.x;
                z = -z;

                BanClone.transform.localScale = new Vector3(z, BanClone.transform.localScale.y, 1);
            }
        }
        
    }

    public void Skill3()
    {
        if(ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0;
            
            sk3 = true;
        }
    }


    /// <summary>
    /// Reacts once when an overlap begins, based on the other collider's tag. The tags are distinct
    /// strings, so at most one tag block runs per contact.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;

            int d = Random.Range(1, 9);
            if (d == 1)
            {
                die = true;
                // Knockback always points away from the collider: being to its right gives a
                // positive x speed.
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
                // A normal hit pushes away at half speed and zeroes vertical speed, for example 4
                // for speed 8.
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

        // Heavy stun with the same 1-in-8 knockdown roll, but no hit sound.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;

            int d = Random.Range(1, 9);
            if (d == 1)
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




        // Heavy stun with a certain knockdown and no change in velocity.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;

            die = true;

        }


        // Certain knockdown with a light stun and a fixed horizontal speed of 10 that does not use
        // speed.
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



        // Same launch as "bay1", but with the heavy stun.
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

        // Colliders without a SpriteRenderer are skipped here. This runs after the tag effects.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }


    /// <summary>
    /// Called on every physics step the overlap lasts, so these flags are set again each step, and
    /// a stun that Update ends is renewed while contact continues.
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

        // Holds an upward speed of 3 on every step of contact.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            mybody.velocity = new Vector2(0, 3);
        }

        // Re-rolled on each physics step of contact, so a knockdown becomes more likely the longer
        // the touch lasts.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;

            int d = Random.Range(1, 9);
            if (d == 1)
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
