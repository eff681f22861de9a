/*
 * Runs the other computer-controlled fighter, which turns toward the object tagged "ene" and
 * reacts to the "1"-suffixed hit tags, with the same frame loop as its counterpart. Update
 * advances cooldowns, refreshes the Animator, moves only when free to act, then updates ground,
 * facing, attack, skill and damage state. The trigger callbacks set the hurt, hurt1, hurt2 and die
 * flags and push the body, and Update's damage timers later clear them. Health comes from
 * HealthPla.Mau; once it is at or below zero, chet stops movement and attacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BugyPla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;

    public float speed, jumpHigh;
    private bool R, L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground probe center; Skill2 plays the AudioSource on this object's GameObject.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    /// <summary>
    /// Shown by Skill3 and hidden by Update on every frame sk3 is off; while sk3 runs its Animator
    /// gets "attack" on about one frame in nine.
    /// </summary>
    public GameObject Giap;
    
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Time spent in the current skill; each counter stays at zero while its skill is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown clocks compared with max1 to max3 before Movve tries a skill; only a successful
    /// skill start resets its clock.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    /// <summary>
    /// hurt stops movement, attacks, new skills and the sight check until a drain timer clears it;
    /// hu1 and hu2 are drain lengths and ht1 and ht2 their elapsed time.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax;
    /// <summary>
    /// Start delay: no AI movement until it passes 3 seconds.
    /// </summary>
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
        // plaa is looked up every frame, so a replaced or newly spawned "ene" object is picked up;
        // while none exists plaa is null and facing is left unchanged.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Runs before this frame's state changes, so the Animator sees last frame's flags.
        Aniim();

        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }

        // ground is refreshed only after this, so Movve reads the previous frame's ground result.
        if(!hurt && demm > 3 && chet == false && die == false )
        {
            Movve();
        }

        
        //groundCheck
         ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Each frame starts a coroutine that sets the scale half a second later, so turning lags
        // the target by about 0.5 seconds. A negative scale, chosen when the target is to the
        // left, makes Movve and Attackk move toward -x.
        if(plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }

        if(ground)
        {
            doubleJump = false;
        }

        // While hurt or in a skill, sightAtt keeps its last value.
        if(hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Because Attackk runs after Movve, its creeping velocity wins over a Movve walk on the
        // same frame.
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
		
		// hurt1 drains 1 Mau per second for hu1 seconds, and hurt2 drains 2 per second for hu2
		// seconds. For example, hu1 = 2 costs about 2 Mau. The heavy timer's end clears hurt, die
		// and "stone"; the light timer's end clears them only if no heavy stun is still running.
		if(hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            
            // A second hurt1 hit during the drain does not reset ht1, so the drain still ends hu1
            // seconds after the first hit.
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
            HealthPla.TruNhiuMau();
            
            // While a "box1", "giu1" or "cau1" contact lasts, OnTriggerStay2D sets hurt2 again
            // right after this clears it.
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
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        // Absolute value, so walking left or right gives the same "speed".
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }
    //CONTROLLLLLL========
    void Movve()
    {
        // The roll runs from 1 to 149. 1 to 10 walk forward at speed, 11 to 14 halt on the ground,
        // 80 jumps, and 20, 30 and 40 try Skill1, Skill2 and Skill3 if their cooldowns allow. Any
        // other value leaves velocity alone, so a walk keeps going until a stop roll, a skill or
        // an attack changes it.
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

    /// <summary>
    /// Jumping from the ground runs both branches and spends doubleJump, which Update restores
    /// while grounded; in the air one more jump is possible if doubleJump is false.
    /// </summary>
    public void Jumpp()
    {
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
        // Forward creep at speed/4, for example 1.5 when speed is 6.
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
        // A skill starts only on the ground, when not hurt and when neither other skill is active;
        // otherwise nothing changes, including its cooldown clock.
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
        if(col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Ky ranges 1 to 8: a 1 (one hit in eight) sets die and throws the body up at jumpHigh
            // and away at speed, and any other value slides it away at speed/2 with vertical
            // velocity zeroed.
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
        if(col.tag == "cau1")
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
        if(col.tag == "box1")
        {
            // "box1" knocks down with no push and is repeated by OnTriggerStay2D while touching.
            hurt = true;
            hurt2 = true;
            die = true;
        }

        //sat thuong 4
        if(col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            // "bay1" and "kik1" push away at a fixed 10 sideways plus jumpHigh upward.
            if(transform.position.x > col.transform.position.x)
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

            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }

            else 
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }

        // Colliders that enter without a SpriteRenderer skip this check.
        SpriteRenderer colSprite = col.gameObject.GetComponent<SpriteRenderer>();
        if(colSprite != null && colSprite.sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }

    //STAY
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if(col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;
        }

        if(col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // Velocity is reset to 0 across and 3 upward on every physics step of "len1" contact.
            mybody.velocity = new Vector2(0, 3);
        }

        if(col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            // Rerolled every physics step of contact, so a knockdown becomes likely quickly, about
            // 66 percent within 8 steps, and the push is repeated each step.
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
