/*
 * Runs a computer-controlled fighter aimed at the object tagged pla, drawing down both the static
 * HealthEne and its own Mau while hurt. Update ticks the warm-up and skill cooldowns, refreshes
 * Animator parameters, picks random actions via Movve, turns toward the target after a half-second
 * delay, and then counts down skill and hurt states. Trigger callbacks keyed on the tags danh,
 * cau, box, bay, kik, giu and len start hurt1 or hurt2 and apply knockback. Movement is suppressed
 * during the warm-up, while hurt, chet or die is set, and during skill 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WhitEne : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Source of the AudioSource played when skill 1 or skill 2 starts.
    /// </summary>
    public GameObject au3;
    /// <summary>
    /// Cooldowns grow each frame, are zeroed when the matching skill starts, and are compared
    /// against max1..max3 in Movve.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt;
    public bool hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Mau starts at mauMax and drops while a hurt timer runs: 1 per second for hurt1 and 2 per
    /// second for hurt2, adding up to 3 per second when both run.
    /// </summary>
    public float Mau, mauMax;
    /// <summary>
    /// Warm-up clock; Movve waits until it exceeds three seconds.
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
        // Looked up only once, so an object tagged pla must exist when Start runs; Update reads
        // its position every frame.
        plaa = GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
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
        // chet follows the static HealthEne.Mau, not this object's own Mau field.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // Here skill 3, not skill 2, is the skill that blocks Movve.
        if (hurt == false && demm > 3 && chet == false && die == false && sk3 == false)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new delayed facing coroutine starts every frame; each one applies 0.5 s later unless
        // skill 2 is active when it wakes.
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

        // sightAtt stays frozen at its last value while hurt or during any skill.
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
        #region Doi Skill
        // All three skills freeze movement and jumping, for 1, 1.5 and 2 s respectively, then
        // restore the fixed values speed 10 and jumpHigh 12.
        if (sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
            if (demSkil3 > 2)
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
        // Example: with hu1 of 2, hurt1 alone removes about 2 from Mau over its run, plus whatever
        // HealthEne.TruMau removes each frame. Clearing hurt, die and stone waits while hurt2 is
        // still set.
        if (hurt1 == true)
        {
            Mau -= 1 * Time.deltaTime;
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
        // On expiry this clears hurt and die even if hurt1 is still counting.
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
        #endregion
    }
    /// <summary>
    /// Facing is left unchanged when the coroutine wakes during skill 2, so skill 2 keeps the
    /// direction it had.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk2 == false)
        {
            transform.localScale = new Vector3(-3.5f, 3.5f, 1);
        }
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk2 == false)
        {
            transform.localScale = new Vector3(3.5f, 3.5f, 1);
        }
    }

    #region Anim

    /// <summary>
    /// Called before ground is recomputed, so the ground parameter reflects the previous frame's
    /// check.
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
    /// Rolls an integer from 1 to 99, since int Random.Range excludes its top. The value 1-10 walks
    /// toward the facing side (about 10% of frames), 11-14 stop if grounded, 80 jumps, and 30 and
    /// 40 try skills 2 and 3 once cooled down. Skill 1 on a roll of 20 also needs att, which still
    /// holds the previous frame's attack result because Attackk runs later in Update.
    /// </summary>
    void Movve()
    {
        var a = Random.Range(1, 100);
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
            if (a == 20 && att == true && t1 >= max1)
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
    /// A grounded call sets the jump and spends doubleJump, while an airborne call lifts only if
    /// doubleJump is still false. Because skills 1 and 2 zero jumpHigh, a jump during them has no
    /// lift.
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
    /// Runs after Movve in the same Update, so its quarter-speed push overrides any walk velocity
    /// Movve set this frame.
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
    /// Skills 1 and 2 play au3's sound and skill 3 plays ce's. Each skill refuses to start off the
    /// ground, while hurt, or while another skill flag is set.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            au3.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            au3.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            ce.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
        }
    }
    #endregion

    #region ontrigerenter
    /// <summary>
    /// danh and bay start hurt1, while cau, box and kik start hurt2; only danh plays this object's
    /// own hit sound. Knockback points away from the collider, giving positive x when this object
    /// is to its right.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Range(1, 9) gives 1..8. A one-in-eight roll sets die and launches at (±speed,
            // jumpHigh); otherwise a flat push at half speed is applied, for example 5 when speed
            // is 10. Both have no horizontal force while a skill has zeroed speed.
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
        if (col.tag == "cau")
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
        // box only sets the hurt2 and die state; velocity is untouched.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay and kik always set die and push with a fixed horizontal 10, regardless of speed.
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

        // Independent of tag: a SpriteRenderer on the stone sorting layer sets the stone Animator
        // flag, which is cleared when a hurt timer expires.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    #endregion

    #region ontiggerstay
    /// <summary>
    /// Re-applied on every physics step of the overlap; ht1 and ht2 are not reset here, so a state
    /// that expires is set again on the next step while contact lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // giu holds hurt2 without setting die or changing velocity.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt2 = true;
        }
        // len sets die and replaces velocity with a slow upward 3, with no horizontal motion.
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
            // The roll repeats on every step: over 10 steps, the chance of at least one die is 1 -
            // (7/8)^10, about 74%.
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
