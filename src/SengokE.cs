/*
 * Runs a computer-controlled fighter that turns toward the object tagged "pla", moves and jumps at
 * random, attacks while its sightline hits, fires three timed skills and reacts to tagged trigger
 * hits. Update drives it all in a fixed order: timers, Animator flags from the previous state,
 * Movve once demm passes 3, ground check, facing, attack, then the skill and hurt timers. The
 * trigger handlers only raise hurt, hurt1, hurt2 and die and set a knockback, and the Update
 * timers lower them again. chet comes from the shared HealthEne.Mau, not from the local Mau.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SengokE : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    /// <summary>
    /// Skill code overwrites both, dropping them while a skill runs and setting 10 and 12 when it
    /// ends, so Inspector values last only until the first skill finishes.
    /// </summary>
    public float speed, jumpHigh;
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// The t counters hold seconds since each skill last started; Movve only tries skill n once tn
    /// reaches maxn.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt stops Movve and the sightline probe; hurt1 and hurt2 each run a timer, ht1 up to hu1
    /// and ht2 up to hu2, whose end clears hurt.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax, demm;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;



    void Start()
    {
        
        demm = 0;
        // plaa is looked up once, and Update reads its position each frame without a null check,
        // so a "pla" object must exist at Start and stay.
        plaa = GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }


    void Update()
    {    if(demm<3)
        {
            demm= demm+Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // chet latches: nothing in this class clears it, and from then on it blocks Movve and the
        // sightline attack.
        if (HealthEne.Mau <= 0)
        {
            chet = true;

        }
        // Skill 3 is not in this gate, so Movve keeps rolling actions while it runs; Skill1 and
        // Skill2 refuse while sk3 is set.
        if (!hurt&&demm>3&&!chet&&!die&&!sk2&&!sk1)
        {
            Movve();
        }
       
        // ground is refreshed after Movve, so Movve and Jumpp act on last frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A coroutine starts every frame and each sets the scale 0.5 s later, so facing trails the
        // target by half a second: if the target passes to the left at time T, the x scale turns
        // negative at T + 0.5. Movve and Attackk read that sign as the forward direction.
        if (transform.position.x > plaa.transform.position.x)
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
        // While hurt or in skill 1 or 2, sightAtt is not probed again and keeps its last value, so
        // attacking carries on during skill 1 or 2, but not while hurt or out of health (chet).
        if (!hurt&&!sk1&&!sk2)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt && !hurt && !chet)
        {
            Attackk();

        }
        else
        {
            att = false;
        }
        // Skill 1 roots the fighter for 1.3 s, about 78 frames at 60 per second. With speed and
        // jumpHigh at 0, Attackk and hit knockbacks move nothing.
        if (sk1)
        {
            speed =0;
            jumpHigh =0;
            demSkil1 = demSkil1 + Time.deltaTime;
            if (demSkil1 > 1.3f)
            {
                speed = 10;
                jumpHigh =12;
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
            speed =0;
            jumpHigh =0;
            demSkil2 = demSkil2 + Time.deltaTime;
            if (demSkil2 > 1.3f)
            {
                speed = 10;
                jumpHigh =12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Skill 3 lasts 8.5 s at speed 7 with no jumping. Random.Range(1, 10) returns 1 to 9,
        // giving a 1 in 9 chance per frame of Attackk.
        if (sk3)
        {
            speed = 7;
            jumpHigh = 0;
         

            int aa = Random.Range(1, 10);
            if (aa == 3)
            {
                Attackk();

            }
            demSkil3 = demSkil3 + Time.deltaTime;
            if (demSkil3 > 8.5f)
            {
                demSkil3 = 0;
                speed = 10;
                jumpHigh =12;
         
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // Triggers never zero ht1, so a repeat hit mid-stun does not lengthen it. If hurt2 is
        // still on, hurt, die and stone are left for its end to clear. With hu1 = 0.5, the stun
        // ends on the first frame ht1 passes 0.5.
        if (hurt1)
        {
            Mau = Mau - Time.deltaTime;
            HealthEne.TruMau();
            ht1 = ht1 + Time.deltaTime;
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
        // Drains 2 Mau per second and, once ht2 passes hu2, clears hurt, die and stone even if
        // hurt1 is still counting.
        if (hurt2)
        {
            Mau = Mau - Time.deltaTime*2;
            HealthEne.TruNhiuMau();
            ht2 = ht2 + Time.deltaTime;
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
        transform.localScale = new Vector3(-3.3f, 3.3f, 1);

    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.3f, 3.3f, 1);
    }
    /// <summary>
    /// Runs before this frame's skill and hurt changes, so the Animator lags those flags by one
    /// frame.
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
private void Movve()
{
        // Random.Range(1, 100) returns 1 to 99. Rolls 1 to 10 drive forward at speed, 11 to 14
        // stop on the ground, 80 jumps, and 20, 30 and 40 try a skill whose cooldown is ready.
        // Other rolls keep the velocity, so about one frame in ten drives.
        int aa = Random.Range(1, 100);
        if (!hurt)
        {
            if (aa >= 1 && aa <= 10)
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
            if (aa > 10 && aa < 15)
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }
            if (aa == 80)
            {
                Jumpp();
            }
            if (aa == 20)
            {
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    
                    Skill1();
                }

            }
            if (aa == 30)
            {
                if (t2 >= max2)
                {
                 
                    Skill2();
                }
            }
            if (aa == 40)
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
    /// On the ground both blocks run and doubleJump turns true, but Update clears it while
    /// grounded; in the air one more jump is allowed until landing.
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
    /// The nudge is a quarter of speed in the facing direction: 2.5 at speed 10, 1.75 in skill 3,
    /// and 0 in skills 1 and 2.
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
    /// Needs ground, no hurt and no other skill. Only Movve checks t1 against max1, so direct
    /// callers skip the cooldown.
    /// </summary>
    public void Skill1()
    {
        if (ground)
        {
            if (!hurt)
            {
                if (!sk2&&!sk3)
                {
                    ce.GetComponent<AudioSource>().Play();
                    t1 = 0;
                    sk1 = true;
                }
                
            }
        }
    }
    public void Skill2()
    {
        if (ground)
        {
            if (!hurt)
            {
                if (!sk1&&!sk3)
                {
                    ce.GetComponent<AudioSource>().Play();
                    t2 = 0;
                    sk2 = true;
                }
                   
            }
        }
    }
    public void Skill3()
    {
        if (ground)
        {
            if (!hurt)
            {
                if (!sk1 && !sk2)
                {
                    ce.GetComponent<AudioSource>().Play();
                    t3 = 0;
                    sk3 = true;
                }

            }
        }
    }
    /// <summary>
    /// For "danh" and "cau", Random.Range(1, 9) returns 1 to 8, so 1 hit in 8 sets die and launches
    /// the fighter away from the collider at (speed, jumpHigh). The rest push it away at half speed
    /// with no lift. "box" sets flags with no knockback, and "bay" and "kik" always launch.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int aa = Random.Range(1, 9);
            if (aa == 1)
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
            int aa = Random.Range(1, 9);
            if (aa == 1)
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
                mybody.velocity = new Vector2(speed, jumpHigh);

            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);

            }
        }
        if (col.tag == "kik")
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
        // stone stays on in the Animator until a hurt timer in Update clears it.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
        

    }
    /// <summary>
    /// Runs again for as long as the overlap lasts. So "box" and "giu" renew hurt2 right after ht2
    /// passes hu2, "len" keeps lifting at a quarter of jumpHigh, and "cau" rolls its 1 in 8 chance
    /// on every call.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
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
            mybody.velocity = new Vector2(0, jumpHigh / 4);



        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int aa = Random.Range(1, 9);
            if (aa == 1)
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
