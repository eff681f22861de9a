/*
 * Runs a computer-controlled fighter on a Rigidbody2D. Each frame, Update advances the skill
 * cooldowns and rolls a random move through Movve once a three-second start delay has passed. It
 * also turns toward the object tagged "ene" and attacks while a linecast from stat to attt hits
 * layer mas. The Skill methods set sk1 to sk3, which Update clears after a fixed time, and the SKK
 * coroutines spawn skill prefabs at ban, mirrored to the facing. Trigger contacts set hurt flags
 * whose timers drain Mau and call HealthPla, and Aniim copies the flags to the Animator.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
public class MihawkkP : MonoBehaviour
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
    public Transform ban;
    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;
    /// <summary>
    /// Set by Skill1 to Skill3 and cleared by Update. While any of them is set the sight line is
    /// not recast, and sk1 or sk2 also stop Movve.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds each skill flag has been set. Update zeroes them whenever the flag is off, so each
    /// use times from zero.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill last started, compared with max1 to max3 in Movve. Start and the
    /// Skill methods zero them, and nothing caps them.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement, sight recasts, attacks and skill starts. hurt1 and hurt2 select the
    /// light and heavy drains, which run for hu1 and hu2 seconds as counted in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die marks a knockdown and, like chet, stops Movve and the delayed skill spawns. chet is set
    /// once HealthPla.Mau reaches zero, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// Start-delay clock: it counts to just past 3 s and then stops, and Movve runs only once it is
    /// above 3.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Update depends on the Rigidbody2D and Animator fetched here from this same object.
    /// </summary>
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
    void Update()
    {
        // Looked up again every frame. While no object is tagged "ene", the facing check below is
        // skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Aniim runs before this frame's checks, so the Animator gets the ground and flag values
        // left by the previous frame.
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // sk3 is not in this list, so random walks and jumps can still happen while skill 3 plays.
        if (hurt == false && demm > 3f && chet == false && die == false && sk2 == false && sk1 == false)
        {

            Movve();
        }

        // Grounded means a collider on layer las lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new delayed turn starts every frame, so the facing follows where the target stood
        // about 0.5 s earlier. The sign of localScale.x is the facing read by Movve, Attackk and
        // the spawns.
        if (plaa != null && this.transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }

        if (ground == true)
        {
            doubleJump = false;
        }

        // While hurt or in a skill, the sight line is not recast and sightAtt keeps its last
        // value, so an attack already under way carries on through a skill, but Attackk stops
        // while hurt or out of health (chet).
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);


        }
        if (sightAtt == true && hurt == false && chet == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Skills 1 and 2 end after 1.5 s. Skill 3 ends after 1.7 s, just after the last spawn of
        // SKK3.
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
        if (sk3 == true)
        {
            // This is set after the sight check above, so the attack animation shows for all of
            // skill 3 even with nothing in sight.
            att = true;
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
        // Light hurt drains Mau by 1 per second for hu1 seconds and calls HealthPla.TruMau every
        // frame. hurt1 and hurt2 can run together. Ending the light timer clears hurt, die and the
        // stone pose only if no heavy stun is still running; ending the heavy one clears them even
        // while the light timer runs.
        if (hurt1 == true)
        {
            // Example: with hu1 = 2 about 2 is taken from Mau, and a heavy stun with hu2 = 2 takes
            // about 4. A new hit does not reset ht1 or ht2, so it does not lengthen a stun already
            // running.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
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
        if (hurt2 == true)
        {
            Mau -= 2 * Time.deltaTime;
            HealthPla.TruNhiuMau();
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
    /// <summary>
    /// After 0.5 s, faces left by setting a negative x scale; any other scale is replaced with 3.2.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        this.transform.localScale = new Vector3(-3.2f, 3.2f, 1);
    }
    /// <summary>
    /// Right-facing twin of XOOay1.
    /// </summary>
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        this.transform.localScale = new Vector3(3.2f, 3.2f, 1);
    }
    /// <summary>
    /// The speed value is the absolute horizontal velocity, so walking either way gives the same
    /// number.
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
        // The int upper bound is excluded, so a is 1 to 149, and each value has a 1 in 149 chance
        // per frame. Values 1 to 10 walk in the facing direction, 11 to 14 stop when grounded, and
        // 80 jumps. Values 20, 30 and 40 try skills 1 to 3 once their cooldowns have run out. Any
        // other value leaves the velocity as it is.
        int a = UnityEngine.Random.Range(1, 150);
        if (hurt == false)
        {
            if (a >= 1 && a <= 10)
            {
                if (this.transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }

            }
            if (a > 10 && a < 15)
            {
                if (ground == true)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }
            if (a == 80)
            {
                Jumpp();
            }
            if (a == 20)
            {
                // The halt comes before Skill1 checks its own conditions, so it happens even when
                // the skill does not start. Skill 2 below keeps the current velocity.
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if (a == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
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
    /// When grounded with doubleJump false, both branches set the same upward velocity and mark the
    /// extra jump as used. In the air, a jump is given only while doubleJump is still false.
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
    /// Called every frame while sightAtt holds and the fighter is neither hurt nor out of health
    /// (chet). Creeps forward at a quarter of speed in the facing direction.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (this.transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }


    }

    /// <summary>
    /// Starts only when grounded, not hurt and no other skill is running. It zeroes the cooldown,
    /// plays the AudioSource on ce's object and starts the delayed spawn.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0f;
            sk1 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK1());

        }
    }
    /// <summary>
    /// Spawns one skil1 copy at ban after 0.4 s, unless the fighter has been hurt, knocked down or
    /// run out of health by then. When facing left, the copy's x scale is flipped and its z scale
    /// is set to 1.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone;
            BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }

        }

    }
    /// <summary>
    /// Same start rules as Skill1, using cooldown t2.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0f;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());

        }
    }
    /// <summary>
    /// Fires two skil2 copies, at 0.4 s and 0.6 s after the start. Each one checks hurt, die and
    /// chet on its own, so a hit between them cancels only the second.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone;
            BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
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
            GameObject BanClone;
            BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }

        }
    }

    /// <summary>
    /// Unlike Skill1 and Skill2, this plays no sound.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0f;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Four skil3 copies are spawned 0.4 s apart, at 0.4, 0.8, 1.2 and 1.6 s. Each is skipped if
    /// the fighter is hurt, down or out of health at that moment.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone;
            BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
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
            GameObject BanClone;
            BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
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
            GameObject BanClone;
            BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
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

            GameObject BanClone;
            BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }

        }

    }



    /// <summary>
    /// One collider carries one tag, so at most one tag branch runs per contact. Every branch sets
    /// hurt, which stops movement and skill starts until a hurt timer ends.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int die2;
            // Range(1, 9) gives 1 to 8, so one hit in eight is a knockdown: die is set and the
            // fighter is thrown away from the collider at speed and upward at jumpHigh. Otherwise
            // it slides away at half speed with vertical velocity zeroed.
            die2 = UnityEngine.Random.Range(1, 9);
            if (die2 == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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

                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

        }
        // Same rolls as "danh1", but with heavy hurt and no hit sound.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int die2;
            die2 = UnityEngine.Random.Range(1, 9);
            if (die2 == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

        }
        // Always a heavy-hurt knockdown, with velocity left unchanged.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // A knockdown thrown 10 units per second away from the collider, whatever speed is, with
        // light hurt. "kik1" below does the same with heavy hurt.
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
        if (col.tag == "kik1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
        // Trigger colliders without a SpriteRenderer are skipped here. The stone pose stays on
        // until a hurt timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);

        }
    }

    /// <summary>
    /// This runs every physics step while the contact lasts and sets the flags again. A stun that
    /// times out therefore starts over at once while the fighter stays inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Holds the fighter in heavy hurt without a knockdown.
        if (col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;
        }
        // Keeps lifting at 3 units per second while inside, with light hurt and a knockdown.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }
        // The one-in-eight roll repeats on every step of contact, so a longer contact makes a
        // knockdown more likely.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int die2;
            die2 = UnityEngine.Random.Range(1, 9);
            if (die2 == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
