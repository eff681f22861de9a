/*
 * Runs a button-driven 2D fighter: movement, double jump, a timed attack, three skills with
 * dashes, and two stun timers that drain the shared HealthPla bar. The public input methods only
 * set flags, facing or velocity. Update advances every timer each frame, reapplies held movement
 * and ends each window once its counter passes its limit. Trigger and collision callbacks set
 * hurt, die and dinh, which Update reads to block movement and to choose the drain. Aniim copies
 * the flags to the animator at the start of Update, so changes made later in a frame show one
 * frame late.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player character with ArlongPla's skills, driven by Control12's buttons instead of by the AI.
/// </summary>
public class Arlong : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Set by Left and Right and cleared together by Thooi; Update reapplies the matching velocity
    /// each frame while they stay set.
    /// </summary>
    bool R;
    bool L;

    /// <summary>
    /// JuMp and the skills read the value computed in the last Update.
    /// </summary>
    public bool ground;
    public bool doubleJump;

    /// <summary>
    /// Ground probe point, and also the holder of the AudioSource played when a skill starts.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die blocks movement until a stun timer clears it; nothing in this class clears chet once it
    /// is set.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    public bool dinh;

    // Start is called before the first frame update
    void Start()
    {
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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // The bar is a static field, so drains from the other fighters in this document count too.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Runs before the ground test below, so the animator gets last frame's ground value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Blocking leaves L and R set, so a held direction resumes on the first frame after the
        // stun or wall contact ends. If both are set, R wins.
        if (hurt == false && dinh == false && die == false)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

        if (ground == true)
        {
            doubleJump = false;
        }

        // For example, MaxAttTimer 0.5 at 60 frames per second clears att after about 31 frames.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // Skill windows last 1 s, 2 s and 4 s. An inactive skill holds its counter at zero.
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
                // Sets speed to 10 whatever the inspector gave, replacing the 20 from SKK3: an
                // inspector speed of 8 becomes 20 from 0.3 s into the skill, then 10 afterwards.
                speed = 10;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // TruMau is called every frame until hu1 seconds pass. The light timer leaves the shared
        // hurt and die flags to a heavy stun that is still running; the heavy timer's end clears
        // them even while the light one runs.
        if (hurt1 == true)
        {
            // Drains 1 unit per second, so hu1 of 0.5 costs about 0.5; with a heavy stun running
            // too, the total drain is 3 per second.
            HealthPla.TruMau();
            // A new light hit does not reset ht1, so it does not lengthen a stun that is already
            // running.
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
            // Drains 2 units per second: hu2 of 1.5 costs about 3.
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
        // Absolute value, so walking either way gives the same speed parameter.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    public void Left()
    {
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
    }

    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
    }

    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// The ground branch leaves doubleJump false, and the air branch cannot also fire in the same
    /// call; in the air one more jump is allowed until Update sees ground again.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// With speed 10 the lunge is 2.5 toward the facing side; a held direction overwrites it on the
    /// next Update.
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

    public void Skill1()
    {
        // Pressing Skill1 again during its own window passes this check, resets t1 and replays the
        // sound, but leaves demSkil1, so the window still ends on time.
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            // A repeated press during the window starts another coroutine, adding its own launch.
            StartCoroutine(SKK2());
        }
    }

    /// <summary>
    /// Facing is read after the 0.3 s wait: with speed 10 the launch is (30, jumpHigh), or (-30,
    /// jumpHigh) when facing left.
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
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }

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
        // From here until Update ends the skill at 4 s, held movement also uses 20.
        speed = 20;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // The integer Random.Range excludes the max, so lua is 1 to 8. A knock-up happens 1
            // time in 8; otherwise the fighter is pushed speed/2 away with no lift.
            int lua = Random.Range(1, 9);
            if (lua == 1)
            {
                die = true;
                // The push is away from the hitter: this fighter at x 5 and the hitter at x 2 give
                // (speed, jumpHigh). At equal x the else branch pushes left.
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

        // Heavy stun with the same 1-in-8 roll as danh1, but no sound.
        if (col.tag == "cau1")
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

        // box1 stuns heavily with die set and no change to velocity.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // bay1 and kik1 always knock up with a fixed horizontal 10 instead of speed; kik1 starts
        // the heavy stun instead of the light one.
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

        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            // Only the stun timers in Update clear this, so a stone trigger without a hurt tag
            // leaves it set until a later stun ends.
            myanim.SetBool("stone", true);
        }
    }

    /// <summary>
    /// Called each physics step while overlapping, so a timer that ends is restarted on the next
    /// step and the bar keeps draining.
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

        // len1 sets velocity to (0, 3) on every step, so the fighter rises steadily while inside
        // it.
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
            // The roll repeats each step: over 10 steps the chance of at least one knock-up is 1 -
            // (7/8)^10, about 74%.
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

    /// <summary>
    /// Each contact calls this separately, so when a wall and another collider are touched
    /// together, dinh takes the value of whichever call runs last.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
