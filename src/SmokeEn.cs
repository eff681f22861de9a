/*
 * Runs a second computer-controlled fighter with the same per-frame loop as MihawkkP but different
 * skills. It faces the object tagged "pla", looked up once in Start, and reads HealthEne for its
 * out-of-health check and drains. Skill 1 only plays a sound and holds its flag for 1 s, skill 2
 * dashes within 0.5 s, and skill 3 lasts 3.5 s with jump height set to zero. Attacks wait for all
 * skills to end, and hits come from tags without the "1" suffix.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
public class SmokeEn : MonoBehaviour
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
    /// Set by the Skill methods and cleared by Update after 1, 0.5 and 3.5 s.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill last started, checked against max1 to max3 in Movve.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt stops movement, sight recasts, attacks and skill starts. hurt1 and hurt2 run the light
    /// and heavy drains for hu1 and hu2 seconds, counted in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die marks a knockdown and stops Movve. chet is set once HealthEne.Mau reaches zero.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// Start delay: Movve waits until this passes 3 s.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    // Use this for initialization
    void Start()
    {
        demm = 0;
        // This is the only lookup, and Update reads plaa's position with no null check, so an
        // object tagged "pla" must exist now and stay alive.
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
        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Animator values lag one frame behind the checks below.
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // sk3 is missing here, so random walks and jumps go on during skill 3.
        if (hurt == false && demm > 3f && chet == false && die == false && sk2 == false && sk1 == false)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A delayed turn starts every frame, so the facing follows where the target was about 0.5
        // s before.
        if (this.transform.position.x > plaa.transform.position.x)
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

        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);


        }
        // Unlike the sight recast, the attack itself also waits for all three skills to end.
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
            if (demSkil2 > 0.5f)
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
            // jumpHigh is overwritten every frame, to 0 during skill 3 and 12 otherwise, so any
            // Inspector value is lost after the first frame. At 0, a jump or knockback during
            // skill 3 has no lift; a one-in-eight "danh" knockdown then gives velocity (speed, 0).
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3.5f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            jumpHigh = 12;
            demSkil3 = 0;
        }
        // Light hurt drains 1 per second for hu1 s, and heavy hurt drains 2 per second for hu2 s.
        // Ending heavy hurt clears hurt, die and the stone pose. Ending light hurt clears them only
        // if no heavy hurt is still running.
        if (hurt1 == true)
        {
            // Example: hu2 = 3 takes about 6 from Mau. A hit during a running stun does not reset
            // ht1 or ht2.
            Mau -= Time.deltaTime;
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
        if (hurt2 == true)
        {
            Mau -= 2 * Time.deltaTime;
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
    /// <summary>
    /// After 0.5 s, faces left unless skill 2 is running at that moment, so the sprite keeps its
    /// facing through the dash.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk2 == false)
        {
            this.transform.localScale = new Vector3(-3.2f, 3.2f, 1);
        }
    }
    /// <summary>
    /// Right-facing twin of XOOay1, with the same skill-2 hold.
    /// </summary>
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk2 == false)
        {
            this.transform.localScale = new Vector3(3.2f, 3.2f, 1);
        }
    }
    /// <summary>
    /// The speed value is the absolute horizontal velocity.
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
        // a is 1 to 149, since the int upper bound is excluded. Values 1 to 10 walk, 11 to 14 stop
        // on the ground and 80 jumps; 20, 30 and 40 try skills 1 to 3 when off cooldown. Each
        // value is a 1 in 149 chance per frame, and anything else keeps the current velocity.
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
                // The halt comes before Skill1 checks its own conditions, so it happens even if
                // the skill does not start. Skill 2 keeps the velocity for its dash.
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
    /// Grounded with the extra jump unused, both branches run and the extra jump is spent at once.
    /// In the air, one jump is given while doubleJump is false.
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
    /// Called each frame while sight holds, no skill runs and the fighter is neither hurt nor out
    /// of health. It creeps forward at a quarter of speed.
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
    /// Starts only when grounded, not hurt and no other skill runs. It zeroes t1 and plays the
    /// AudioSource on ce's object, and no coroutine or spawn follows.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0f;
            ce.gameObject.GetComponent<AudioSource>().Play();
            sk1 = true;
        }
    }
    /// <summary>
    /// Same start rules as Skill1. This plays no sound and starts the dash.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0f;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.1 s, dashes at five times speed in the facing direction with vertical velocity
    /// zeroed. Movve and Attackk are both off during skill 2, so neither overwrites the dash.
    /// </summary>
    IEnumerator SKK2()
    {
        // No state is checked after the wait, so a knockback velocity set by a hit in the first
        // 0.1 s is replaced by the dash.
        yield return new WaitForSeconds(0.1f);
        if (this.transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
    }
    /// <summary>
    /// Spawns nothing here. Update holds jumpHigh at 0 while sk3 stays set for 3.5 s.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0f;
            sk3 = true;
        }
    }
    /// <summary>
    /// Each tag branch sets hurt, so movement and skill starts stop until a hurt timer ends.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int die2;
            // Range(1, 9) gives 1 to 8, so one hit in eight throws the fighter away at speed and
            // upward at jumpHigh. Otherwise it slides away at half speed.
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
        // Like "danh", but with heavy hurt and no sound.
        if (col.tag == "cau")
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
        // A heavy-hurt knockdown that leaves velocity unchanged.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // A knockdown thrown 10 units per second away from the collider with light hurt. "kik"
        // does the same with heavy hurt.
        if (col.tag == "bay")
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
        if (col.tag == "kik")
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
        // Trigger colliders without a SpriteRenderer are skipped. The stone pose holds until
        // a hurt timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);

        }
    }

    /// <summary>
    /// Runs every physics step while overlapping, so a stun that times out restarts at once while
    /// the contact lasts.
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
        // Keeps lifting at 3 units per second, with light hurt and a knockdown.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }
        // The one-in-eight roll repeats each step, so a longer contact makes a knockdown more
        // likely.
        if (col.tag == "cau")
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
