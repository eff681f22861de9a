/*
 * Runs the player character that Control14 drives through public input calls. Each Update grows
 * the cooldown counters that Control14 checks, reads the shared HealthPla.Mau, feeds the Animator
 * and applies steering unless stunned or stuck on a wall. It then runs the attack, skill 1, skill
 * 3 and stun timers. Trigger callbacks map collider tags to stun flags and knockback, and
 * collision callbacks track wall contact. Skill 1 and skill 2 act after short delays through
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dof : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public GameObject skil2;
    public bool sk1;
    /// <summary>
    /// Set by Skill3; while true, jumpHigh is 0 for just over 4 seconds.
    /// </summary>
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// t1–t3 grow every frame and are set to zero when a skill fires. Control14 compares them with
    /// max1–max3 to show the skill buttons.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    public bool dinh;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float Mau, mauMax;
    // Use this for initialization
    void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Cuoi plays the AudioSource on ce's object one second after start.
        StartCoroutine(Cuoi());

    }
    IEnumerator Cuoi()
    {
        yield return new WaitForSeconds(1);
        ce.gameObject.GetComponent<AudioSource>().Play();
    }
    // Update is called once per frame
    void Update()
    {


        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        // The ground value from this 0.1-radius probe is also what JuMp and the skill checks see
        // until the next Update.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Stun, wall contact or die leave the current velocity to physics, so knockback is not
        // overwritten by steering.
        if (!hurt && !dinh && !die)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if (ground == true)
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
        // Skill 1 lasts just over 0.5 s. Here it only feeds the Animator and blocks Skill2 and
        // Skill3; speed is never changed by it.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        } else
        {
            demSkil1 = 0f;
        }
        // jumpHigh is reassigned every frame: 0 during skill 3, 12 otherwise, replacing any
        // Inspector value. During skill 3 JuMp adds no lift, and a die knockback from danh1 or
        // cau1 has no upward part.
        if (sk3 == true)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            jumpHigh = 12;
            demSkil3 = 0f;
        }
        // TruMau is called once per frame. The heavy timer's end clears hurt, die and the stone
        // pose; the light timer's end clears them only if no heavy stun is still running.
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
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }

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
    /// <summary>
    /// Clears both steering flags and zeroes horizontal velocity immediately.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// A call gives either a ground jump or, once per flight, an air jump. Update clears doubleJump
    /// on landing.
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
    /// att runs for MaxAttTimer seconds, and the call pushes speed/4 in the facing direction.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        } else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }

    }
    /// <summary>
    /// sk3 must be false here, so jumpHigh is 12 from the last Update. The character launches
    /// straight up, and 0.1 s later SKK1 replaces that velocity with a dash.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false)
        {
            t1 = 0;
            
            sk1 = true;
            StartCoroutine(SKK1());
            mybody.velocity = new Vector2(0, jumpHigh);
        }
    }
    /// <summary>
    /// The dash is speed * 5 in the facing direction with vertical velocity 0, e.g. 50 when speed
    /// is 10. It happens even if a hit arrived during the delay.
    /// </summary>
    IEnumerator SKK1()
    {
        
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        } else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }



    }
    /// <summary>
    /// Refused while skill 1 or skill 3 runs, as well as when airborne or hurt.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
           
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.1 s this spawns skil2 at ce's position unless chet is set. The clone keeps the
    /// prefab's scale whatever the facing.
    /// </summary>
    IEnumerator SKK2()
    {


        yield return new WaitForSeconds(0.1f);
        if (chet == false)
        {
            Instantiate(skil2, ce.transform.position, Quaternion.identity);
        }



    }
    /// <summary>
    /// Calling this again while skill 3 runs resets t3 but not demSkil3, so the 4-second window is
    /// not extended.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false)
        {
            t3 = 0;
            sk3 = true;
           
        }
    }
    /// <summary>
    /// Tags map to the same stuns as in Crocodil: danh1 and bay1 give the light stun, the others
    /// the heavy one. danh1 also plays this object's AudioSource.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    // With speed 10 and jumpHigh 12 the push is (10, 12) away from the hitter.
                    // During skill 3 it becomes (10, 0).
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
            // Integer Random.Range gives 1 to 8, so die here has a 1-in-8 chance.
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
        // The stone pose depends on the collider's sorting layer, not its tag, and lasts until a
        // stun timer clears it.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Called on every physics step of overlap, so each stun restarts as soon as its timer ends
    /// while contact lasts. cau1 rolls its 1-in-8 die chance again each step.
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
            // len1 sets an upward velocity of 3 on every step of contact.
            mybody.velocity = new Vector2(0, 3);
        }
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
    /// With several contacts, the last call in a step decides dinh. A non-wall contact or being
    /// grounded clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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
    /// <summary>
    /// Leaving a wall clears dinh even in mid-air.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
} 
