/*
 * Drives a player-controlled 2D fighter. Public methods called from input (Control37 forwards its
 * buttons to them) set movement flags, jump, attack and start skills, while Update advances
 * timers, applies movement and ends timed states. State is shared through public fields: sk1 to
 * sk3 mark running skills, t1 to t3 count seconds since each skill was last started, and hurt,
 * hurt1, hurt2 and die describe being hit. Trigger callbacks set the hit flags and knockback
 * velocity, Update counts the stuns down while calling HealthPla each frame, and Aniim copies the
 * flags into the Animator every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lucci : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags: Left and Right each set one and Thooi clears both, so movement carries
    /// on every frame until Thooi runs.
    /// </summary>
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    public GameObject Dan;

    /// <summary>
    /// Seconds each skill has been running; each resets to 0 on any frame its skill flag is false.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill was last started, growing every frame; Control37 compares them with
    /// max1 to max3 to show the skill buttons.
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
    /// Stun lengths in seconds for hurt1 and hurt2; ht1 and ht2 count up toward them.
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
    /// Set while touching a wall in the air; it blocks left and right movement in Update.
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
        // This class never clears chet once it is set. The test reads HealthPla.Mau, not the Mau
        // field.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is refreshed, so the animator gets the previous frame's ground
        // value.
        Aniim();
        // Grounded when any collider on the las layers lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // If both L and R are set, R wins because its velocity is written last. Only x is
        // replaced, so gravity and jumps keep working.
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
        // att ends once attTimer passes MaxAttTimer. ATTACKK does not reset attTimer, so pressing
        // again during an attack does not lengthen it.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Landing restores the air jump.
        if (ground == true && doubleJump == true)
        {
            doubleJump = false;
        }
        // Skill 1 lasts 2.2 seconds and spawns nothing in this class. While it runs it blocks
        // Skill2 and Skill3 and holds off the end of skill 3.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2.2f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // While skill 2 runs, speed and jumpHigh are held at 0, so Left, Right and JuMp have no
        // effect. After 1.5 seconds they are set to fixed values of 10 and 12, not to the values
        // held before.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                speed = 10f;
                jumpHigh = 12f;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Skill 3 ends only on a frame after 7 seconds with neither sk1 nor sk2 set, so it can run
        // longer than 7 seconds.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 7 && sk1 == false && sk2 == false)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // Light stun: HealthPla.TruMau is called every frame until ht1 passes hu1. When it ends,
        // it clears die, hurt and the stone flag only if no heavy stun is running.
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
        // Heavy stun: HealthPla.TruNhiuMau is called every frame for hu2 seconds, and ending it
        // clears hurt even while hurt1 is still counting.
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
        // The speed parameter takes the horizontal speed without its sign, so facing does not
        // matter.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// A negative x scale faces left. ATTACKK and SKK2 read the sign of this scale to pick a
    /// direction.
    /// </summary>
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
    /// Stops horizontal motion at once and keeps the vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// On the ground the first branch jumps. In the air one more jump is allowed, until Update sees
    /// ground again and clears doubleJump.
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
    /// Lunges in the facing direction at a quarter of speed; for example, speed 10 gives 2.5 units
    /// per second.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Skill1 does not compare t1 with max1; the cooldown shows only through Control37's b1 button.
    /// It needs ground, no hurt and no skill 2.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk2 == false)
        {
            ban.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
        }
    }
    /// <summary>
    /// Starts the 1.5-second freeze and, through SKK2, one projectile 0.3 seconds later.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false && sk1 == false)
        {
            ban.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// The check after the wait skips the shot if chet or die became set in the meantime.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        if (chet == false && die == false)
        {
            GameObject BanC = (GameObject)Instantiate(Dan, ban.transform.position, Quaternion.identity);

            if (transform.localScale.x > 0f)
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(20, 0);
            }
            else
            {
                // Facing left mirrors the clone's x scale and sends it at -20 instead of 20 along
                // x.
                float num = BanC.transform.localScale.x;
                num = -num;
                BanC.transform.localScale = new Vector3(num, BanC.transform.localScale.y, 1);
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-20, 0);
            }
        }
    }
    /// <summary>
    /// Plays the sound on ce, the ground check point, and sets sk3. It needs ground, no hurt, and
    /// neither skill 1 nor skill 2 running.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            ce.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;

        }
    }
    /// <summary>
    /// Each tag sets hurt plus one stun timer. Separate hits can set both hurt1 and hurt2, and the
    /// two stuns then run together.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes 9, so rand is 1 to 8 and a knockdown happens 1 time
            // in 8. On a knockdown, die is set and the player is launched away at speed
            // horizontally and jumpHigh upward. Otherwise the player is pushed away at half speed
            // with no vertical speed.
            int rand = Random.Range(1, 9);
            if (rand == 1)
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
            int rand = Random.Range(1, 9);
            if (rand == 1)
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
        // box1 sets a heavy stun and die without any knockback.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay1 always knocks down and launches away from the hitting collider.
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
        // Any trigger on the stone sorting layer sets the animator's stone flag, which the end of
        // a stun clears.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// This runs every physics step while overlapping, so these stuns are re-armed and last at
    /// least as long as the contact.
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
        // len1 keeps the player rising at a quarter of jumpHigh while inside.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh / 4);
        }
        // cau1 rolls its 1-in-8 knockdown again on every step of contact, so a long overlap makes
        // a knockdown likely.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int rand = Random.Range(1, 9);
            if (rand == 1)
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
    /// Each contact's callback overwrites dinh, so with several contacts the last one reported
    /// decides.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
    /// Leaving a wall clears dinh even if another wall is still touched.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
