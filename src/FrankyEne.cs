/*
 * Drives a computer-controlled 2D fighter that walks, jumps, attacks and uses three timed skills
 * against the object tagged "pla", and reacts to hits from tagged trigger colliders. Update runs
 * the whole loop each frame. It advances the start delay and cooldown timers, pushes state to the
 * Animator, and picks a random action in Movve while no stun, knockdown or skill is active. It
 * then tests the ground and the attack line, and counts down skill and stun durations. The trigger
 * callbacks set the flags hurt, hurt1, hurt2 and die and a knockback velocity; Update reads those
 * flags to block actions and clears them when their timers run out. Facing is the sign of
 * localScale.x, which movement, attacks and projectiles all read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrankyEne : MonoBehaviour {

    private Rigidbody2D mybody;
    private Animator myanim;            // ani

    public GameObject plaa;

    public float speed;
    public float jumpHigh;

    private bool R;
    private bool L;
    /// <summary>
    /// Refreshed each Update from a 0.1-radius circle at ce against the las layers. All three
    /// skills need it true, Movve's stop roll acts only when it is true, and it clears doubleJump.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
  
    public Transform ban;
    public GameObject skil1;

    /// <summary>
    /// Each Skill method sets its flag only while the other two are false. While any of the three
    /// is set, Movve and the sight test are skipped.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill last started, reset by its Skill method. Movve allows the skill
    /// only once the timer reaches max1, max2 or max3, so max1 = 4 means skill 1 runs at most once
    /// every 4 s.
    /// </summary>
    public float t1;//thời gian
    public float t2;
    public float t3;

    public float max1;// thời gian tối đa
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement, attacks, new skills and the sight test. hurt1 lasts hu1 seconds and
    /// hurt2 lasts hu2 seconds, timed in ht1 and ht2, and every trigger reaction sets hurt together
    /// with one of them.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;

    private float ht1;
    private float ht2;

    /// <summary>
    /// die marks a knockdown from some hits and is cleared when a stun ends. chet becomes true once
    /// HealthEne.Mau is 0 or less, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;


    /// <summary>
    /// Seconds since Start, which stops counting once it reaches 3; Movve waits until it passes 3.
    /// </summary>
    public float demm;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

	void Start () {

        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");

        Mau = mauMax;

        t1 = 0;
        t2 = 0;
        t3 =  0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	

	void Update () {

        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Aniim runs before this frame's state changes, so the Animator sees the flags as they
        // stood at the end of the previous frame.
        Aniim();

        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // Movve reads ground before the OverlapCircle below refreshes it, so it acts on last
        // frame's ground result.
        if (hurt == false && demm>3 && chet == false &&  die == false && sk1 == false && sk2 == false && sk3 == false  )
            Movve();

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new delayed turn starts every frame, so facing follows the opponent's side with half a
        // second of lag. A coroutine started while this object is right of the opponent sets scale
        // x to -3 after 0.5 s.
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

        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // While hurt or in a skill the linecast is skipped and sightAtt keeps its last value,
            // so Attackk can keep running during a skill, but not while hurt or out of health
            // (chet).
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


        // Skill timers: at 60 fps demSkil1 first exceeds 1.5 on about the 91st frame, which ends
        // sk1. sk3 runs a little longer, to 1.7 s.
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


        // HealthEne.TruMau is called on every frame of the light stun, so the number of calls
        // depends on frame rate: about 31 calls for hu1 = 0.5 at 60 fps.
        if (hurt1)
        {
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Ending the light stun clears hurt, die and "stone" only if the heavy stun is not
                // still running; ending the heavy stun clears them even while the light one runs.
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

    /// <summary>
    /// One random roll per frame picks at most one action. p runs from 1 to 149, so out of 149
    /// values walking forward takes 10, stopping takes 4, and jumping and each skill take 1. Any
    /// other value leaves the velocity as it was.
    /// </summary>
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


    /// <summary>
    /// Both branches give the same upward speed. On the ground the second branch also runs when
    /// doubleJump is false, so a ground jump uses up the extra jump until Update sees ground again.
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

    /// <summary>
    /// Spawns the skil1 prefab at ban 0.4 s into skill 2, but only if no stun, knockdown or chet
    /// has started by then. A cancelled spawn is not retried.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);

        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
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


    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;

            // Integer Random.Range excludes its upper bound, so d runs from 1 to 8 and one hit in
            // eight is a knockdown.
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

        if (col.tag == "cau")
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




        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;

            die = true;

        }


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



        if (col.tag == "kik")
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

        // Colliders without a SpriteRenderer are skipped here. This runs after the tag checks, so
        // their effects are already applied.
        SpriteRenderer sr = col.gameObject.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }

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

        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            mybody.velocity = new Vector2(0, 3);
        }

        // OnTriggerStay2D runs on every physics step of contact, so this roll repeats. Over n
        // steps the chance of at least one knockdown is 1 - (7/8)^n, about 41% after 4 steps.
        if (col.tag == "cau")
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
