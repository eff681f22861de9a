/*
 * Runs a 2D fighter steered through its public methods: Left and Right set direction flags that
 * Update turns into velocity, Thooi clears them, and JuMp, ATTACKK and the Skill methods start
 * actions that Update times out. Hurt triggers, skill states and HealthPla calls follow the same
 * flag scheme as SmokePl, but local Mau is only set in Start. Touching a wall while airborne sets
 * dinh, which suspends directional movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Smokee : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// t1..t3 count seconds since each skill last fired; the Skill methods here do not compare them
    /// with max1..max3, so no cooldown is applied in this class.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3, t1, t2, t3, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    public float Mau, mauMax;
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
        // Uses < 0, so a shared HealthPla.Mau of exactly 0 does not set chet here.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        
            // Directional velocity applies only while hurt, dinh, die and sk2 are all clear; if L
            // and R are both set, R is assigned last and wins.
            if (!hurt && !dinh && !die && !sk2)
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
        // att stays true for MaxAttTimer seconds after ATTACKK; calling ATTACKK again meanwhile
        // does not restart attTimer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        if (sk1)
        {
            demSkil1+=Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        } else
        {
            demSkil1 = 0;
        }

        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        } else
        {
            demSkil2 = 0;
        }
         // Skill 3 zeroes jumpHigh, so JuMp and knockbacks that use it give no upward speed while
         // it runs; afterwards jumpHigh is forced back to 12.
         if (sk3)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3.5f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        } else
        {
            jumpHigh = 12;
            demSkil3 = 0;
        }
        // Both hurt timers can run together. The end of hurt2 clears hurt and die for both, but
        // the end of hurt1 clears them only if hurt2 is not still running.
        if (hurt1)
        {
            // The hurt timers here change no local Mau; only the HealthPla calls run.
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
        } if (hurt2)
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
    /// Runs before this frame's state changes, so the Animator gets each flag one frame late.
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
    /// The x-scale sign sets the facing that ATTACKK and SKK2 read. L and R stay set until Thooi,
    /// so pressing one direction after the other leaves both true.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);

        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.2f, 3.2f, 1);

        R = true;
    }
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// The second jump needs !ground, so a grounded press leaves one air jump available; doubleJump
    /// is cleared whenever Update sees ground.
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
    /// This push is overwritten by the next Update while L or R is set and directional movement is
    /// allowed.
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
    /// Needs ground, no hurt and no conflicting skill; on success it plays ce's AudioSource and
    /// restarts t1.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            ce.gameObject.GetComponent<AudioSource>().Play();
            sk1 = true;
           
        }

    }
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
    /// 0.1 s after Skill2, dashes at five times speed along the facing with vertical speed zeroed;
    /// Update skips directional movement while sk2 is set, so input does not overwrite the dash.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
    }
    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;        
        }
    }

    /// <summary>
    /// Tags and effects match SmokePl's triggers: hurt1 for danh1 and bay1, hurt2 for cau1, box1
    /// and kik1. Random.Range(1, 9) gives 1 to 8, so danh1 and cau1 set die with an upward push one
    /// time in eight, else push back at half speed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ds = Random.Range(1, 9);
            if (ds == 1)
            {
                die = true;
                // Standing right of the hitter pushes toward positive x: with speed 6, the die
                // case gives (6, jumpHigh) and a plain hit (3, 0).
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
            int ds = Random.Range(1, 9);
            if (ds == 1)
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
        // Skips triggers whose object has no SpriteRenderer.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Fires every physics step during overlap, so flags cleared by their timers are set again at
    /// once, and cau1 rerolls its one-in-eight die chance each step.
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
            int ds = Random.Range(1, 9);
            if (ds == 1)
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
    /// The last collision reported in a step decides dinh, so any non-wall contact can clear it
    /// while a wall is still touched; ground here is the value from the last Update.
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
    /// Leaving one wall clears dinh even if another is still touched, until the next stay call sets
    /// it again.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
