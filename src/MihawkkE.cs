/*
 * Runs a computer-controlled copy of the same fighter, with the same skills, timers and hit
 * handling but with movement chosen at random. After a start delay of about 3 s, Update calls
 * Movve on each allowed frame, which rolls a number to walk, stop, jump or try a skill whose
 * cooldown has passed. Facing follows the object found by tag "pla" through delayed coroutines. A
 * line cast from stat to attt decides whether to attack. Trigger hits set hurt flags and knockback
 * by tag, and Update drains both the local Mau and HealthEne while the hurt timers run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class MihawkkE : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Found by tag "pla" once in Start. Update reads its x position every frame to choose a
    /// facing.
    /// </summary>
    public GameObject plaa;


    public float speed;
    public float jumpHigh;
    bool R = false;
    bool L = false;

    public bool ground;

    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// Driven by sightAtt: Attackk sets it on each frame the target is in sight, it is cleared
    /// otherwise, and sk3 forces it on.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;

    /// <summary>
    /// Skill-active flags, ended by Update after 1.5 s, or 1.7 s for sk3. sk1 and sk2 also pause
    /// Movve and the sight refresh.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown counters. Movve tries skill n only once tn has reached maxn; for example, with max1
    /// 4, Skill1 can come up again 4 s after its last start.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt gates Movve, attacks and skill starts. hurt1 and hurt2 run for hu1 and hu2 seconds,
    /// counted in ht1 and ht2, and they can overlap. die is the knockdown pose. chet comes from
    /// HealthEne.Mau.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;

    /// <summary>
    /// Starts at mauMax and falls while the hurt timers run. The chet check reads HealthEne.Mau,
    /// not this field.
    /// </summary>
    public float Mau;
    public float mauMax;

    /// <summary>
    /// Counts up from 0 and stops growing once it reaches 3. Movve needs it above 3, which gives an
    /// idle start of about 3 s.
    /// </summary>
    public float demm;


    /// <summary>
    /// Ends of the sight line. sightAtt is true when the segment between them hits anything on mas.
    /// </summary>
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
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Aniim();
        // Uses <=, so chet is set as soon as HealthEne.Mau reaches 0.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Random movement waits for the start delay and pauses during hurt, chet, die, sk1 and
        // sk2. sk3 does not pause it, but each skill's own gate still refuses while another skill
        // runs.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && sk1 == false)
        {
            Movve();
        }
        
           
           
        
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        
       
                // One coroutine starts every frame, so at 60 fps about 30 are pending at once.
                // Each applies the facing for where the target was half a second earlier.
                if (transform.position.x > plaa.transform.position.x) StartCoroutine(XOOay1());
                else StartCoroutine(XOOay2());
           
        



        if (ground == true)
        {
            doubleJump = false;
        }

        //raycastpla
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            // The line shows in the Scene view only. sightAtt is refreshed only while unhurt and
            // with no skill active; otherwise it keeps its last value.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

        }
        // While the player is in sight and the fighter is neither hurt nor out of health (chet),
        // Attackk runs every frame, so att stays on and the forward lunge is reapplied
        // continuously.
        if (sightAtt == true && hurt == false && chet == false)
        {

            Attackk();
        }
        else
        {
            // att ends on the first frame sight is lost, unless the sk3 block below turns it back
            // on in the same frame.
            att = false;
        }


        // Each counter is held at 0 outside its skill, so every use gets its full window. SKK2's
        // shots at 0.4 s and 0.6 s fall inside 1.5 s.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0; sk1 = false;
            }
        }
        else demSkil1 = 0;
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0; sk2 = false;
            }
        }
        else demSkil2 = 0;
        if (sk3 == true)
        {
            att = true;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.7f)
            {

                demSkil3 = 0; sk3 = false;
            }
        }
        else demSkil3 = 0;




        if (hurt1 == true)
        {
            // The local Mau loses one unit per second of hurt1, so hu1 = 1 costs about 1, on top
            // of the per-frame HealthEne.TruMau call.
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // hurt is cleared here only when hurt2 is idle, because the end of hurt2 clears it
                // itself.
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
            // hurt2 drains twice as fast. With both timers active, Mau falls by 3 per second.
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
    /// Faces left 0.5 s after it starts. XOOay2 faces right after the same delay.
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
    /// Called before ground is refreshed, so the ground parameter lags a frame. speed is
    /// |velocity.x|, whichever way the fighter moves.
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
        // Integer Random.Range excludes the max, so a is 1 to 149, rolled once per allowed frame.
        int a = Random.Range(1, 150);
        if (hurt == false)
        {

            // A walk push in the facing direction on 10 rolls in 149, about 4 times a second at 60
            // fps. The velocity persists between pushes.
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

            // Rolls 11 to 14 stop horizontal motion, but only while grounded.
            if (a > 10 && a < 15)
            {
                if (ground == true)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }

            // One roll in 149 tries a jump, so at 60 fps that is about once every 2.5 s.
            if (a == 80)
            {
                Jumpp();
            }

            // Skill1 and Skill3 zero horizontal velocity before starting, while Skill2 keeps it.
            // Each skill gets 1 roll in 149, which at 60 fps averages about 2.5 s once its
            // cooldown has passed. The Skill method can still refuse if the fighter is airborne or
            // another skill is running.
            if (a == 20)
            {
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if (a == 30 && t2 >= max2)
            {
                Skill2();
            }

            if (a == 40)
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
    /// Unlike the player's jump, the second check is not limited to the air. A grounded call
    /// therefore sets jump velocity twice and marks doubleJump, which Update resets while ground
    /// stays true.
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
    /// Runs after Movve in Update, so this quarter-speed lunge overrides that frame's walk
    /// velocity; for example, speed 8 gives 2 units/s.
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
    /// Requires ground, no hurt, and neither sk2 nor sk3. It resets the cooldown t1 and plays the
    /// AudioSource on ce's object.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.4 s, spawns one skil1 at ban if not hurt, die or chet, and mirrors the clone's x
    /// scale when facing left.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
    }

    /// <summary>
    /// Same gate as Skill1 with sk1 and sk3 excluded. It resets t2.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Fires two skil2 shots, 0.2 s apart, each rechecked and mirrored on its own.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
    }


    /// <summary>
    /// Excludes sk1 and sk2 and plays no sound. sk3 keeps att on for its 1.7 s.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Fires four skil3 shots at 0.4 s intervals, the last at 1.6 s, just inside sk3's window.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
    }

    //                     HEALTH    -------       HAAA           -----------     QUAN TRỌNG


    //---------------------trigger-1-lan-------------------
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Uses the same tags as the player's handler, without the 1 suffix. Only danh plays this
        // object's own AudioSource.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;

            // a runs from 1 to 8, so the launch with die happens 1 time in 8. Otherwise the push
            // is speed/2 away from the hitter, with vertical velocity zeroed.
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


        // box knocks down without touching velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;

            die = true;

        }

        // bay and kik always knock down, with a fixed launch of 10 away from the collider.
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


        // Any collider on the "stone" sorting layer sets the stone animator flag. It is cleared
        // only when a hurt timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {

            myanim.SetBool("stone", true);
        }

    }


    //---------------trigger-stay------------------
    private void OnTriggerStay2D(Collider2D col)
    {

        // Called on every physics step of overlap, so these tags keep the hurt flags re-set for as
        // long as contact lasts.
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
        // len keeps die set and forces an upward velocity of 3 on each step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;

            die = true;
            mybody.velocity = new Vector2(0, 3);
        }

        // cau re-rolls the 1-in-8 knockdown on every step. Over 10 steps the chance of at least
        // one is about 74%.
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
