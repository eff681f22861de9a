/*
 * Runs a character that acts by itself through random choices once a start delay of about three
 * seconds has passed. Update counts the cooldown and skill timers, copies state flags to the
 * Animator, picks a random action through Movve, turns toward the object tagged "pla", and attacks
 * whenever a line cast from stat to attt hits the mas layers. Trigger callbacks set hurt flags
 * from the other collider's tag. Update then drains Mau and calls HealthEne each frame until the
 * hu1 or hu2 time runs out. While hurt, knocked down (die), dead (chet) or in a skill, Movve is
 * skipped.
 */
using UnityEngine;
using System.Collections;

public class PeronaE : MonoBehaviour
{
    public GameObject plaa;
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public Transform ck;
    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// demSkil1..3 measure how long the current skill has run, because Update ends each skill by
    /// elapsed time.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// t1..t3 are seconds since each skill was last started, and Movve only picks a skill once its
    /// t has reached the matching max.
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
    /// <summary>
    /// hu1 and hu2 are the lengths in seconds of the light (hurt1) and heavy (hurt2) hurt states,
    /// and ht1 and ht2 count the time spent in them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;

    /// <summary>
    /// demm counts up from 0 at start and stops growing once it reaches 3. Movve may only run after
    /// it has passed 3.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;

    public LayerMask mas;
    // Use this for initialization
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
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Aniim runs before this frame's state changes, so the Animator gets the flags as the
        // previous frame and any trigger callbacks since then left them.
        Aniim();
        // chet follows the static HealthEne.Mau, not this object's own Mau, and nothing here
        // clears it again.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !sk3)
        {
            Movve();
            
        }

        // Grounded means a circle of radius 0.1 around ce overlaps a collider on the las layers.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame and each one sets the facing half a second later, so
        // the facing follows where this object stood relative to plaa 0.5 seconds earlier. The x
        // scale becomes -3 when it was right of plaa and 3 otherwise.
        if (transform.position.x > plaa.transform.position.x)
        {

            StartCoroutine(XOOay1());

        }
        else
        {
            StartCoroutine(XOOay2());

        }


