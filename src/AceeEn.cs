/*
 * Drives an AI-controlled fighter. Each frame, Update advances the skill and cooldown timers and
 * rolls a random action through Movve. It attacks when a linecast from stat to attt hits the mas
 * layers, and turns toward the object tagged "pla" half a second late. Trigger contacts set hurt
 * plus one of two stun flags, hurt1 or hurt2, which Update counts down against hu1 and hu2 while
 * calling into HealthEne. The three skills exclude one another, end after fixed durations in
 * Update, and two of them spawn prefabs from coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AceeEn : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Facing target, looked up once in Start by the "pla" tag. Update reads its position every
    /// frame without a null check, so such an object has to exist when Start runs and stay alive.
    /// </summary>
    public GameObject plaa;
    /// <summary>
    /// Update overwrites speed and jumpHigh every frame: 10 and 12 normally, 0 and 0 while skill 3
    /// runs. Values set elsewhere therefore last at most one frame.
    /// </summary>
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    /// <summary>
    /// Recomputed each frame by an overlap circle of radius 0.1 at ce against the las layers. It
    /// gates jumps, skill starts and the stop roll in Movve.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground probe point; its GameObject also carries the AudioSource that Skill1 plays.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Spawn point for the skill 2 and skill 3 projectiles.
    /// </summary>
    public Transform ban;

    public GameObject Vong;
    public GameObject cau;
    public GameObject skil2;

    /// <summary>
    /// At most one of these is set at a time, because each SkillN refuses to start while another is
    /// on. Update clears them after 2, 1.5 and 2 seconds.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    /// <summary>
    /// Time spent in the current skill, held at 0 whenever that skill is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill last started. Movve calls a skill only once its value reaches the
    /// matching max1..max3; for example, max2 = 5 lets skill 2 fire again 5 s after its last start.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// While hurt is set, Movve, attacks and new skills are blocked. Only the stun timers in Update
    /// and the trigger handlers change it.
    /// </summary>
    public bool hurt;
    /// <summary>
    /// Two stun timers that run for hu1 and hu2 seconds; when both run, hurt2 decides when hurt
    /// clears.
    /// </summary>
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// Set by knockdown hits. It blocks Movve and cancels the delayed skill 2 spawn, and it is
    /// cleared by the stun timers.
    /// </summary>
    public bool die;

    /// <summary>
    /// Latched once HealthEne.Mau drops to 0 or below; nothing in this class clears it.
    /// </summary>
    public bool chet;
    public float Mau;
    public float mauMax;


    /// <summary>
    /// Startup delay: Movve stays off until this passes 3 seconds.
    /// </summary>
    public float demm;




    /// <summary>
    /// Endpoints of the sight linecast that starts attacks when it hits the mas layers.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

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
        // Counting stops on the first frame past 3; for example, 2.99 + 0.02 leaves 3.01 for good,
        // so the Movve gate below stays open afterwards.
        if(demm<3)
        {
            demm += Time.deltaTime;
        }
        

        // These cooldown timers grow without bound; only a successful skill start sets one back to
        // 0.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();

        if(HealthEne.Mau<=0)
        {
            chet = true;
        }
        // sk1 is absent from this gate, so random movement keeps running during skill 1 but not
        // during skills 2 and 3.
        if (hurt == false && demm > 3&& chet == false&&die==false&&sk2==false&&sk3==false)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // An x scale of -3 faces left and 3 faces right, and Movve and Attackk push along that
        // sign, so standing right of the target turns the fighter toward it. A coroutine starts
        // every frame and each applies its flip 0.5 s later, so facing trails the target by half a
        // second.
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
        // sightAtt is refreshed only when the fighter is not hurt and not in a skill. Otherwise it
        // keeps its last value; Attackk keeps running from it during a skill, but not while hurt
        // or out of health (chet).
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attackk pushes the body forward on every frame this holds. Otherwise att is cleared, and
        // Aniim passes false on the next frame.
        if (sightAtt == true && chet == false && hurt == false)
        {

            Attackk();

        }
        else
        {
            att = false;
        }




        // Skill 1 ends on the first frame demSkil1 exceeds 2 s; the timer then stays at 0 until
        // the next use.
        if (sk1 == true)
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

        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // During skill 3, Movve, Attackk, jumps and speed-based knockback all read these zeroed
        // values, so the fighter stays in place. When it ends, the values return to the fixed 10
        // and 12.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            speed = 10;
            jumpHigh = 12;
            demSkil3 = 0;
        }



        // HealthEne.TruMau is called once per frame for as long as hurt1 stays set. A new hit does
        // not reset ht1, so repeated hits inside the window do not lengthen it.
        if (hurt1 == true)
        {
            HealthEne.TruMau();
           
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // If the hurt2 stun is still running, hurt, die and the stone animation stay on
                // until it ends.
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
        // This timer clears hurt and die without checking hurt1, even if that timer is still
        // counting.
        if (hurt2 == true)
        {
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
    /// Waits 0.5 s, then faces left with x scale -3. Projectiles spawned later are mirrored from
    /// this sign.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }
    /// <summary>
    /// Same as XOOay1, but faces right with x scale 3.
    /// </summary>
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3, 3, 1);
    }

    /// <summary>
    /// Runs near the start of Update, so the flags it copies mostly hold last frame's values. The
    /// speed parameter is the absolute horizontal velocity, so both directions read the same.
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
    /// Rolls an integer from 1 to 149, since Range excludes the upper bound. Results 1-10 walk
    /// forward (10 in 149), 11-14 stop if grounded, 80 jumps, and 20, 30 and 40 try skills 1, 2 and
    /// 3 once their cooldown is up; any other value does nothing. The roll happens every frame, so
    /// action rates rise with frame rate.
    /// </summary>
    void Movve()
    {
        int so = UnityEngine.Random.Range(1, 150);

        
            if (hurt == false)
            {

                if (so >= 1 && so <= 10)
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
                if (so > 10 && so < 15)
                {
                    if (ground == true)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                    }
                }
                if (so == 80)
                {
                    Jumpp();
                }

                if (so == 20)
                {
                    if (t1 >= max1)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                        Skill1();
                    }
                }
                if (so == 30)
                {
                    if (t2 >= max2)
                    {
                        Skill2();
                    }
                }
                if (so == 40)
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
    /// A grounded call sets vertical speed and also spends doubleJump. While airborne, one call is
    /// allowed until Update sees ground again and clears doubleJump.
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
    /// Drifts forward at a quarter of speed: 2.5 with speed 10, or 0 during skill 3.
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
    /// Checks ground, hurt and the other two skills but not t1; Movve makes the cooldown test
    /// before calling.
    /// </summary>
    public void Skill1()
    {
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
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.3 s, spawns skil2 at ban's x with the prefab's own y and z, then mirrors its x scale
    /// when facing left. The spawn is skipped if hurt, die or chet became true during the wait.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone2 = (GameObject)Instantiate(skil2, new Vector3(ban.transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float Nuu = BanClone2.transform.localScale.x;
                Nuu = -Nuu;
                BanClone2.transform.localScale = new Vector3(Nuu, BanClone2.transform.localScale.y, 1);
            }
        }
    }
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Spawns Vong at once at the fighter's x with the prefab's y and z, then after 0.4 s spawns
    /// cau at ban's x and y. Unlike SKK2, it does not check hurt or chet after waiting.
    /// </summary>
    IEnumerator SKK3()
    {
        Instantiate(Vong, new Vector3(transform.position.x, Vong.transform.position.y, Vong.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.4f);
        GameObject BanClone2 = (GameObject)Instantiate(cau, new Vector3(ban.transform.position.x, ban.transform.position.y, cau.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float Nuu = BanClone2.transform.localScale.x;
            Nuu = -Nuu;
            BanClone2.transform.localScale = new Vector3(Nuu, BanClone2.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Every tag sets hurt plus one stun timer. For "danh" and "cau", Range(1, 9) yields 1 to 8,
    /// giving a 1 in 8 chance of a knockdown: die is set and the body is launched away at speed and
    /// jumpHigh. Otherwise the fighter slides away at half speed with vertical velocity zeroed.
    /// Away means +x when the fighter is right of the collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int so = UnityEngine.Random.Range(1, 9);
            if (so == 1)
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



        if(col.tag=="cau")
        {
            hurt = true;
            hurt2 = true;
            int so = UnityEngine.Random.Range(1, 9);
            if (so == 1)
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

        // No knockback here, unlike the other tags.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Knockback uses a fixed 10, so it still pushes sideways during skill 3 when speed is 0.
        // The upward part is jumpHigh, which is 0 then.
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
            // The stone parameter is turned off only when a stun timer finishes in Update.
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step while the overlap lasts, so these tags keep re-setting the stun
    /// flags. A timer that expires is set again on the next step, and the fighter stays hurt until
    /// contact ends. For "cau", the 1 in 8 knockdown roll repeats on each step.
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
            // Pins the body to a slow upward velocity of 3 on every step of contact.
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int so = UnityEngine.Random.Range(1, 9);
            if (so == 1)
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
