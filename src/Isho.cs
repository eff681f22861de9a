/*
 * Runs one side-scrolling fighter whose inputs come from outside calls. Left, Right, Thooi, JuMp,
 * ATTACKK and Skill1 to Skill3 only set flags or velocities. Update then runs the per-frame work:
 * it checks for ground, applies walking, and counts down how long the attack, each skill and each
 * hurt state last. It also pushes the flags into the Animator through Aniim. The trigger and
 * collision handlers set the hurt and knockdown flags by collider tag, and Update clears them
 * again through its timers. Health lives in the static HealthPla, which Update reads and whose
 * damage methods it calls every frame while hurt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Isho : MonoBehaviour
{
    /// <summary>
    /// Both are fetched from this GameObject in Start, and every other method uses them, so the
    /// object needs a Rigidbody2D and an Animator.
    /// </summary>
    Rigidbody2D mybody;
    Animator myanim;

    public float speed;
    public float jumpHigh;

    /// <summary>
    /// These are held-direction flags. Left and Right set them and only Thooi clears them, so
    /// Update keeps re-applying walk speed every frame until Thooi is called.
    /// </summary>
    bool R;
    bool L;

    /// <summary>
    /// Update recomputes this every frame from a circle of radius 0.1 at ce, tested against the
    /// layers in las.
    /// </summary>
    public bool ground;
    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// att stays true until attTimer passes MaxAttTimer in Update. Nothing else here clears it.
    /// </summary>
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
    /// These count seconds since each skill was last started, and Skill1, Skill2 and Skill3 reset
    /// them to zero.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the general stun that blocks walking and skills. hurt1 and hurt2 are two damage
    /// tiers that last hu1 and hu2 seconds, measured by ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die is a temporary knockdown that the hurt timers clear. chet is set once HealthPla.Mau
    /// drops below zero, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;

    /// <summary>
    /// True while touching a wall in the air. It blocks walking so the fighter does not stick to
    /// the wall.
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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // The test is strictly below zero, so a health of exactly 0 does not set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }

        // This runs before ground is recomputed, so the Animator gets the previous frame's ground
        // value.
        Aniim();

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Walking changes only the x velocity. R is checked after L, so if both flags are set the
        // fighter walks right.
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

        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // Skill1 lasts just over 0.5 seconds. The else branch keeps the counter at zero so the
        // next use starts fresh.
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
        // For one second this forces speed and jumpHigh to 0 every frame, then sets them to the
        // fixed values 10 and 12. For example, an inspector speed of 8 becomes 10 after the first
        // Skill2.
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
        // Skill3 lasts 3 seconds. Ending it also turns physics back on after SKK3 made the body
        // kinematic.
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
        // HealthPla.TruMau runs once per frame for the whole hurt1 period. When hurt1 ends it
        // clears hurt, die and the stone pose only if hurt2 is not also running, so the longer
        // tier keeps the fighter stunned.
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
    /// Copies the state flags into Animator parameters each frame. The speed parameter is the
    /// absolute x velocity, so walking either way counts the same.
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
    /// The sign of localScale.x is the facing used by ATTACKK and SKK1. Turning is ignored during
    /// Skill2.
    /// </summary>
    public void Left()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(-3.2f, 3.2f, 1);
            L = true;
        }
    }

    public void Right()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(3.2f, 3.2f, 1);
            R = true;
        }
    }

    /// <summary>
    /// Stops only horizontal motion, so a jump or fall in progress keeps its vertical speed.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// On the ground this is a normal jump. In the air it allows one extra jump, because doubleJump
    /// is reset only when Update finds ground again.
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
    /// Lunges at a quarter of speed in the facing direction. With speed 10 that is 2.5 units per
    /// second, kept until something else changes the x velocity.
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
    /// Only allowed on the ground, while not hurt and while neither other skill is active. The
    /// sound plays from the AudioSource on ce's object.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt &&!sk3 &&!sk2)
        {
            ce.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// After 0.3 seconds this spawns the projectile at ban, unless the fighter was hurt, knocked
    /// down or killed in the meantime. If facing left, it negates the clone's x scale so the
    /// projectile points the same way.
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
        if (ground && !hurt && !sk3 &&!sk1)
        {
            ce.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// The spawn uses this fighter's x but the prefab's own y and z, so its height comes from the
    /// prefab rather than from the fighter.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);
        Instantiate(skil2, new Vector3(transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
    }

    public void Skill3()
    {
        if (ground && !hurt &&!sk1 && !sk2)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// At 0.3 seconds this launches the fighter upward at 18. At 0.7 seconds it freezes the body as
    /// kinematic and spawns vong where the fighter is. At 1.2 seconds it spawns skil3 at Tha.
    /// Update's 3-second sk3 timer restores physics afterwards.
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
        // Each hit draws from 1 to 8, so a knockdown happens 1 time in 8. A knockdown throws the
        // fighter away from the collider's x at full speed and jumpHigh. Any other result pushes
        // it away at half speed with no vertical motion.
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ce;
            ce = Random.Range(1, 9);
            if (ce == 1)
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
        // This uses the same roll and push as above but starts the longer hurt2 tier. It plays no
        // sound here.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int ce;
            ce = Random.Range(1, 9);
            if (ce == 1)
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
        // This is a knockdown with no push, so the current velocity is kept.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // This always knocks the fighter down and throws it away from the collider.
        if (col.tag == "bay1")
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
        if (col.tag == "kik1")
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
        // A collider on the "stone" sorting layer switches on the stone pose, which the hurt
        // timers switch off again.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// These run on every physics step while overlapping. Each time they set the flags again, so
    /// the fighter stays hurt for as long as the contact lasts, even if a hurt timer expires in
    /// between.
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
        // The small upward velocity is reapplied on each step, lifting the fighter slowly while it
        // overlaps.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }
        // The 1-in-8 knockdown roll is repeated on every step of contact, so a long overlap makes
        // a knockdown close to certain.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int ce;
            ce = Random.Range(1, 9);
            if (ce == 1)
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
    /// Any collision that is not a wall while airborne sets dinh back to false. So with several
    /// contacts, the last one reported in a step decides the value.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
