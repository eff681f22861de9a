/*
 * Drives a computer-controlled fighter. Each frame it waits out a three-second start delay, grows
 * skill cooldowns, turns toward the object tagged "pla", rolls random moves and attacks when a
 * linecast hits the mas layers. Update is the hub: it pushes state to the Animator through Aniim,
 * calls Movve only when no stun, knockdown, out-of-health state or skill 1 or 2 is active, and
 * ends skills and stuns when their timers pass. Trigger callbacks set the hurt flags and knockback
 * velocity, and Update's timers then drain health through HealthEne and clear those flags. speed
 * and jumpHigh double as state: they are zeroed during any skill and reset to 10 and 12 when it
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShankE : MonoBehaviour
{
    Rigidbody2D mybody;

    Animator myanim;
    /// <summary>
    /// Target whose x position sets facing; Start fills it from the first object tagged "pla".
    /// </summary>
    public GameObject plaa;

    /// <summary>
    /// Inspector values only hold until the first skill ends, which writes 10 and 12 back.
    /// Knockback and attack pushes scale with speed, so they are zero while a skill runs.
    /// </summary>
    public float speed, jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;

    /// <summary>
    /// Foot point for the 0.1-radius ground check against las; its AudioSource also plays for
    /// Skill2.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer, MaxAttTimer;


    /// <summary>
    /// Spawn point for the skill 1 projectile; its AudioSource plays for skills 1 and 3.
    /// </summary>
    public Transform ban;
    public GameObject skil1;
    /// <summary>
    /// Active-skill flags, each cleared by Update once its demSkil counter passes one second.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1 to t3 grow every frame and reset to 0 on use; Movve offers a skill only once its t
    /// reaches the matching max.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt blocks movement, attacks and new skills; hurt1 is the light stun and hurt2 the heavy
    /// one, each with its own timer.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// Stun lengths in seconds, compared against ht1 and ht2.
    /// </summary>
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die is a temporary knockdown cleared with the stun; chet is set once the shared
    /// HealthEne.Mau is at or below zero, and nothing here clears it.
    /// </summary>
    public bool die;
    public bool chet;
    public float Mau, mauMax;

    /// <summary>
    /// Seconds since Start, capped just past 3; movement stays off until it exceeds 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// stat and attt are the two ends of the attack sight line, tested against the mas layers.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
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
        // Adding stops once demm is at or above 3, so it settles between 3 and 3 plus one frame's
        // time.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // Health is read from HealthEne's shared Mau, not from this object's own Mau field.
        if(HealthEne.Mau<=0)
        {
            chet = true;

        }
        // Skill 3 is not in this chain, so Movve still runs during it, but with speed and jumpHigh
        // at 0 its walks and jumps set zero velocity.
        if(hurt == false&& demm>3)
        {
            if (chet == false)
            {
                if (die == false)
                {
                    if (sk2 == false)
                    {
                        if (sk1 == false)
                        {
                            Movve();
                        }
                    }
                }
            }
        }

        // This is computed after Movve, so Movve and Jumpp see the ground value from the previous
        // frame.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new delayed coroutine starts every frame, so the scale applied at any moment reflects
        // which side of the target this object was on half a second earlier. Equal x picks the
        // positive scale.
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

        // While hurt or in skill 1 or 2, the linecast is skipped and sightAtt keeps its last
        // value, so an attack already running carries on during skill 1, but not while hurt, out of
        // health (chet) or in skill 2.
        if (hurt == false)
            if (sk1 == false)
                if (sk2 == false)
                {
                    Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
                    sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
                }
        if (sightAtt==true && hurt==false && chet==false && sk2==false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        // Example at 50 frames per second: demSkil1 gains 0.02 each frame and first exceeds 1
        // after about 51 frames, when movement values are restored and the skill ends.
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
            // Clearing the counter here means the next skill 1 always counts its second from zero.
            demSkil1 = 0;
        }

        if (sk2 == true)
        {

            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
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

        if (sk3 == true)
        {

            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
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

        // While the light stun lasts, this drains one unit of Mau per second and calls
        // HealthEne.TruMau once per frame, so the number of calls depends on frame rate.
        if(hurt1==true)
        {
            Mau -=  Time.deltaTime;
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

        // The heavy stun drains twice as fast; with hu2 at 1.5 it costs about 3 Mau. Both stuns
        // can run at once and then both drain.
        if (hurt2==true)
        {
            Mau -= 2*Time.deltaTime;
            HealthEne.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                // Ending this timer clears hurt, the knockdown and the stone pose, even if the
                // light timer is still running. The light one leaves them to a running heavy stun.
                myanim.SetBool("stone", false);
                die =false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;

            }
        }
    }

    /// <summary>
    /// After half a second, sets a negative x scale, which Movve and Attackk read as facing the
    /// negative x direction; the 3.2 magnitude overrides any other scale.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
    }
    /// <summary>
    /// Copies the flags and horizontal speed to Animator parameters; it runs before this frame's
    /// ground check and state changes, so the Animator sees last frame's values.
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
        // Random.Range with int arguments excludes the upper bound, so a is 1 to 99: 1 to 10 walk
        // in the facing direction, 11 to 14 stop on the ground, and 20, 30, 40 and 80 try skills
        // 1, 2, 3 and a jump, each about a 1 in 99 chance per frame.
        int a = Random.Range(1, 100);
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
            if (a == 20)
            {
                if (t1 >= max1)
                {
                    // Skills 1 and 3 first zero horizontal velocity; skill 2 keeps whatever
                    // velocity it has.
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
    /// On the ground both branches run and set the same upward velocity, using up doubleJump. In
    /// the air a call jumps only while doubleJump is still false, and Update clears it on every
    /// grounded frame.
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
    /// Sets att and nudges forward at a quarter of speed, 2.5 when speed is 10. Update calls it
    /// every frame the sight line hits and clears att otherwise.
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
    /// Requires ground, no stun and neither skill 2 nor skill 3; it plays the sound, restarts the
    /// cooldown and queues the projectile.
    /// </summary>
    public void Skill1()
    {
        if (ground == true)
        {
            if (hurt == false)
            {
                if (sk2 == false)
                {
                    if (sk3 == false)
                    {
                        ban.gameObject.GetComponent<AudioSource>().Play();
                        t1 = 0;

                        sk1 = true;
                        StartCoroutine(SKK1());
                    }
                }
            }
        }
    }
    /// <summary>
    /// After 0.1 s the shot is dropped if a stun or knockdown began meanwhile; otherwise a skil1
    /// copy spawns at ban moving 30 units per second the way this object faces, with its x scale
    /// mirrored when facing negative.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);

        if (hurt == false)
        {
            if (die == false)
            {
                GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);

                if (transform.localScale.x < 0)
                {
                    BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-30, 0);
                    float a = BanClone.transform.localScale.x;
                    a = -a;
                    BanClone.transform.localScale = new Vector3(a, BanClone.transform.localScale.y, 1);
                }
                else
                {
                    BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);

                }
            }

        }
    }
    /// <summary>
    /// Starts the one-second skill 2 freeze. It spawns nothing, and while sk2 is set Update skips
    /// both movement and attacks.
    /// </summary>
    public void Skill2()
    {
        if (ground == true)
        {
            if (hurt == false)
            {
                if (sk3 == false)
                {
                    if (sk1 == false)
                    {
                        t2 = 0;
                        sk2 = true;
                        ce.gameObject.GetComponent<AudioSource>().Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only sets the flag and cooldown. The attack check still runs during skill 3, but moves
    /// nothing since speed is 0.
    /// </summary>
    public void Skill3()
    {
        if (ground == true)
        {
            if (hurt == false)
            {
                if (sk1 == false)
                {
                    if (sk2 == false)
                    {
                        ban.gameObject.GetComponent<AudioSource>().Play();
                        t3 = 0;



                        sk3 = true;

                    }
                }
            }
        }
    }
    /// <summary>
    /// Each tag maps to a stun kind: "danh" gives the light stun and "cau" the heavy one, each with
    /// a 1 in 8 knockdown since Random.Range(1, 9) yields 1 to 8. "box", "bay" and "kik" always
    /// knock down. The knockback sign compares x with the collider's, pushing away from it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1,9);
            if (a==1)
            {
           
                    die = true;
                    if (transform.position.x>col.transform.position.x)
                    {
                        // A knockdown launches away at full speed and jumpHigh, for example (10,
                        // 12) when hit from the left.
                        mybody.velocity=new Vector2(speed,jumpHigh);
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
                    // A plain hit slides away at half speed with vertical velocity zeroed.
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2,0);
                }
            }
        }
        if (col.tag == "cau")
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

        if (col.tag == "box")
        {
            // Sets the heavy stun and knockdown without changing velocity.
            hurt = true;
            hurt2 = true;
            die = true;

        }

        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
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
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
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

        // Entering colliders without a SpriteRenderer are skipped by this check.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on each physics step while overlapping, so these flags are set again for as long as
    /// contact lasts. A stun timer that runs out mid-contact restarts from zero on the next step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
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



        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // Lifts straight up at a quarter of jumpHigh, 3 when jumpHigh is 12.
            mybody.velocity = new Vector2(0, jumpHigh / 4);

        }
        // The 1 in 8 knockdown is rolled again on every step of contact, so a long overlap makes a
        // knockdown very likely.
        if (col.tag == "cau")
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
}
