/*
 * Drives a fighter through its public methods, with the same flag-and-timer scheme as MomGaPl.
 * Left, Right and Thooi set or clear the L and R flags that Update turns into velocity, while
 * JuMp, ATTACKK and the Skill methods act at once and start coroutines for the dash or prefab
 * spawn. Update advances cooldowns, ends the attack and skill flags on their timers, runs the hurt
 * timers and copies the flags to the Animator. Trigger callbacks set hurt and knockdown by tag,
 * and wall contact sets dinh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Momgan : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed, jumpHigh;
    bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform ban;
    public GameObject skil1, skil3;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float Mau, mauMax;
    /// <summary>
    /// dinh is set while touching an object tagged wall in the air, and it stops L and R from
    /// driving velocity.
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
        // chet becomes true only once HealthPla.Mau is strictly below 0, so a value of exactly 0
        // does not set it; nothing in this class clears chet again.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // R is applied after L, so if Left and Right were both called without Thooi, the body
        // moves right at speed; while hurt, knocked down or against a wall in the air, L and R are
        // ignored and velocity is left to physics.
        if (hurt == false && dinh == false && die == false)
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
        if (ground)
        {
            doubleJump = false;
        }
        // The attack flag lasts until attTimer passes MaxAttTimer, e.g. with 0.5 at 60 fps it
        // clears after about 0.52 s; another ATTACKK call meanwhile does not restart the timer.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Each sk flag ends on the first frame its counter passes 1 second; the else branch keeps
        // the counter at 0 between uses.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else { demSkil2 = 0; }
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }

        // HealthPla.TruMau is called once per frame while hurt1 is set. Ending the heavy hurt timer
        // clears hurt, die and the stone animation; the light one clears them only if no heavy stun
        // is still running.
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
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Left and Right set facing through the x scale, which the attack, dash and spawn code reads
    /// as direction, and each sets one movement flag without clearing the other; Thooi clears both
    /// and stops horizontal motion.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
    }
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// A grounded call jumps without using doubleJump; one more jump is allowed in the air, after
    /// which doubleJump stays set until Update sees ground again.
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
    /// The nudge is a single velocity change: with speed 8 it sets horizontal speed to 2 in the
    /// facing direction, which Update's L or R movement overwrites on the next frame if either flag
    /// is set.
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
    /// Skills start only when grounded, not hurt and with no other skill active; each resets its t
    /// counter, but these methods themselves do not compare t with max1 to max3.
    /// </summary>
    public void Skill1()
    {
        if (ground && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.3 s the dash sets horizontal speed to speed*5 in the facing direction and vertical
    /// speed to 0, without checking hurt, die or chet.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
    }
    public void Skill2()
    {
        if (ground && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After the 0.3 s wind-up the skil1 prefab spawns at ban unless a hurt, knockdown or defeat
    /// began meanwhile; when facing left, its x scale is negated and z is set to 1.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float a = BanClone.transform.localScale.x;
                a = -a;
                BanClone.transform.localScale = new Vector3(a, BanClone.transform.localScale.y, 1);
            }
        }
    }
    public void Skill3()
    {
        if (ground && hurt == false && sk1 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Like SKK2, with a 0.4 s wind-up and the skil3 prefab.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float a = BanClone.transform.localScale.x;
                a = -a;
                BanClone.transform.localScale = new Vector3(a, BanClone.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Tags are tested independently, and pushes go away from the touching object's x. danh1 plays
    /// this object's AudioSource and starts the hurt1 timer, while cau1 starts the hurt2 timer;
    /// each has a 1 in 8 knockdown from Random.Range(1, 9) and otherwise pushes back at speed/2.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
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
        // box1 knocks down without moving the body; bay1 and kik1 always knock down and launch at
        // a fixed horizontal 10 with jumpHigh upward.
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
        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// These run on each physics step while overlapping, so hurt flags are set again right after a
    /// timer clears them, and cau1 rolls its 1 in 8 knockdown once per step.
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
        // len1 keeps the body knocked down and moving straight up at 3 while inside.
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
    /// Each contact reports on its own: a wall touched while airborne sets dinh, and a report from
    /// any other contact or while grounded clears it, so with several contacts the last report in a
    /// step decides it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else { dinh = false; }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
