/*
 * Runs a computer-controlled fighter. Each frame, Update advances the cooldown and warm-up clocks
 * and lets Movve pick random moves and skills once 3 seconds have passed. It turns the body toward
 * the object tagged "ene" half a second late, and attacks while a linecast from stat to attt hits
 * the mas layers. Skill and hurt flags are set by the skill methods and the trigger callbacks,
 * then timed out in Update; while a hurt timer runs it drains this object's Mau and calls
 * HealthPla. Facing is read everywhere from the sign of transform.localScale.x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KuzP : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;

    public GameObject plaa;

    public float speed;
    public float jumpHigh;
    private bool R = false;
    private bool L = false;
    /// <summary>
    /// Recomputed each frame by a circle of radius 0.1 at ce tested against the las layers.
    /// </summary>
    public bool ground;
    /// <summary>
    /// True once the single air jump is spent; Update resets it whenever ground is true.
    /// </summary>
    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    /// <summary>
    /// Spawn points for Skill1's volley; SKK1 reads pp[0] to pp[3], so at least four entries are
    /// needed.
    /// </summary>
    public Transform[] pp;

    /// <summary>
    /// True while the matching skill state runs; Update clears sk1 after 1 s and sk2 and sk3 after
    /// 1.5 s.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;
    /// <summary>
    /// Seconds spent in the current skill state, set back to 0 whenever its flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown clocks that grow by deltaTime every frame; Movve only tries a skill once its t has
    /// reached its max, and each skill sets its own t back to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks Movve, the attack check and the skills; hurt1 and hurt2 select the light or
    /// heavy drain timed by ht1 against hu1 and ht2 against hu2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    /// <summary>
    /// die is the knockdown flag cleared when a hurt timer ends; chet is only ever set true in this
    /// class.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;

    /// <summary>
    /// Warm-up clock; Movve waits until it passes 3.
    /// </summary>
    public float demm;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    // Start is called before the first frame update
    private void Start()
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
    private void Update()
    {
        // Looked up every frame; while no object is tagged "ene", the position compare below is
        // skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        // Stops counting once past 3, and because it grows in deltaTime steps it settles slightly
        // above 3, which passes the > 3 test below.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        // Cooldowns keep counting during skills, hurt and after chet.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Runs before ground and the flags are updated, so the Animator sees last frame's values.
        Aniim();
        // chet follows the health held in HealthPla, not this object's own Mau.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Random movement waits for the warm-up and for every hurt, knockdown, chet and skill
        // state to end.
        if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !sk3)
        {
            Movve();
        }
        // Computed after Movve, so Movve and its skill checks use the previous frame's ground.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A coroutine starts every frame, and each one applies its flip 0.5 s later, so the turn
        // lags the target by about half a second. Equal x falls to XOOay2 and faces right.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }
        if (ground)
        {
            doubleJump = false;
        }

        if (!hurt && !sk1 && !sk2 && !sk3)
        {

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // Only refreshed here, so sightAtt keeps its last value while hurt or in a skill.
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Unless hurt, chet or in a skill, att follows sightAtt each frame, so Attackk re-applies
        // its lunge every frame the target stays in the line.
        if (sightAtt && !hurt && !chet && !sk1 && !sk2 && !sk3)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Holds speed at 0 during the skill; once demSkil1 passes 1 s, speed becomes a fixed 10
        // whatever the Inspector set.
        if (sk1)
        {
            speed = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                speed = 10f;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Also zeroes jumpHigh; after 1.5 s, speed is set to 10 and jumpHigh to 12.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                speed = 10f;
                jumpHigh = 12f;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                speed = 10f;
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // Drains 1 Mau per second until ht1 passes hu1; with hu1 = 0.5 that is about 0.5 Mau.
        // The light timer's end clears hurt only if no heavy stun is still draining; the heavy
        // timer's end clears it even while the light one drains.
        if (hurt1)
        {
            Mau -= 1f * Time.deltaTime;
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
        if (hurt2)
        {
            // Drains 2 Mau per second, so with hu2 = 1 the heavy stun costs about 2 Mau.
            Mau -= 2f * Time.deltaTime;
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
    }
    /// <summary>
    /// Faces left 0.5 s after it is started by setting the x scale to -3.2; the body scale is fixed
    /// at 3.2.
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
    /// Rolls one random action per frame, so the chances below depend on the frame rate.
    /// </summary>
    private void Movve()
    {
        // The integer Random.Range excludes its max, giving 1 to 119. Values 1-10 walk in the
        // facing direction and 11-14 stop when grounded. The single values 80, 20, 30 and 40 jump
        // or try skills 1 to 3, each about 1 in 119 per frame.
        int ran = Random.Range(1, 120);
        if (!hurt)
        {
            if (ran >= 1 && ran <= 10)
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
            if (ran > 10 && ran < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (ran == 80)
            {
                Jumpp();
            }
            if (ran == 20 && t1 >= max1)
            {
                // The horizontal stop happens even if Skill1 then refuses because the body is off
                // the ground or another skill is active.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (ran == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (ran == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }

    }
    private void Aniim()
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
    /// On the ground both branches run while doubleJump is false, so one grounded press both jumps
    /// and marks doubleJump. In the air it lifts once more only if doubleJump is still false.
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
    /// Lunges at a quarter of speed in the facing direction; speed 10 gives 2.5 units per second.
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
    /// Hops straight up by jumpHigh with no horizontal speed and resets its cooldown; the flag
    /// checks keep two skills from running at once.
    /// </summary>
    public void Skill1()
    {

        if (ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            mybody.velocity = new Vector2(0, jumpHigh);
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.5 s, unless hurt, knocked down or chet, plays ce's AudioSource and spawns four skil1
    /// copies, each mirrored in x when facing left. Facing is read at spawn time, not when the
    /// skill began.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(.5f);
        if (!hurt && !die && !chet)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            GameObject BanClone = Instantiate(skil1, pp[0].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone.transform.localScale.x;
                temp *= -1;
                BanClone.transform.localScale = new Vector3(temp, BanClone.transform.localScale.y, 1);
            }
            GameObject BanClone1 = Instantiate(skil1, pp[1].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone1.transform.localScale.x;
                temp *= -1;
                BanClone1.transform.localScale = new Vector3(temp, BanClone1.transform.localScale.y, 1);
            }
            GameObject BanClone2 = Instantiate(skil1, pp[2].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone2.transform.localScale.x;
                temp *= -1;
                BanClone2.transform.localScale = new Vector3(temp, BanClone2.transform.localScale.y, 1);
            }
            GameObject BanClone3 = Instantiate(skil1, pp[3].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone3.transform.localScale.x;
                temp *= -1;
                BanClone3.transform.localScale = new Vector3(temp, BanClone3.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Leaves velocity unchanged; Update then holds speed and jumpHigh at 0 for 1.5 s.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Spawns one skil2 at ban 0.4 s later, mirrored when facing left, unless hurt, die or chet
    /// became set meanwhile.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.4f);
        if (!hurt && !die && !chet)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone.transform.localScale.x;
                temp *= -1;
                BanClone.transform.localScale = new Vector3(temp, BanClone.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Plays ban's sound at once, before the delayed spawn.
    /// </summary>
    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            ban.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Spawns skil3 0.2 s later at this object's x but the prefab's own y and z, with no hurt, die
    /// or chet check.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(.2f);
        GameObject BanClone = Instantiate(skil3, new Vector3(transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
    }
    /// <summary>
    /// Reacts by the tag of the entering trigger. danh1 and bay1 start the light timer, while cau1,
    /// box1 and kik1 start the heavy one. Random.Range(1, 9) gives 1 to 8, so danh1 and cau1 knock
    /// down one time in 8 with a launch of speed by jumpHigh. Otherwise they push away at speed/2
    /// and zero the vertical velocity.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int tyle = Random.Range(1, 9);
            if (tyle == 1)
            {
                die = true;
                // Pushes away from the trigger; while a skill holds speed, and for sk2 or sk3
                // jumpHigh, at 0, this knockback shrinks toward nothing.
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
            int tyle = Random.Range(1, 9);
            if (tyle == 1)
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
        // Knockdown with heavy stun but no knockback of its own.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // Uses a fixed horizontal launch of 10 instead of speed.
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
        // Triggers without a SpriteRenderer are skipped here. The "stone" flag
        // is cleared when a hurt timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs every physics step while overlapping. box1 and giu1 re-arm the heavy stun, so it
    /// restarts as soon as Update ends it for as long as the overlap lasts. len1 holds an upward
    /// velocity of 3 and zero x. cau1 re-rolls its 1-in-8 knockdown each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;
        }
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
            int tyle = Random.Range(1, 9);
            if (tyle == 1)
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
