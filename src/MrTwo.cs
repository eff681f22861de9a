/*
 * Moves a 2D fighter from button calls and times its attack, its three skill windows of 2, 2 and 4
 * seconds, and its light and heavy stuns. Input methods set facing, held-direction flags and
 * velocity. Update turns those into motion each frame, counts every timer up to its limit and
 * drains the static HealthPla bar while a stun runs. Triggers on tagged hitboxes start the stuns
 * with knockback, and wall contact in the air sets dinh. All state is shared through fields, and
 * Aniim hands it to the animator at the start of each Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player-controlled fighter with MrTwoPla's skills, driven by the buttons of Control28. Its skills
/// start no coroutine: each flag only drives its animator parameter for its window.
/// </summary>
public class MrTwo : MonoBehaviour
{
    /// <summary>
    /// Cached in Start; Update and the input methods need both components on this object.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;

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

    public bool sk1, sk2, sk3;

    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;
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
    /// Filled from mauMax in Start; damage here drains HealthPla.Mau instead.
    /// </summary>
    public float Mau;
    public float mauMax;

    public bool dinh;

    void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // HealthPla.Mau is static and shared, so any drain below zero sets chet, which this class
        // never resets.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        // Ground means a collider on las within 0.1 units of ce; a non-null result converts to
        // true.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Hurt, wall contact (dinh) and die block button movement. If both L and R are set, R
        // wins because it is applied last.
        if (!hurt && !dinh && !die)
        {
            // Blocking leaves L and R set, so a held button resumes movement once the block ends.
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if (ground)
        {
            doubleJump = false;
        }
        // With MaxAttTimer 0.25 at 60 frames per second, att clears after about 16 frames.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Each window ends on the first frame its counter passes the limit; while inactive the
        // counter is held at 0, so the next start counts from zero.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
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
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // TruMau is called every frame until hu1 seconds pass. The heavy timer ending clears the
        // shared hurt and die flags even while the light one runs; the light timer leaves them to a
        // heavy stun that is still running.
        if (hurt1)
        {
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            // An hu1 of 0.5 costs about 0.5 of the bar. A second light hit does not reset ht1, so
            // it does not lengthen the stun.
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
            // Drains 2 units per second: hu2 of 1 costs about 2, and the total is 3 per second
            // while a light stun also runs.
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
    /// Facing is the sign of localScale.x with magnitude 3.4, and attacks and knockback read it.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.4f, 3.4f, 1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.4f, 3.4f, 1);
        R = true;
    }
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// A ground jump leaves doubleJump false, so one more jump is allowed in the air; the air
    /// branch cannot fire in the same call because ground is unchanged here.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges at speed/4 toward the facing side, 2.5 for speed 10; if a direction is held, the next
    /// Update replaces it with ±speed.
    /// </summary>
    public void ATTACKK()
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
    /// A skill starts only on the ground, unhurt and with no other skill running. Starting it
    /// restarts its cooldown, which hides the ready button.
    /// </summary>
    public void Skill1()
    {
        // Pressing the same skill again during its window passes the check and restarts t1 but not
        // demSkil1, so the window still ends on schedule.
        if (ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // danh1 starts the light stun and is the only tag that plays the hit sound.
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ran = Random.Range(1, 9);
            // ran is 1 to 8 because the integer Random.Range excludes its max, so the knock-up
            // comes 1 time in 8.
            if (ran == 1)
            {
                die = true;
                // Knockback points away from the hitter: at x 3 against a hitter at x 6 the
                // velocity is (-speed, jumpHigh). Equal x also goes left.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // cau1 makes the same roll but starts the heavy stun, with no sound.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay1 and kik1 knock up every time with a fixed horizontal 10; bay1 gives a light stun
        // and kik1 a heavy one.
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
        // Trigger colliders without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            // Only a stun timer ending clears stone, so a stone trigger without a hurt tag leaves
            // it on until a later stun ends.
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on each physics step during overlap, so a stun timer that ends restarts on the next
    /// step and the drain continues.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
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
            // Reset each step, so inside len1 the fighter drifts up at 3 units per second with no
            // horizontal motion.
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            // Rerolled each step: over 10 steps, the chance of at least one knock-up is 1 -
            // (7/8)^10, about 74%.
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }
    void OnCollisionStay2D(Collision2D col)
    {
        // Wall contact on the ground, or any non-wall contact, sets dinh false; with several
        // contacts, the last call in a step decides.
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
