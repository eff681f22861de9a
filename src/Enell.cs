/*
 * Drives a player-controlled 2D fighter. Left, Right, Thooi, JuMp, ATTACKK and Skill1 to Skill3
 * only set flags or velocities. Update then turns those flags into movement, times the attack and
 * skill windows, and runs two hurt timers. Tagged trigger contacts set hurt, hurt1, hurt2 and die
 * and apply knockback, and the hurt timers clear those flags again. Aniim copies the state into
 * Animator parameters each frame. Start must cache the Rigidbody2D and Animator before any of the
 * other methods run, because they all use them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enell : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// R and L are held directions set by Right and Left and cleared together by Thooi. If both are
    /// set, Update applies R last, so moving right wins.
    /// </summary>
    bool R, L;
    public bool ground;
    /// <summary>
    /// Set by a jump made in the air and cleared on every grounded frame, so there is one extra
    /// jump per stretch of airtime.
    /// </summary>
    public bool doubleJump;    
    /// <summary>
    /// The centre of the ground-check circle (radius 0.1), tested against the layers in las. Skill2
    /// also plays the AudioSource on this object.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// att stays on until attTimer passes MaxAttTimer, then both reset. For example, a MaxAttTimer
    /// of 0.3 keeps att on for the first frame that ends past 0.3 s.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject skil2;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Each skill has its own elapsed counter, and Update resets that counter to 0 on every frame
    /// its flag is off, so a window always starts counting from zero.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Seconds since each skill was last started; Skill1 to Skill3 reset them.
    /// </summary>
    public float t1,t2,t3;
    public float max1, max2, max3;
    public bool hurt;
    /// <summary>
    /// hurt1 is the light stun and hurt2 the heavy one. They last hu1 and hu2 seconds, timed by the
    /// private ht1 and ht2.
    /// </summary>
    public bool hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float Mau, mauMax;
    /// <summary>
    /// True while touching a wall in the air; while it holds, Update skips steering.
    /// </summary>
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
        // These clocks run every frame with no cap, so each holds the time since its skill was
        // last started.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // chet is never cleared in this class, and here it only feeds the chet animator parameter.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before the ground check below, so the animator sees the previous frame's
        // ground value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Steering is skipped while hurt, stuck to a wall, knocked down, or in skill 1 or 2; sk3
        // does not block it. With neither L nor R set, velocity.x is left alone, so knockback and
        // attack pushes carry on.
        if (!hurt && !dinh && !die && !sk1 && !sk2)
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
        
        if (ground)
        {           
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Skills 1 and 2 hold speed and jumpHigh at 0 for 1.5 s and 2 s, then set them to the
        // fixed 10 and 12. Whatever values those fields held before the skill are replaced.
        if (sk1)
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
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2f)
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
        // Skill 3 only times its 2 s window for the animator and leaves speed and jumpHigh
        // unchanged.
        if (sk3)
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
        // Damage is applied once per frame for the hu1 window. hurt and die are shared, so the
        // light timer's end clears them only if no heavy stun is still running; the heavy
        // timer's end clears them even while the light one runs.
        if (hurt1)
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
        if (hurt2)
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
    }
    /// <summary>
    /// Parameters are set by name, so the names must match those in the Animator Controller. speed
    /// uses the absolute horizontal velocity, so facing does not affect it.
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
    /// <summary>
    /// Facing is the sign of localScale.x: -3.5 means left and 3.5 means right. ATTACKK, SKK2 and
    /// the knockback code read that sign, and any other scale on the object is overwritten.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.5f, 3.4f, 1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.5f, 3.4f, 1);
        R = true;
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping the vertical speed.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// The two branches exclude each other. For example, a press on the ground sets vy to jumpHigh;
    /// a press in the air sets it again and sets doubleJump; a third press in the air does nothing
    /// until landing.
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
    /// Starts the attack window and pushes the fighter forward at speed/4, for example 2.5 when
    /// speed is 10. While skill 1 or 2 holds speed at 0, the push is 0.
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
    /// The skills exclude each other and need ground and no hurt; otherwise the call is ignored.
    /// Starting a skill resets its clock t1 to t3.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            sk1 = true;          
        }
    }
    /// <summary>
    /// The sound on ce plays at once, and SKK2 spawns the projectile one second later.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// The clone takes the facing at spawn time, not at the call, so turning during the one-second
    /// wait changes its direction. Its x scale is negated when the fighter faces left.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(1f);
        GameObject BanClone;
        BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone.transform.localScale.x;
            t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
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
    private void OnTriggerEnter2D(Collider2D col)
    {
        // A light hit. Random.Range(1, 9) gives 1 to 8, so there is a 1 in 8 chance to set die and
        // launch the fighter away at (speed, jumpHigh). Otherwise it slides away at speed/2 with
        // vertical speed zeroed. "Away" is judged from the collider's x position.
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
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
        // Matches danh1 but starts the heavy timer and plays no sound. OnTriggerStay2D also
        // handles cau1, so the knockdown is re-rolled every physics step while the two overlap.
        if (col.tag == "cau1")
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
        // Knocks the fighter down with no knockback. OnTriggerStay2D repeats this, so the stun
        // stays on while inside.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always knocks down, launching with a fixed horizontal 10 rather than speed, so the
        // fighter still flies while a skill holds speed at 0.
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
        // Triggers without a SpriteRenderer are skipped here. stone is cleared when a hurt timer
        // ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    
    /// <summary>
    /// Stay reactions set the flags again every physics step. When a timer runs out during an
    /// overlap, the next step restarts the stun, giving back-to-back windows.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Holds the heavy stun without knockdown or knockback.
        if (col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;
        }
        // Knocks down and sets an upward velocity of 3 on each step, lifting the fighter while
        // inside.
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
    /// <summary>
    /// With several contacts, the last callback in a step decides dinh, and any non-wall contact
    /// sets it false.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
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
        // Leaving a wall clears the flag so steering resumes.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
