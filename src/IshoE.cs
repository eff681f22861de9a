/*
 * Drives an AI copy of the fighter that faces and fights the GameObject tagged "pla". Update first
 * waits about three seconds. After that it calls Movve each frame, which draws a random number to
 * pick walking, stopping, jumping or a skill that is off cooldown. A linecast from stat to attt
 * makes the fighter attack whenever something on mas lies in between. Skill timelines and hurt
 * timers work as in the player fighter, but this class reacts to the tags without the "1" suffix.
 * It also lowers its own Mau and calls the static HealthEne.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IshoE : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Found once in Start by the "pla" tag. Update reads its position every frame to decide
    /// facing, so such an object must exist when Start runs.
    /// </summary>
    public GameObject plaa;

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
    public Transform Tha;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;
    public GameObject vong;

    /// <summary>
    /// These count seconds since each skill was last used. Movve starts a skill only once its
    /// counter reaches max1, max2 or max3.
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
    /// This is the startup delay. It grows only while below 3, and Movve is allowed once it passes
    /// 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// stat and attt are the ends of the attack sight line, and mas selects which layers count as a
    /// target.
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

    void Update()
    {
        // Once demm reaches 3 it stops increasing, so it cannot grow without limit over a long
        // match.
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        Aniim();
        // Death is read from HealthEne.Mau, not from this object's own Mau field, and a value of
        // exactly 0 already counts.
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs only after the delay and while the fighter is free, so a hurt or knocked-down
        // fighter keeps whatever velocity the hit gave it.
        if (!hurt && demm >3 && !chet && !die)
        {
            Movve();
        }
        

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        
        // This starts a new coroutine every frame, and each one sets facing after 0.5 seconds. The
        // fighter therefore turns to where the player was half a second earlier. If the player
        // crosses over at one moment, the fighter turns half a second later.
        if(transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }
        if (ground)
        {
            doubleJump = false;
        }

        // The sight line is frozen while hurt or using a skill. sightAtt keeps its last value
        // then, but Attackk waits until the fighter is free again.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // This runs after Movve, so the attack lunge overrides any walk chosen this frame. att
        // follows sightAtt while the fighter is not hurt, knocked down, dead or in a skill.
        if (sightAtt && !hurt && !chet && !die && !sk1 && !sk2 && !sk3)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        // This is the same 0.5-second skill timer as the player fighter.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // As in the player fighter, speed and jumpHigh end up at exactly 10 and 12 once Skill2
        // finishes.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
            {
                demSkil2 = 0;
                speed = 10;
                jumpHigh = 12;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Physics returns 3 seconds after Skill3 starts, undoing the kinematic freeze that SKK3
        // applies at 0.7 seconds.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3f)
            {
                mybody.isKinematic = false;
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
        // Besides calling HealthEne, this lowers Mau by one unit per second of hurt1. hurt2 below
        // lowers it by two per second. For example, 1.5 seconds of hurt2 removes 3.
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
        if (hurt2)
        {
            Mau -= Time.deltaTime * 2;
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
    /// XOOay1 faces left (negative x scale) and XOOay2 faces right. They are started from Update by
    /// the player's relative position.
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
    /// Random.Range(1, 150) gives a whole number from 1 to 149, once per frame. Values 1 to 10 walk
    /// forward (about 6.7% of frames), 11 to 14 stop when grounded, 80 jumps, and 20, 30 and 40 try
    /// the three skills. Every other value leaves the velocity as it was.
    /// </summary>
    private void Movve()
    {
        int ce;
        ce = Random.Range(1, 150);
        if (!hurt)
        {
            
            
            
                if (ce >= 1 && ce <= 10)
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
                if (ce > 10 && ce < 15 && ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
                if (ce == 80)
                {
                    Jumpp();
                }
                // The x velocity is zeroed before Skill1 is asked. So if Skill1's own checks
                // refuse, for example in the air, the fighter still stops.
                if (ce == 20)
                {
                    if (t1 >= max1)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                        Skill1();
                    }
                }
                if (ce == 30)
                {
                    if (t2 >= max2)
                    {
                        Skill2();
                    }
                }
                if (ce == 40)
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
    /// Unlike the player's jump, the air-jump branch does not require being airborne. A grounded
    /// call therefore also sets doubleJump, but Update clears it again while ground holds.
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
    /// <summary>
    /// This is called every frame while the sight line hits. It keeps the attack animation on and
    /// keeps pushing forward at a quarter of speed.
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
    /// The guards, sound and cooldown reset match the player version. Movve checks t1 against max1
    /// before calling this.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            ce.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// After 0.3 seconds this spawns the projectile at ban, mirrored when facing left. It is
    /// skipped if the fighter was hurt or knocked down meanwhile.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        if (!hurt && !die && !chet)
        {
            GameObject BanClone = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float s;
                s = BanClone.transform.localScale.x;
                s = -s;
                BanClone.transform.localScale = new Vector3(s, BanClone.transform.localScale.y, 1);
            }
        }

    }

    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            ce.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// The spawn takes this fighter's x and the prefab's y and z.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);
        Instantiate(skil2, new Vector3(transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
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
    /// <summary>
    /// This is the same timeline as the player version: rise at 0.3 seconds, freeze and spawn vong
    /// at 0.7, spawn skil3 at Tha at 1.2.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.3f);
        mybody.velocity = new Vector2(0, 18);
        yield return new WaitForSeconds(0.4f);

        mybody.isKinematic = true;
        mybody.velocity = Vector2.zero;
        Instantiate(vong, new Vector3(transform.position.x, transform.position.y, vong.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.5f);
        Instantiate(skil3, Tha.transform.position, Quaternion.identity);
    }

    //-----------------------------------Hurt------------------------------------------------//
    void OnTriggerEnter2D(Collider2D col)
    {
        // These are the enemy's counterparts of the player's "danh1" and similar tags. A draw from
        // 1 to 8 gives a 1-in-8 full knockback, and otherwise a half-speed push away from the
        // collider.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int k;
            k = Random.Range(1, 9);
            if (k == 1)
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
            int k;
            k = Random.Range(1, 9);
            if (k == 1)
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
        // This knocks the fighter down without changing its velocity.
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
        // A collider on the "stone" sorting layer turns on the stone pose until a hurt timer
        // clears it.
        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName== "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// These repeat every physics step while overlapping, so the hurt flags cannot lapse during
    /// contact. For "cau" the 1-in-8 knockdown roll also repeats each step.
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
            hurt = true;
            hurt2 = true;
        }
        // Knocks the fighter down and reapplies a slow upward drift of 3 units per second on every
        // step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int k;
            k = Random.Range(1, 9);
            if (k == 1)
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
