/*
 * Controls a 2D fighter character. Public input methods set movement flags, jump, lunge and launch
 * skill projectiles. Update applies movement, runs the attack, cast and stun timers, and pushes
 * the state flags to the Animator through Aniim. Facing is held only as the sign of
 * transform.localScale.x: Left and Right set it, and the attack lunge and every projectile spawn
 * read it. Trigger callbacks for tags ending in 1 start one of two stun timers, knock the body
 * away from the hitter and sometimes set die for a larger launch, while chet comes from polling
 * HealthPla.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Namii : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Left and Right and cleared together by Thooi; Update applies
    /// them each frame while hurt, dinh and die are all unset.
    /// </summary>
    bool R;
    bool L;

    /// <summary>
    /// Recomputed each Update from a 0.1-radius circle at ce against layers las; it gates JuMp,
    /// Skill1 and Skill3.
    /// </summary>
    public bool ground;
    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// Set by ATTACKK and cleared by Update once attTimer exceeds MaxAttTimer; in this class only
    /// Aniim reads it.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public GameObject skil1;
    public GameObject skil2;
    /// <summary>
    /// Cast flag from Skill1; while set it blocks Skill2 and Skill3, and Update clears it after 1.5
    /// s counted in demSkil1.
    /// </summary>
    public bool sk1;
    public float demSkil1;

    /// <summary>
    /// Seconds since the last Skill1, Skill2 and Skill3 respectively; each grows every Update and
    /// its skill resets it to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the shared stun flag; hurt1 and hurt2 are two independent stun timers lasting hu1
    /// and hu2 seconds, counted in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die marks a heavy hit and blocks movement until a stun ends; chet is set from HealthPla and
    /// this class never clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// Set by OnCollisionStay2D while touching a wall in the air; blocks horizontal input in
    /// Update.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// Starts at full Mau with zeroed skill counters, and caches the Rigidbody2D and Animator that
    /// every other method uses.
    /// </summary>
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
        // Health is read from the static HealthPla, not this class's Mau field; chet sets only
        // once that value drops below zero, so exactly zero does not count.
        if (HealthPla.Mau<0)
        {
            chet = true;
        }
        // Aniim runs before ground is recomputed, so the Animator sees the previous frame's ground
        // value.
        Aniim();
        ground= Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
        // Velocity is replaced, keeping the current vertical speed; if L and R are both set, the R
        // branch runs last and wins.
        if (!hurt&&!dinh&&!die)
        {
            if (L )
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R )
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

        // Landing restores the air jump that JuMp spends.
        if (ground==true)
        {
            doubleJump = false;
        }

        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // Example: Skill1 at time 0 sets sk1; demSkil1 passes 1.5 about 1.5 s later, clearing sk1
        // and reopening Skill2 and Skill3.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1>1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // HealthPla.TruMau is called on every frame while hurt1 is set, not once per hit.
        if (hurt1==true)
        {
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            // hurt1 and hurt2 time out independently; hurt2 finishing clears the shared hurt and
            // die flags, but hurt1 finishing leaves them to a hurt2 that is still running.
            if (ht1>hu1)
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
        // Same pattern as hurt1, calling HealthPla.TruNhiuMau on each frame for hu2 seconds.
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
    }

    /// <summary>
    /// Copies the state flags into Animator parameters of the same names, plus the absolute
    /// horizontal speed.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Flips the sprite by negating the x scale, and movement starts on the next Update; R is left
    /// as it was.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-1.6f, 1.47f, 1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(1.6f, 1.47f, 1);
        R = true;
    }
    /// <summary>
    /// Releases both directions and zeroes horizontal velocity at once, keeping vertical speed.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// Grounded gives a normal jump; airborne with doubleJump unset gives one air jump, which stays
    /// spent until Update sees ground again. Both branches replace vertical velocity with jumpHigh
    /// rather than adding to it.
    /// </summary>
    public void JuMp()
    {
        if (ground==true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground&&doubleJump==false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges at a quarter of speed in the facing direction read from the x-scale sign; it is a
    /// single velocity set, not a held push.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
       
    }

    /// <summary>
    /// Needs ground and no stun. The sound on ban plays at once, while the projectile comes from
    /// SKK1 half a second later.
    /// </summary>
    public void Skill1()
    {
        if (ground==true &&hurt==false)
        {
            t1 = 0;
            sk1 = true;
            ban.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Re-checks hurt, die and chet after the wait, so a hit during the 0.5 s wind-up cancels the
    /// projectile. Facing is read at spawn time; facing left mirrors the clone by negating its x
    /// scale.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.5f);
        if (hurt==false && die==false && chet==false)
        {
            GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t =BanClone.transform.localScale.x; t =-t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Allowed in the air but not while stunned or during Skill1's cast; plays the AudioSource on
    /// ce.
    /// </summary>
    public void Skill2()
    {
        if (hurt==false && sk1==false)
        {
            t2 = 0;
            myanim.SetTrigger("skil2");
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Unlike SKK1, spawns after 0.2 s without re-checking hurt or die.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x<0)
            {
            float t = BanClone.transform.localScale.x; t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y,1);
        }
    }

    /// <summary>
    /// Needs ground, no stun and no Skill1 cast.
    /// </summary>
    public void Skill3()
    {
        if (ground==true&&hurt==false&&sk1==false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            myanim.SetTrigger("skil3");
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Fires three skil2 clones at 0.2, 0.4 and 0.6 s after the call, each facing whichever way the
    /// character faces at that moment; none checks hurt or die.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone.transform.localScale.x; t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone2 = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone2.transform.localScale.x; t = -t;
            BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanClone3 = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone3.transform.localScale.x; t = -t;
            BanClone3.transform.localScale = new Vector3(t, BanClone3.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// Each tagged hitbox picks a stun timer: danh1 and bay1 use hurt1, while cau1, box1 and kik1
    /// use hurt2. The tags are tested one after another, not as else-if.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag=="danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // The int overload of Random.Range excludes the upper bound, so ta is 1 to 8 and the
            // heavy launch has a 1 in 8 chance.
            int ta = Random.Range(1, 9);
            if (ta == 1)
            {
                die = true;
                // Knockback direction comes from comparing x positions with the hitter; at equal x
                // it goes left. Heavy hits launch at full speed with jumpHigh upward.
                if (transform.position.x> col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed,(jumpHigh));
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, (jumpHigh));
                }
            }
            else
            {
                // Light hit: pushed at half speed with vertical velocity zeroed.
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
        if (col.tag=="cau1")
        {
            hurt = true;
            hurt2 = true;
            int ta = Random.Range(1, 9);
            if (ta == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, (jumpHigh));
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, (jumpHigh));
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

        // box1 always sets die but changes no velocity.
        if (col.tag=="box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // bay1 and kik1 always launch, with a horizontal speed of 10 whatever speed is.
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, (jumpHigh));
            }
            else
            {
                mybody.velocity = new Vector2(-10,  (jumpHigh));
            }
        }


        if (col.tag == "kik1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, (jumpHigh));
            }
            else
            {
                mybody.velocity = new Vector2(-10, (jumpHigh));
            }
        }

        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName=="stone")
        {
            myanim.SetBool("stone", true);
        }
    }

    /// <summary>
    /// Runs on every physics step while the overlap lasts, so a stun that times out is set again on
    /// the next step until contact ends.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag=="giu1")
        {
            hurt = true;
            hurt2 = true;
           
        }

        // len1 holds die on and sets a fixed upward velocity of 3, with no horizontal motion, on
        // each step.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3f);
        }

        // The 1 in 8 roll repeats on every step of the overlap, so a long contact with cau1 is
        // likely to reach the launch branch.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int ta = Random.Range(1,9);
            if (ta==1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, (jumpHigh));
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, (jumpHigh));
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
    /// Each contact's callback overwrites dinh, so when several colliders touch in one step the
    /// last one processed decides; a wall touched while grounded clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag=="wall" && ground==false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
       
    }
    /// <summary>
    /// Leaving a wall clears dinh even if no Stay callback did.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }

    }
}
