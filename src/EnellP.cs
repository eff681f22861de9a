/*
 * Runs a computer-controlled fighter that targets the object tagged ene. Update advances cooldown
 * timers, reads ground and a line-of-sight attack ray, picks random actions through Movve, and
 * counts down skill and hurt states; Aniim copies the state flags into Animator parameters every
 * frame. Trigger callbacks set hurt1 or hurt2, optionally die, and a knockback velocity, and
 * Update then drains the static HealthPla each frame until the matching timer expires. Each Skill
 * method refuses to start while another skill flag is set. Movve runs only after a three-second
 * warm-up and while hurt, chet, die and sk2 are all false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnellP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    bool R, L;
    public bool ground;
    /// <summary>
    /// Set by a jump from the ground or by an airborne jump; cleared in Update whenever ground is
    /// true.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject skil2;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Seconds each active skill has run; reset to zero on every frame its flag is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown timers grow every frame and are zeroed when the matching skill starts; Movve fires
    /// a skill only once its timer reaches max1..max3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt;
    public bool hurt1, hurt2;
    /// <summary>
    /// Durations in seconds of the hurt1 and hurt2 states, counted up by ht1 and ht2.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float Mau, mauMax;
    /// <summary>
    /// Warm-up clock that stops growing once it reaches three seconds; Movve stays blocked until it
    /// exceeds three.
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
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up again every frame, so plaa is null while no object tagged ene exists; the
        // facing code below checks for that.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // HealthPla.Mau is a static shared value; once it is zero or below, chet is set, and
        // nothing in this class clears it.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }

        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts here every frame and sets the facing half a second later, so the
        // sprite turns toward the target with a 0.5 s lag.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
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

        // The attack ray is only re-cast while this fighter is free; during hurt or any skill,
        // sightAtt keeps its last value.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        if (sightAtt == true && chet == false && hurt == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        #region Doi Skill
        // Skill 1 freezes movement and jumping for 1.5 s, then restores speed 10 and jumpHigh 12;
        // these fixed values replace whatever the inspector set.
        if (sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                speed = 10;
                jumpHigh = 12;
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
            if (demSkil2 > 2)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // Unlike skills 1 and 2, skill 3 leaves speed and jumpHigh unchanged and only times its 2
        // s duration.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // HealthPla.TruMau is called once per frame until ht1 passes hu1. Recovery is skipped
        // while hurt2 is still set, so when the two hurt states overlap, hurt2 decides when hurt,
        // die and stone are cleared.
        if (hurt1 == true)
        {
            HealthPla.TruMau();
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
        // On expiry this clears stone, die and hurt unconditionally, even if hurt1 is still
        // counting and calling TruMau.
        if (hurt2 == true)
        {
            HealthPla.TruNhiuMau();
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
        #endregion
    }
    /// <summary>
    /// Waits 0.5 s, then faces left by setting a negative x scale of magnitude 3.5, with y scale
    /// 3.4.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.5f, 3.4f, 1);
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.5f, 3.4f, 1);
    }

    #region Anim

    /// <summary>
    /// Called before ground is recomputed in Update, so the ground parameter reflects the previous
    /// frame's check; speed is fed as the magnitude of horizontal velocity.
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
    #endregion

    #region movee
    /// <summary>
    /// Rolls an integer from 1 to 149, since the int overload of Random.Range excludes its upper
    /// bound. The value 1-10 walks in the facing direction (10 of 149, about 6.7% of frames), 11-14
    /// stop if grounded, 80 jumps, and 20, 30 and 40 try skills 1, 2 and 3 once their cooldowns are
    /// met. Any other roll leaves velocity unchanged.
    /// </summary>
    void Movve()
    {
        var a = Random.Range(1, 150);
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
            if (a > 10 && a < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)
            {
                Jumpp();
            }
            // Horizontal velocity is zeroed before Skill1 is called, even if Skill1's own checks
            // then refuse to start the skill.
            if (a == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();

            }
            if (a == 30 && t2 >= max2)
            {
                Skill2();

            }
            if (a == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    /// <summary>
    /// From the ground both branches run: the same upward velocity is set and doubleJump is marked
    /// used, so a further call before landing does nothing. An airborne call lifts only while
    /// doubleJump is still false, as after walking off a ledge.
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
    /// Example: with speed 10 this pushes at 2.5 toward the facing side. During skills 1 and 2
    /// speed is 0, so the attack stands still.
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
    #endregion

    #region skill
    /// <summary>
    /// Requires ground and no hurt; zeroing t1 restarts the cooldown that Movve checks.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    /// <summary>
    /// Plays the sound on ce's AudioSource and schedules the projectile through SKK2; Update holds
    /// movement at zero for the 2 s that sk2 lasts.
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
    /// After 1 s it spawns skil2 at ban. When the fighter faces left (negative x scale), the
    /// clone's x scale is negated so it points the same way; facing is read at spawn time, not when
    /// the skill started.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(1f);
        GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone.transform.localScale.x;
            t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
        }
    }
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    #endregion

    #region ontrigerenter
    /// <summary>
    /// Each tag selects which hurt timer starts: danh1 and bay1 start hurt1, while cau1, box1 and
    /// kik1 start hurt2. Knockback points away from the collider, giving positive x when this
    /// object is to its right.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Range(1, 9) yields 1..8, so one hit in eight also sets die and launches up and away
            // at (speed, jumpHigh). Otherwise the push is at half speed with vertical velocity
            // zeroed. While a skill holds speed at 0, both pushes have no horizontal force.
            var r1 = Random.Range(1, 9);
            if (r1 == 1)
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
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            var r2 = Random.Range(1, 9);
            if (r2 == 1)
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
        // box1 sets the hurt2 and die state without touching velocity.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay1 and kik1 always set die and use a fixed horizontal 10, so they still push sideways
        // while a skill has zeroed speed.
        if (col.tag == "bay1")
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
        if (col.tag == "kik1")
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
        // Independent of tag: a collider whose SpriteRenderer is on the stone sorting layer sets
        // the stone Animator flag, which the hurt timers in Update clear on expiry.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    #endregion

    #region ontiggerstay
    /// <summary>
    /// Runs on every physics step while the overlap lasts, so a hurt flag that Update has cleared
    /// is set again on the next step; ht1 and ht2 are not reset here.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // giu1 holds the hurt2 state without setting die.
        if (col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;

        }
        // len1 sets die and replaces velocity with a slow upward drift of 3, with no horizontal
        // motion.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            // The one-in-eight roll repeats on every step. Over 10 steps, the chance of at least
            // one die is 1 - (7/8)^10, about 74%.
            var r3 = Random.Range(1, 9);
            if (r3 == 1)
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
    #endregion
}
