/*
 * Drives a computer-controlled 2D fighter. Each frame Update advances timers, mirrors its flags
 * into the Animator and turns toward the object tagged "pla" half a second late. Once 3 seconds
 * have passed and hurt, die, chet and every skill flag are clear, it lets Movve roll a random
 * action. A linecast from stat to attt against mas decides whether it advances in an attack.
 * Skills hold speed at zero until Update times them out, while coroutines spawn their objects
 * after a delay. Trigger callbacks set hurt flags by tag and apply knockback, and Update drains
 * Mau until hu1 or hu2 seconds pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class KuzE : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public float speed;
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

    /// <summary>
    /// Spawn point for skil2 and holder of the AudioSource Skill3 plays.
    /// </summary>
    public Transform ban;
    /// <summary>
    /// Must hold at least four points, since SKK1 spawns one skil1 copy at each of pp[0] to pp[3].
    /// </summary>
    public Transform[] pp;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill last started; Movve offers a skill only once its timer reaches
    /// max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement, attacks and new skills; hurt1 and hurt2 are damage phases lasting hu1
    /// and hu2 seconds, timed by ht1 and ht2, and both can run at once.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;


    /// <summary>
    /// chet is set once HealthEne.Mau is at or below zero, and nothing here clears it.
    /// </summary>
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;

    /// <summary>
    /// Stops growing once it reaches 3, and Movve waits for it to pass 3.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    // Start is called before the first frame update
    void Start()
    {
        demm=0;
        plaa=GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
       
        if(demm<3)
            demm+=Time.deltaTime;
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve sees ground from the previous frame, because ground is refreshed just below.
        if (hurt == false && demm>3 && chet == false && die == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame, so each facing change lands 0.5 seconds later and
        // turning lags the player's crossing by that much.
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
      
        // While hurt or using a skill, sightAtt keeps its last value, but Attackk waits until
        // hurt, chet and the skill flags are all clear.
        if (hurt == false && sk1==false && sk2==false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // att is cleared the same frame the condition fails, so the Animator's att flag drops at
        // once.
        if (sightAtt == true && chet == false && hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
     
        // While a skill flag is set, speed is held at zero, and for skills 2 and 3 jumpHigh as
        // well. Skill 1 lasts just over 1 second and skills 2 and 3 just over 1.5. On timeout the
        // values are set to a fixed 10 and 12, not to the inspector values.
        if(sk1 == true)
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
        if (sk2 == true)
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
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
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

        // Mau falls by 1 per second, e.g. about 0.5 over a hu1 of 0.5. A repeat hit does not reset
        // ht1, so it does not extend the phase.
        if (hurt1 == true)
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
        // Drains 2 per second; with both hurt flags set, hurt2's end clears hurt and die for both,
        // while hurt1's end leaves them set until hurt2 ends.
        if (hurt2 == true)
        {
            Mau -= 2 * Time.deltaTime;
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
    /// Negative x scale makes Movve and Attackk drive velocity toward -x.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
    }
    /// <summary>
    /// Runs before this frame's flag changes, so the Animator gets values as they stood when Update
    /// began.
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
    /// The integer Random.Range returns 1 to 119. A roll of 1 to 10 walks in the facing direction,
    /// and 11 to 14 stops when grounded. 80 jumps, and 20, 30 and 40 try skills 1, 2 and 3 if off
    /// cooldown. Any other value leaves velocity unchanged. At 60 frames per second a single value
    /// such as 80 comes up about every 2 seconds.
    /// </summary>
    void Movve()
    {
      int a=  Random.Range(1, 120);
        if (hurt == false)
        {
            if (a >= 1 && a <= 10)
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
            if(a > 10 && a < 15 && ground == true)    
            {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
             }
            if (a == 80)
            {
                  Jumpp();
             }
            // Horizontal velocity is zeroed even when Skill1 then refuses to start.
            if (a == 20 && t1>=max1)
            {
               
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    
                    Skill1();
                
            }
            if (a == 30 && t2>=max2)
            {
               
                   Skill2();
            }
            if (a == 40 && t3>=max3)
            {
               
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                 
                     Skill3();
                
            }
        }
    }
    /// <summary>
    /// On the ground both branches run, marking the first jump as used. Once airborne, a call with
    /// doubleJump still false gives one more jump. Update clears doubleJump only on landing.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true)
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
    /// Advances at a quarter of speed in the facing direction, e.g. 2.5 when speed is 10, on every
    /// frame the linecast hits.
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
    /// Needs ground and no hurt or other skill. It restarts the cooldown and launches straight up
    /// at jumpHigh, and SKK1 fires 0.5 seconds later.
    /// </summary>
    public void Skill1() 
    {
        if (ground == true&&hurt==false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            mybody.velocity = new Vector2(0, jumpHigh);
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns nothing if hurt, die or chet became set during the wait. Each copy's x scale is
    /// negated when the fighter faces -x, so the shots mirror its facing.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.5f);
        if (hurt == false && die == false && chet == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();

            GameObject BanClone = Instantiate(skil1, pp[0].transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;

                t = -t;

                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
            GameObject BanClone1 = Instantiate(skil1, pp[1].transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float t = BanClone1.transform.localScale.x;

                t = -t;

                BanClone1.transform.localScale = new Vector3(t, BanClone1.transform.localScale.y, 1);
            }
            GameObject BanClone2 = Instantiate(skil1, pp[2].transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float t = BanClone2.transform.localScale.x;

                t = -t;

                BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
            }
            GameObject BanClone3 = Instantiate(skil1, pp[3].transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float t = BanClone3.transform.localScale.x;

                t = -t;

                BanClone3.transform.localScale = new Vector3(t, BanClone3.transform.localScale.y, 1);
            }
        }
    }

    /// <summary>
    /// Unlike Skill1 and Skill3, nothing here or in Movve zeroes horizontal velocity, so the
    /// fighter keeps drifting while speed is held at zero.
    /// </summary>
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
        if (hurt == false&&die == false&&chet==false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();

            GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;

                t = -t;

                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
    }
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            ban.gameObject.GetComponent<AudioSource>().Play();

            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Has no hurt check, so the skil3 copy appears 0.2 seconds later even if the fighter is hit
    /// meanwhile.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);

        Instantiate(skil3, new Vector3(transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
    }

    /// <summary>
    /// Random.Range(1, 9) yields 1 to 8, so one "danh" or "cau" hit in eight also sets die and
    /// throws the fighter up at jumpHigh and away at full speed. The rest push it away at half
    /// speed with no vertical velocity. Knockback uses the current speed, which is 0 during a
    /// skill, so a hit then gives no horizontal push.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();

           
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2 , 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2 , 0);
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
                    mybody.velocity = new Vector2(speed , jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2 , 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2 , 0);
                }
            }
        }
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" push with a fixed 10 rather than speed, so they still knock the fighter
        // back during a skill.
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
        // Any collider on the "stone" sorting layer turns the Animator's stone flag on, and only
        // the end of a hurt phase in Update turns it off.
        SpriteRenderer colRenderer = col.gameObject.GetComponent<SpriteRenderer>();
        if(colRenderer != null && colRenderer.sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs every physics step of overlap, so the flags are reasserted and hurt never clears while
    /// contact lasts. The "cau" one-in-eight roll repeats each step, so at Unity's default 50 steps
    /// per second die is almost certain within a second.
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
        // Holds the fighter with a steady upward velocity of 3 and no horizontal motion.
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
