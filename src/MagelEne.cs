/*
 * Runs a computer-controlled fighter that faces the object tagged pla, rolls random moves and
 * skills, and reacts to tagged trigger hits. Update works in a fixed order: timers advance, Aniim
 * pushes last frame's state, Movve rolls, then ground, facing, sight and attack refresh before the
 * skill and stun timers run. Skills zero jumpHigh until their timers clear them, and sk1 or sk2
 * also block Movve. Trigger callbacks set hurt, hurt1, hurt2 and die, which the stun timers clear;
 * death is read from HealthEne.Mau, not the local Mau.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagelEne : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public GameObject skil1;
    public GameObject Giap;


    public Transform ban;
    /// <summary>
    /// Besides walking and knockback, sk3 rewrites this: 4 while it runs and 10 when it ends,
    /// replacing any Inspector value.
    /// </summary>
    public float speed;
    /// <summary>
    /// Lift for jumps and knockdowns; every skill holds it at 0, and each skill's end sets it to
    /// 12.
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

    /// <summary>
    /// Seconds since each skill last started; Movve only tries skill n once tn reaches maxn.
    /// </summary>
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
        plaa = GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;

        t1 = 0;t2 = 0;t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(demm < 3)
        {
            demm+= Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        if(HealthEne.Mau <=0)
        {
            chet = true;
        }
        // sk3 is not in this gate, so Movve still rolls during it; the sk3 block then overrides
        // horizontal velocity on most frames.
        if(!hurt && demm > 3 && !chet && !die && !sk1 && !sk2)
        {
        Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // A new coroutine starts every frame, so each flip lands 0.5 s later; equal x takes the
        // positive-scale branch.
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
            doubleJump= false;
        }
        // Skipped while hurt or in a skill, so sightAtt keeps its last value, and during an unhurt
        // skill that stale value still decides Attackk.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position,attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position, mas);
        }
        
        if(sightAtt && !hurt && !die && !chet)
        {
            Attackk();
            
        } else
        {
            att = false;
        }
        
        // sk1 holds jumpHigh at 0 until demSkil1 passes 1 second, then restores 12 and clears
        // itself; sk2 below does the same over 2 seconds.
        if(sk1)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;

            if(demSkil1 > 1)
            {
                jumpHigh = 12;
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
            jumpHigh = 0;
             demSkil2 += Time.deltaTime;

            if(demSkil2 > 2)
            {
                jumpHigh = 12;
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
           
            // Random.Range(1,10) gives 1 to 9, so on about 1 frame in 9 Giap may play attack and
            // velocity is left alone; otherwise the body is pushed forward.
            int a = Random.Range(1,10);
            if(a == 3)
            {
                if(Giap.activeSelf)
                {
                Giap.GetComponent<Animator>().Play("attack");
                }
            } else if(transform.localScale.x >0)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
             // Set after the push, so the first sk3 frame moves at the old speed and later ones at
             // 4; past 11 seconds it sets 10 and jumpHigh 12.
             speed = 4;
             jumpHigh = 0;
             demSkil3 += Time.deltaTime;
            if(demSkil3 > 11)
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
        // Drains 1 Mau per second and calls HealthEne.TruMau every frame until ht1 passes hu1;
        // e.g. hu1 = 0.5 costs about 0.5 Mau.
        if(hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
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

        // A heavy hit drains twice as fast. Its end clears hurt, die and stone for both, while the
        // light timer's end leaves them to a heavy stun that is still running.
        if(hurt2)
        {
            Mau -= 2*Time.deltaTime;
            HealthEne.TruNhiuMau();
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
     /// Waits 0.5 s, then sets x scale to -3.2, so forward moves in Movve, Attackk and sk3 go
     /// toward -x; XOOay2 is the +x mirror.
     /// </summary>
     IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
    }

    /// <summary>
    /// Runs at the start of Update, so parameters show the previous frame's state; Giap must carry
    /// an Animator because it is fetched every call.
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

        Giap.GetComponent<Animator>().SetFloat("speed", Mathf.Abs(mybody.velocity.x));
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
        // ground holds; in the air one lift remains, and none while a skill zeroes jumpHigh.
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
        // att stays true every frame sight holds, with a forward drift at a quarter of speed, e.g.
        // 10 gives 2.5.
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
        // Starts only when grounded, unhurt and no other skill runs; SKK1 spawns skil1 0.2 s later
        // unless hurt, die or chet is set by then.
        if(ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(.2f);
        if(!hurt && !die && !chet)
        {
        Instantiate(skil1, new Vector3(ban.transform.position.x,ban.transform.position.y,skil1.transform.position.z),Quaternion.identity);
        }
    }
    
    public void Skill2()
    {
        if(ground && !hurt &&  !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
        }
    }
    public void Skill3()
    {
        if(ground && !hurt && !sk1 && !sk2)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Random.Range(1, 9) gives 1 to 8, so 1 hit in 8 knocks down and launches away from the
        // collider at (speed, jumpHigh); the rest push away at speed/2. During a skill jumpHigh is
        // 0, so the launch is flat.
        if(col.tag == "danh")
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

        // Same rolls and pushes as danh, but starts the heavy stun and plays no sound.
        if(col.tag == "cau")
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
        if(col.tag == "box")
        {
          
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay here and kik below knock down and launch at a fixed 10 sideways, independent of
        // speed, with light and heavy stun respectively.
        if(col.tag == "bay")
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
            hurt = true;
            hurt1 = true;
            die = true;
           
            mybody.velocity = new Vector2(0, 3);
        }
        if(col.tag == "cau")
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
