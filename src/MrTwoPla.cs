/*
 * Runs a second computer-controlled fighter with the same move rolls, cooldowns, stun timers and
 * knockback as MagelEne, but it faces the object tagged ene, reads death from HealthPla.Mau and
 * answers only to tags ending in 1. Its skills just raise sk flags for about 2, 2 and 4 seconds:
 * they change neither speed nor jumpHigh, spawn nothing, play no sound and don't stop random
 * movement. Update runs timers, Aniim, Movve, ground, facing, sight and attack, then the skill and
 * stun timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MrTwoPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// May be null: Update then skips the facing step and the scale stays as it was.
    /// </summary>
    public GameObject plaa;
    public float speed;
    /// <summary>
    /// Nothing here changes it, so jumps and knockdown launches use the Inspector value even during
    /// a skill.
    /// </summary>
    public float jumpHigh;

    private bool R;
    private bool L;

    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool sk1,sk2,sk3;

    public float demSkil1,demSkil2,demSkil3;
    public float t1,t2,t3;
    public float max1,max2,max3;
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

    /// <summary>
    /// Startup delay: it stops growing once it reaches 3, and Movve waits until it is above 3.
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
        t1 = 0;t2 = 0;t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up again every frame; while none exists, the facing check below is skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if(demm < 3)
        {
            demm+= Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        if(HealthPla.Mau <=0)
        {
            chet = true;
        }
        // Skills are not in this gate, so random walking, stopping and jumping continue while one
        // runs.
        if(!hurt && demm > 3 && !chet && !die)
        {
        Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // Each frame starts a coroutine, so each flip lands 0.5 s later; equal x takes the
        // positive-scale branch.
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
            doubleJump= false;
        }
        // Skipped while hurt or in a skill, so sightAtt keeps its last value, and during an unhurt
        // skill that stale value still decides Attackk.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position,attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position, mas);
        }
        
        // die is not checked here; only hurt and chet stop the attack.
        if(sightAtt && !hurt && !chet)
        {
            Attackk();
            
        } else
        {
            att = false;
        }
        
        // The flags only feed the animator, the sight gate and the skill guards: sk1 and sk2 clear
        // once their counter passes 2 seconds, sk3 after 4.
        if(sk1)
        {
             demSkil1 += Time.deltaTime;

            if(demSkil1 > 2)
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

            if(demSkil2 > 2)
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
             demSkil3 += Time.deltaTime;
            if(demSkil3 > 4)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        if(hurt1)
        {
            // 1 Mau per second plus a HealthPla.TruMau call every frame until ht1 passes hu1; e.g.
            // hu1 = 0.5 costs about 0.5 Mau.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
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

        // A heavy hit drains twice as fast. Its timer ending clears hurt, die and stone even while
        // the light one runs; the light timer leaves them to a heavy stun that is still running.
        if(hurt2)
        {
            Mau -= 2*Time.deltaTime;
            HealthPla.TruNhiuMau();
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
     /// <summary>
     /// After 0.5 s sets x scale to -3.4, so forward moves go toward -x; XOOay2 mirrors it to +3.4.
     /// </summary>
     IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-3.4f, 3.4f, 1);
        
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(3.4f, 3.4f, 1);
        
    }

    /// <summary>
    /// Runs before the flags update in Update, so parameters show the previous frame's state.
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
        // Upper bound is exclusive, so rand is 1 to 149: 1-10 walk forward (about 7% of frames),
        // 11-14 stop if grounded, 80 jumps, and 20, 30 or 40 try a ready skill.
        int rand = Random.Range(1, 150);
        if(!hurt)
        {
        if(rand >= 1 && rand <= 10)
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
        if(rand > 10 && rand < 15 && ground)
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
        }
        if(rand == 80)
        {
            Jumpp();
        }
        if(rand == 20 && t1 >= max1)
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            Skill1();
        }
        if(rand == 30 && t2 >= max2)
        {
            Skill2();
        }
        if(rand == 40 && t3 >= max3)
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            Skill3();
        }
        }
    }

    public void Jumpp()
    {
        // From the ground both branches fire and set doubleJump, which Update clears again while
        // ground holds; in the air one more lift remains.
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

    public void Attackk()
    {
        // att stays true while sight holds, with a forward drift at a quarter of speed, e.g. 10
        // gives 2.5.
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
        // Grounded, unhurt and no other skill running; the cooldown restarts and sk1 is set, with
        // no sound or spawn. Skill2 and Skill3 follow the same pattern.
        if(ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    
    public void Skill2()
    {
        if(ground && !hurt &&  !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if(ground && !hurt && !sk1 && !sk2)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Random.Range(1, 9) gives 1 to 8, so 1 hit in 8 knocks down and launches away from the
        // collider at (speed, jumpHigh); the rest push away at speed/2 with vertical velocity
        // zeroed.
        if(col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ran  = Random.Range(1, 9);
            if(ran == 1)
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
            } else if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
        }

        // Same as danh1 but starts the heavy stun and plays no sound.
        if(col.tag == "cau1")
        {
            
            hurt = true;
            hurt2 = true;
             int ran  = Random.Range(1, 9);
            if(ran == 1)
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
            } else if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
        }
        if(col.tag == "box1")
        {
          
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay1 here and kik1 below knock down and launch at a fixed 10 sideways, independent of
        // speed, with light and heavy stun respectively.
        if(col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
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
        // Trigger colliders without a SpriteRenderer are skipped here.
        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone",true);
        }
    }
    /// <summary>
    /// Called for every physics step a collider stays inside, so these flags return right after a
    /// stun timer clears them and the stun lasts as long as the overlap.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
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
           
            mybody.velocity = new Vector2(0, 3);
        }
        if(col.tag == "cau1")
        {
           
            hurt = true;
            hurt2 = true;
             // A new roll each step: after 5 steps inside, the chance of at least one knockdown is
             // 1 - (7/8)^5, about 49%.
             int ran  = Random.Range(1, 9);
            if(ran == 1)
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
            } else if(transform.position.x > col.transform.position.x)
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