        // Clearing doubleJump whenever ground is found gives Jumpp one more jump once airborne.
        if (ground)
        {
            doubleJump = false;
        }

        
            // The sight line is refreshed only when not hurt and no skill runs. Otherwise the last
            // result stays and Attackk keeps being called during a skill, but not while hurt or
            // once chet is set.
            if (!hurt&&!sk1&&!sk2&&!sk3)
            {
                Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
                sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);

            }

            // Attackk runs every frame while the line hits and neither hurt nor chet is set,
            // repeating the quarter-speed lunge.
            if (sightAtt && !hurt && !chet)
            {
                Attackk();
                
            }
            else
            {
                // att is cleared only here, so the attack flag drops on the first frame the line
                // stops hitting or a hurt or chet state begins.
                att = false;
            }
        

        // Each skill lasts a fixed time from the frame Update first sees its flag: just over 0.6,
        // 0.7 and 1.3 seconds for sk1, sk2 and sk3. While a flag is off, its counter is held at 0
        // so the next use starts from zero.
        if (sk1)
        {
            
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.6f)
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
            if (demSkil2 > 0.7f)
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
            if (demSkil3 > 1.3f)
            {
                demSkil3 = 0;
                sk3 = false;
            }

        }
        else
        {
            demSkil3 = 0;
        }

        // Light hurt drains Mau at 1 per second and calls HealthEne.TruMau every frame. A new hit
        // during hurt1 does not reset ht1, so the state still ends hu1 seconds after it began.
        // When it ends, hurt, die and stone are cleared only if hurt2 is not still running, so a
        // heavy hit keeps the character down.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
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
        // Heavy hurt drains Mau at 2 per second and calls HealthEne.TruNhiuMau every frame. When
        // it ends it clears hurt, die and stone regardless of hurt1, which can keep draining
        // afterwards with hurt already false.
        if (hurt2)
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
    }

    /// <summary>
    /// The sign of the x scale is the facing that Movve, Attackk and SKK1 read through
    /// localScale.x.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3f, 3f, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3f, 3f, 1);
    }


    /// <summary>
    /// speed is sent as the absolute horizontal velocity, so the Animator cannot tell left from
    /// right.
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
        // With int arguments Random.Range excludes the upper bound, so a is 1 to 149 and each
        // single value comes up once in 149 frames on average. Values 1 to 10 walk forward, 11 to
        // 14 stop when grounded, 80 jumps, and 20, 30 and 40 try Skill1, Skill2 and Skill3 once
        // that cooldown has passed. Any other value keeps the current velocity.
        int a = Random.Range(1, 150);

        if (!hurt)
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
            if (a > 10 && a < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)
            {
                Jumpp();
            }
            if (a == 20 && t1 >= max1)
            {
                // The stop happens even if Skill1's own checks then refuse to start the skill.
                // Skill2 keeps the current velocity.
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
    /// On the ground both branches run, so a ground jump also sets doubleJump, and any later frame
    /// that still finds ground clears it again. In the air with doubleJump false, the second branch
    /// alone gives one extra jump.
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
    /// Starting a skill resets its cooldown t. Each Skill method needs ground and no hurt state,
    /// and refuses while either of the other two skills runs.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            sk1 = true;

            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns skil1 three times at ban, at 0.2, 0.4 and 0.6 seconds, reading ban's position each
    /// time. Each copy has its x scale negated when facing left. The coroutine keeps running even
    /// if the character is hit.
    /// </summary>
    IEnumerator SKK1()
    {

        yield return new WaitForSeconds(0.2f);
        GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float xS1 = BanClone.transform.localScale.x;
            xS1 = -xS1;
            BanClone.transform.localScale = new Vector3(xS1, BanClone.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanClone1 = Instantiate(skil1, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float xS1 = BanClone1.transform.localScale.x;
            xS1 = -xS1;
            BanClone1.transform.localScale = new Vector3(xS1, BanClone1.transform.localScale.y, 1);
        }


        yield return new WaitForSeconds(0.2f);
        GameObject BanClone2 = Instantiate(skil1, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float xS1 = BanClone2.transform.localScale.x;
            xS1 = -xS1;
            BanClone2.transform.localScale = new Vector3(xS1, BanClone2.transform.localScale.y, 1);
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
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        // Only x comes from ban. y and z are the prefab's own, so the effect appears at the same
        // height whatever the character's height.
        Instantiate(skil2, new Vector3(ban.transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
    }

    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            t3 = 0;
            sk3 = true;

            StartCoroutine(SKK3());

        }
    }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        // Uses the same placement rule as SKK2, but takes x from ck.
        Instantiate(skil3, new Vector3(ck.transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
    }

    /// <summary>
    /// Each hit tag sets hurt plus one state: danh and bay set the light hurt1, and cau, box and
    /// kik set the heavy hurt2. Random.Range(1, 9) gives 1 to 8, so danh and cau knock the
    /// character down with a 1 in 8 chance, throwing it away from the collider at speed and
    /// jumpHigh. Otherwise it is pushed away at half speed with vertical speed 0.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only danh plays a sound, which needs an AudioSource on this object.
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
        // box knocks down without changing velocity. bay and kik always knock down and throw at a
        // fixed horizontal 10 instead of speed.
        if (col.tag == "box")
        {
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
        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            // The stone flag is cleared only when a hurt state ends in Update.
            myanim.SetBool("stone", true);
        }
    }

    /// <summary>
    /// These run every physics step while overlapping. box, giu and len restart their hurt state as
    /// soon as Update ends it, and cau rolls its 1 in 8 knockdown again each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
        if (col.tag == "giu")
        {
            // giu holds the character in heavy hurt without setting die and without changing
            // velocity.
            hurt = true;
            hurt2 = true;

        }
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // The upward velocity of 3 is set again each step, lifting the character for as long
            // as it overlaps.
            mybody.velocity = new Vector2(0, 3);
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
    }
}
