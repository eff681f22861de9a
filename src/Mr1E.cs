/*
 * Drives a computer-controlled 2D fighter from Update. Each frame it advances its clocks, pushes
 * its flags to the Animator, rolls a random action in Movve, turns toward the object tagged "pla"
 * through half-second coroutines, and attacks while a linecast from stat to attt hits the mas
 * layers. Skill methods raise sk1 to sk3, and trigger callbacks raise hurt, hurt1, hurt2 and die;
 * Update clears each flag when its own timer runs out. While a hurt timer runs, Mau drains and
 * HealthEne is called every frame.
 */
using System.Collections;
using UnityEngine;

public class Mr1E : MonoBehaviour
{

    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;
     
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;

    /// <summary>
    /// Recomputed each frame from a 0.1-radius circle at ce against the las layers; Jumpp, the stop
    /// roll in Movve and all three skills require it.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Cleared on every grounded frame; Jumpp sets it, which allows one jump after leaving the
    /// ground.
    /// </summary>
    public  bool  doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;

    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject skil3;

    /// <summary>
    /// The Skill methods never raise one of these while another is set; Update clears them after
    /// 1.5, 3 and 1 seconds.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill last started; the matching Skill method resets it, and Movve only
    /// tries the skill once it reaches max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    public bool hurt;
    /// <summary>
    /// hurt1 drains Mau at 1 per second for hu1 seconds, and hurt2 at 2 per second for hu2 seconds;
    /// both can run together.
    /// </summary>
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;

    /// <summary>
    /// Start-delay clock: counts up from 0 and stops once it reaches 3, so movement begins about
    /// three seconds after Start.
    /// </summary>
    public float demm;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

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
    void Update()
    {
        // The last step overshoots, e.g. 2.99 + 0.02 = 3.01; Movve's gate needs demm > 3, so it
        // opens only through such an overshoot.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Runs before ground is recomputed and before the attack check, so the Animator receives
        // last frame's ground and att values.
        Aniim();

        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }
        
        // sk2 and sk3 do not block Movve, but the Skill methods it calls still refuse to overlap
        // skills.
        if(hurt == false && demm > 3 && chet == false && die == false && sk1 == false)
        {
            Movve();
        }

        ground = (Physics2D.OverlapCircle(ce.transform.position, 0.1f, las));

        
            // A new coroutine starts on every frame, and each applies its facing 0.5 s later, so
            // if the target crosses sides at time T the flip lands at T + 0.5 s. XOOay1 sets a
            // negative x scale when this object is right of plaa.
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

       
        
        // While hurt or during a skill the linecast is skipped and sightAtt keeps its last value,
        // but Attackk waits until the fighter is free again and chet is false.
        if(hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position,mas);
        }

        // Attackk runs on every frame the condition holds, so a quarter-speed forward creep
        // overrides any walk velocity Movve set earlier this frame.
        if (sightAtt && hurt == false && chet == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Attackk();
        }
        else 
        {  
            att = false; 
        }
             
       

        // Each skill counter grows only while its flag is set and is zeroed otherwise, so every
        // activation lasts its full window; e.g. sk1 ends on the first frame its counter passes
        // 1.5 s.
        if (sk1 == true)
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



        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 3)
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
            if (demSkil3 > 1f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }


        // When hurt2 is also active, expiry of hurt1 ends only hurt1; the hurt2 branch later
        // clears hurt, die and the stone animation.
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
        if (sk1 == false)
        {
            transform.localScale = new Vector3(-4f, 4.2f, 1);
        }
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk1 == false)
        {
            transform.localScale = new Vector3(4, 4.2f, 1f);
        }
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
    /// Random.Range(1, 150) on ints gives 1 to 149. Rolls 1–10 walk forward (10 in 149), 11–14 stop
    /// if grounded, 20, 30 and 40 try skills past their cooldown, and 80 jumps; every other roll
    /// leaves velocity as it was.
    /// </summary>
    void Movve()
    {
        int i = Random.Range(1, 150);

        if (hurt == false)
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
    /// On the ground with doubleJump clear, both branches set the same jump velocity; in the air
    /// only the doubleJump branch can fire, once until ground is seen again.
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
        if (ground && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// After 0.4 s, dashes at five times speed in the current facing and zeroes vertical velocity.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.4f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
       
   
    }


    /// <summary>
    /// Only raises the flag and restarts the cooldown; while set, sk2 blocks the linecast, the
    /// attack and the other skills until Update clears it after 3 s.
    /// </summary>
    public void Skill2()
    {
        if (ground && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {

        if (ground && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }

    /// <summary>
    /// After 0.8 s, spawns skil3 at ban; when this fighter's x scale is negative, the clone's x
    /// scale is negated so it mirrors that facing.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.8f);
        GameObject BanClone = (GameObject)Instantiate(skil3, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float xxx = BanClone.transform.localScale.x;
            xxx = -xxx;
            BanClone.transform.localScale = new Vector3(xxx, BanClone.transform.localScale.y, 1f);
        }
    }






 
    /// <summary>
    /// Tag checks are separate if-blocks; the stone check at the end applies to any collider whose
    /// SpriteRenderer is on that sorting layer, whatever its tag.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {  
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) gives 1 to 8, so one hit in eight knocks down and launches away
            // from the collider; the rest push away at half speed.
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
                    mybody.velocity = new Vector2(speed /2 , 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed /2, 0);
                }
             }     
        }

        if(col.tag == "cau")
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


        if(col.tag == "kik")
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

        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }


    }

    /// <summary>
    /// Runs on each physics step while overlapping, so these flags are raised again after a hurt
    /// timer clears them, and "cau" rerolls its one-in-eight knockdown on every step.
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
