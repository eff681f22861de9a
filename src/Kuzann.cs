/*
 * Runs a fighter steered through its public methods Left, Right, Thooi, JuMp, ATTACKK and Skill1
 * to Skill3. Update turns the held L and R flags into velocity unless hurt, knocked down or
 * pressed against a wall in the air, and times the attack, skill and hurt states. While a hurt
 * timer runs it calls HealthPla each frame. The trigger callbacks set the hurt and knockdown flags
 * and knockback by the other object's tag, and the collision callbacks keep dinh in step with
 * contacts tagged "wall". Facing is the sign of transform.localScale.x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kuzann : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags, set by Left and Right and cleared together by Thooi. If both are true,
    /// R's velocity is applied second and wins.
    /// </summary>
    private bool R = false;
    private bool L = false;
    public bool ground;
    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// att lasts until attTimer passes MaxAttTimer, then both reset.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public Transform[] pp;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown clocks that grow every frame; each skill sets its own t back to 0. No check against
    /// max1 to max3 is made in this class.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks steering and the skills; hurt1 and hurt2 choose which HealthPla call runs each
    /// frame until ht1 passes hu1 or ht2 passes hu2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    public bool die;
    public bool chet;

    /// <summary>
    /// Set from mauMax in Start and not changed anywhere else in this class.
    /// </summary>
    public float Mau;
    public float mauMax;

    /// <summary>
    /// True while touching a "wall" contact off the ground; it blocks L and R steering in Update.
    /// </summary>
    public bool dinh;
    // Start is called before the first frame update
    private void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    private void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Strict < 0, so HealthPla.Mau of exactly 0 does not set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Runs before ground is recomputed, so the Animator sees last frame's ground.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Velocity is re-applied every frame while L or R is held, so once hurt and die clear, any
        // horizontal knockback is overwritten.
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
        // With MaxAttTimer = 0.3, att stays true until the first frame where attTimer exceeds 0.3.
        // Calling ATTACKK again does not reset attTimer, so a repeat press does not extend it.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Zeroes speed during the skill, which also stops L and R steering; afterward speed is set
        // to a fixed 10 whatever the Inspector set.
        if (sk1)
        {
            speed = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                speed = 10f;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Also zeroes jumpHigh, then after 1.5 s restores speed to 10 and jumpHigh to 12.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                speed = 10f;
                jumpHigh = 12f;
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
            if (demSkil3 > 1.5f)
            {
                speed = 10f;
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // Only reports to HealthPla each frame; ending the light stun clears hurt and die only if
        // no heavy stun is active.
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
        // Ending the heavy stun clears hurt, die and the "stone" Animator flag even while the
        // light timer still runs.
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
    private void Aniim()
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
    /// Ignored during Skill2. It sets L without clearing R, so Thooi is needed to release a held
    /// direction.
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
    /// Stops horizontal motion at once and releases both directions.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// Jumps from the ground, plus one air jump that Update re-arms on landing. The air branch
    /// needs !ground, so a grounded press does not spend the air jump.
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
    /// Lunges at a quarter of speed in the facing direction; speed 8 gives 2 units per second.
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
    /// Hops straight up with no horizontal speed and resets t1; the flag checks keep two skills
    /// from running at once.
    /// </summary>
    public void Skill1()
    {

        if (ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            mybody.velocity = new Vector2(0, jumpHigh);
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.5 s, unless interrupted, spawns four skil1 copies at pp[0] to pp[3], mirrored in x
    /// when facing left at spawn time.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(.5f);
        if (!hurt && !die && !chet)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            GameObject BanClone = Instantiate(skil1, pp[0].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone.transform.localScale.x;
                temp *= -1;
                BanClone.transform.localScale = new Vector3(temp, BanClone.transform.localScale.y, 1);
            }
            GameObject BanClone1 = Instantiate(skil1, pp[1].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone1.transform.localScale.x;
                temp *= -1;
                BanClone1.transform.localScale = new Vector3(temp, BanClone1.transform.localScale.y, 1);
            }
            GameObject BanClone2 = Instantiate(skil1, pp[2].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone2.transform.localScale.x;
                temp *= -1;
                BanClone2.transform.localScale = new Vector3(temp, BanClone2.transform.localScale.y, 1);
            }
            GameObject BanClone3 = Instantiate(skil1, pp[3].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone3.transform.localScale.x;
                temp *= -1;
                BanClone3.transform.localScale = new Vector3(temp, BanClone3.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// While sk2 is on, Left and Right are ignored and Update holds speed and jumpHigh at 0 for 1.5
    /// s.
    /// </summary>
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
    /// Spawns one skil2 at ban after 0.4 s, unless hurt, die or chet became set meanwhile.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.4f);
        if (!hurt && !die && !chet)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float temp = BanClone.transform.localScale.x;
                temp *= -1;
                BanClone.transform.localScale = new Vector3(temp, BanClone.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Plays ban's sound at once; the spawn follows in SKK3.
    /// </summary>
    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            ban.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Spawns skil3 at this object's x but the prefab's own y and z, without checking hurt, die or
    /// chet.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(.2f);
        GameObject BanClone = Instantiate(skil3, new Vector3(transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
    }
    /// <summary>
    /// Reacts by trigger tag. danh1 and bay1 start the light stun, while cau1, box1 and kik1 start
    /// the heavy one. danh1 and cau1 roll Random.Range(1, 9), which is 1 to 8, and knock down with
    /// a speed by jumpHigh launch one time in 8. Otherwise they push away at speed/2 and zero the
    /// vertical velocity.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int tyle = Random.Range(1, 9);
            if (tyle == 1)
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
            int tyle = Random.Range(1, 9);
            if (tyle == 1)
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
            // bay1 and kik1 launch horizontally at a fixed 10, so a skill that zeroes speed does
            // not cancel their push.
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
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs every physics step while overlapping, so box1 and giu1 restart the heavy stun whenever
    /// Update ends it. len1 holds an upward velocity of 3, and cau1 re-rolls its knockdown each
    /// step.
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
            int tyle = Random.Range(1, 9);
            if (tyle == 1)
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
    /// Runs for each touching contact. Any non-wall contact, and any contact while grounded, sets
    /// dinh false, so with several contacts the last one processed decides.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall clears dinh, since OnCollisionStay2D stops running for that contact.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }

    }
}
