/*
 * Runs the player's fighter from input calls. Left, Right and Thooi set or clear walking flags
 * that Update turns into velocity, while JuMp, ATTACKK and Skill1 to Skill3 act at once and start
 * timed states. Each Update advances cooldowns, refreshes the Animator, checks the ground and ends
 * attack and skill states after their durations. It also runs the hurt1 and hurt2 timers that keep
 * calling HealthPla. Trigger callbacks apply the same hit tags and knockback as MarcP. Collision
 * callbacks track dinh, which stops walking while the fighter touches a wall in the air.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shank : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;


    public float speed;
    public float jumpHigh;
    bool R = false;
    bool L = false;
    public bool ground;

    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

    public bool att;
    /// <summary>
    /// att lasts MaxAttTimer seconds, counted in attTimer.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;


    public Transform ban;
    /// <summary>
    /// Projectile prefab spawned by SKK1.
    /// </summary>
    public GameObject skil1;
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill last started; Control42 compares them with max1, max2 and max3 to
    /// show its skill buttons.
    /// </summary>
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

    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;

    /// <summary>
    /// True while touching a wall in the air; walking velocity is not applied while it is set.
    /// </summary>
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


        // Strictly below zero, so a HealthPla.Mau of exactly 0 does not set chet here.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }

        Aniim();


        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Right is applied after left, so if both flags are set the fighter walks right. A flag
        // stays on until Thooi, so walking continues each frame.
        if (!hurt && !dinh && !die)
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

        // With MaxAttTimer 0.5, att clears on the first frame after 0.5 s of accumulated attack
        // time.
        if (att)
        {

            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // Each skill freezes walking and jumping for just over a second, then sets speed to 10 and
        // jumpHigh to 12, whatever values they held before.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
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
            if (demSkil2 > 1f)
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

        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1f)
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

        // This fighter's own Mau is untouched; only HealthPla.TruMau is called, once per frame
        // while hurt1 lasts.
        if (hurt1)
        {
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // While hurt2 is still running, recovery is left to it, so die, hurt and the stone
                // pose stay until hu2 ends.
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
            // HealthPla.TruNhiuMau is called every frame until hu2 seconds pass, then every hurt
            // state clears even if hurt1 is still running.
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
        myanim.SetBool("ground",ground);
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
    /// Turns the fighter left and sets L; R is not cleared here, so only Thooi ends walking.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.2f, 3.2f, 1f);
        L = true;
    }

    public void Right()
    {
        transform.localScale = new Vector3(3.2f, 3.2f, 1f);
        R = true;
    }

    /// <summary>
    /// Clears both walking flags and horizontal speed, keeping vertical motion.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }

    /// <summary>
    /// Ground jumps are unlimited; one air jump is allowed until landing resets doubleJump.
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
    /// Steps forward at a quarter of speed; during a skill speed is 0, so the step does nothing.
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
    /// Refused in the air, while hurt, or during another skill; otherwise plays the sound on ban,
    /// resets t1 and starts SKK1.
    /// </summary>
    public void Skill1()
    {
        if(ground && !hurt && !sk3 && !sk2)
        {
            ban.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// 0.1 s after the cast, if the fighter is neither hurt nor knocked down, it spawns skil1 at
    /// ban moving at 30 along the facing, with the sprite mirrored when facing left.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        if (!hurt && !die)
        {
            GameObject BanClone = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-30, 0);
                float s = BanClone.transform.localScale.x;
                s = -s;
                BanClone.transform.localScale = new Vector3(s, BanClone.transform.localScale.y, 1f);
            }
            else
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);
            }
        }
        

    }

    public void Skill2()
    {

        // Only sets sk2, resets t2 and plays the sound on ce; Update ends it after one second.
        if (ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            ban.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // danh1 and cau1 knock the fighter up with die one time in eight, since Random.Range(1, 9)
        // gives 1 to 8; otherwise they push it away at half speed. Knockback uses the current
        // speed and jumpHigh, which are both 0 during a skill, so a hit then moves nothing.
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            var c = Random.Range(1, 9);
            if (c == 1)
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
            var c = Random.Range(1, 9);
            if (c == 1)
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
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed , jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed , jumpHigh);
            }
        }
        if (col.tag == "kik1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed , jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed , jumpHigh);
            }
        }

        // Colliders without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
        
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // Runs on each physics step while overlapping, so these states keep being renewed, and for
        // cau1 the one-in-eight roll repeats every step.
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
            mybody.velocity = new Vector2(0, jumpHigh / 4);
        }

        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            var c = Random.Range(1, 9);
            if (c == 1)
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
    /// Any collision other than a wall, or a wall while grounded, clears dinh, so with several
    /// contacts the last callback in a step decides it.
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
    /// <summary>
    /// Leaving any wall clears dinh; the next Stay with a wall sets it again if one is still
    /// touched.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
