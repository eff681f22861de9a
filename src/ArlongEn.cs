/*
 * Runs a computer-controlled fighter on a Rigidbody2D. Each frame Update advances its timers,
 * sends its state flags to the Animator, probes the ground and a sight line, and, once the fighter
 * is free, lets Movve roll a random walk, stop, jump or skill. Attacks, skills and hurt windows
 * are boolean flags that block one another and are cleared by their own timers later in Update.
 * Trigger callbacks open the hurt windows according to the tag of what touched the fighter, and
 * those windows drain Mau and call HealthEne until they close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArlongEn : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Object tagged "pla", found once in Start. Update reads its x position every frame to choose
    /// facing, so it must exist by then.
    /// </summary>
    public GameObject plaa;

    public float speed;
    public float jumpHigh;

    bool R;
    bool L;

    /// <summary>
    /// Set each frame by the ground probe. Skills need it, and while it is true doubleJump is
    /// cleared.
    /// </summary>
    public bool ground;
    public bool doubleJump;

    /// <summary>
    /// Ground probe point. Its GameObject also holds the AudioSource that the three skills play.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Skill flags. Each Skill method starts its own skill only while the other two are false.
    /// Update clears them after 1, 2 and 4 seconds, counted in demSkil1, demSkil2 and demSkil3.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Cooldown clocks. They grow every frame and drop to zero when their skill starts, and Movve
    /// offers a skill only once its clock reaches max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks Movve, attacks and skills. hurt1 and hurt2 are the light and heavy windows,
    /// lasting hu1 and hu2 seconds as counted in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die shows the knockdown pose and blocks Movve until a hurt window closes. chet is set once
    /// HealthEne.Mau reaches zero, and nothing here clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// Start-up delay: it counts only while below 3, and Movve waits until it is above 3.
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
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (demm< 3)
        {
            demm += Time.deltaTime;
        }
   
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Runs first, so the Animator gets the flags as the previous frame and this frame's
        // triggers left them.
        Aniim();

        if (HealthEne.Mau<=0)
        {
            chet = true;
        }

        if (hurt == false && demm > 3 && chet == false && die== false)
        {
            Movve();
        }
        // Tests a 0.1-unit circle at ce against mask las. It runs after Movve, so Movve works from
        // last frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A delayed flip starts every frame, so many run at once, and each frame the one begun 0.5
        // s earlier lands. Facing therefore follows where the target was half a second ago.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else 
        {
            StartCoroutine(XOOay2());
        }


        if (ground == true)
        {
            doubleJump = false;
        }

        // The sight line is only refreshed while idle. During a hit or a skill, sightAtt keeps its
        // last value, but Attackk waits until the fighter is free again (not hurt, chet or in a
        // skill).
        if (hurt == false && sk1 == false && sk2==false && sk3==false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // While the sight line hits and nothing blocks, Attackk runs every frame. Otherwise att
        // falls to false.
        if (sightAtt == true && hurt == false && chet == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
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

        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4)
            {
                // Sets walking speed back to a fixed 10 after SKK3 raised it to 20.
                speed = 10;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // Light window: Mau drops 1 per second and HealthEne.TruMau is called every frame. A new
        // hit does not reset ht1, so the window still closes hu1 seconds after it opened.
        if (hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();

            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // With a heavy window also open, only hurt1 ends here. hurt, die and the stone
                // pose wait for hurt2.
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

        // Heavy window: Mau drops 2 per second and HealthEne.TruNhiuMau is called each frame.
        // Closing it frees the fighter even while hurt1 is still open, and hurt1 then keeps
        // draining until its own timer ends.
        if (hurt2 == true)
        {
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
    /// Rolls 1 to 149 each frame, since the int Random.Range excludes its upper bound. 1-10 walks
    /// forward, 11-14 stops if grounded, 80 jumps, and 20, 30 and 40 try skills 1-3 once their
    /// cooldowns are up. So walking has a 10 in 149 chance per frame, and the jump and each skill 1
    /// in 149.
    /// </summary>
    void Movve()
    {
        int lua = Random.Range(1, 150);
        if (hurt == false)
        {
            if (lua >= 1 && lua <= 10)
            {
                if (transform.localScale.x > 0)
                {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
                else {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
        }

            if (lua > 10 && lua < 15)
            {
                if (ground == true)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }

            if (lua == 80)
            {
                Jumpp();
            }

        if (lua == 20)
        {
            if (t1 >= max1)
            {
                // Stops before asking, so the fighter halts even if Skill1 then refuses.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
        }
        
        if (lua == 30)
        {
            if (t2 >= max2)
            {
                Skill2();
            }
        }
        
        if (lua == 40)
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
    /// When grounded, or when the extra jump is unspent, upward speed becomes jumpHigh. A grounded
    /// call spends doubleJump too, but Update clears it again while ground stays true.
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


    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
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
        if (ground == true && hurt == false && sk3==false && sk2==false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {

        if (ground == true && hurt == false && sk3==false && sk1==false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }


    /// <summary>
    /// After a 0.3 s wind-up, leaps forward at three times speed and upward at jumpHigh, in the
    /// direction the scale shows at that moment.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, jumpHigh);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, jumpHigh);
        }
    }

    public void Skill3()
    {
        if (ground == true && hurt == false && sk1==false && sk2==false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }

    /// <summary>
    /// After 0.3 s, dashes forward at three times speed with no vertical speed, then raises speed
    /// to 20 until sk3 ends. With speed 10 this gives a 30 dash, after which Movve walks at 20.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.3f);
        

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, 0);
            
        }
        speed = 20;
    }


    /// <summary>
    /// On "danh" or "cau", a 1 in 8 roll (Random.Range(1, 9) gives 1 to 8) knocks the fighter down
    /// and launches it away from the hitter at speed and jumpHigh. Otherwise it slides away at half
    /// speed with vertical speed zeroed. "box", "bay" and "kik" always knock the fighter down.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;

            int lua = Random.Range(1, 9);
            if (lua == 1)
            {
                die = true;
                // Away means positive x when this fighter is to the right of the collider.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity  = new Vector2(-speed, jumpHigh);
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

            int lua = Random.Range(1, 9);
            if (lua == 1)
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


        // Triggers without a SpriteRenderer are skipped here. The stone pose stays until a hurt
        // window ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
            {
                myanim.SetBool("stone", true);
            }
            



    }

    /// <summary>
    /// Called on every physics step of an overlap, so these flags are set again each step, and a
    /// window that closes reopens while the contact lasts.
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

        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }

        // The 1 in 8 roll repeats on each step, so a longer overlap makes a knockdown more likely.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            int lua = Random.Range(1, 9);
            if (lua == 1)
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
