/*
 * Runs a computer-controlled fighter with the same hit, stun and skill-timer scheme as the player.
 * Update finds the object tagged "ene" and turns to face it half a second later. After a
 * three-second start delay, and while no skill or hit is active, Movve picks a random action each
 * frame. A line cast from stat to attt decides when to lunge with Attackk. Skill1 and Skill2 start
 * coroutines that spawn cheem once and Dan nine times, while Skill3 only freezes in place. Trigger
 * callbacks set hurt flags and knockback, Update counts the stuns down, and Aniim mirrors the
 * flags to the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RayleiP : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// The current target, looked up by tag again every frame. It is null when no object tagged
    /// "ene" exists, and facing then stops being updated.
    /// </summary>
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Spawn points for Skill2's burst. SKK2 uses indexes 0, 1 and 2, so it needs at least three.
    /// </summary>
    public Transform[] ban;

    /// <summary>
    /// Spawn point for Skill1's cheem clone.
    /// </summary>
    public Transform da;
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public GameObject Dan;
    public GameObject cheem;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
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
    /// Seconds since Start. It stops growing once it reaches 3, and Movve is not called until it
    /// exceeds 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Ends of the sight line cast on the mas layers; sightAtt holds whether that line hits
    /// anything.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
        // Its transform is read further down while an object tagged "ene" exists.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        // Cooldown clocks: each grows every frame and is reset by its Skill method, and Movve only
        // tries a skill once its clock reaches max1 to max3.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // chet is set once HealthPla.Mau reaches 0, and nothing here clears it.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movve is skipped while any skill runs, so skills started through Movve never overlap.
        if (hurt == false && demm > 3 && chet == false && die == false && sk3 == false && sk1 == false && sk2 == false)
        {
            Movve();
        }
        // ground is refreshed after Movve, so Movve acts on the previous frame's ground value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new waiting coroutine starts every frame, and each sets the facing 0.5 seconds later.
        // The turn therefore follows the target's side with a half-second lag, and many of these
        // coroutines run at once.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {

            StartCoroutine(XOOay1());

        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());

        }
        // Landing restores the air jump.
        if (ground && doubleJump == true)
        {
            doubleJump = false;
        }

        // While hurt or in a skill, sightAtt keeps its last value instead of being recomputed, so
        // an attack already under way carries on through a skill, but stops while hurt or once
        // chet is set.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk sets velocity on every frame the line hits, overriding whatever Movve set
        // earlier in the same frame.
        if (sightAtt && hurt == false && chet == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Each skill freezes speed and jumpHigh, skill 1 for 1 second and skills 2 and 3 for 1.5.
        // Afterwards they are set to fixed values of 10 and 12, not the values held before.
        if (sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                speed = 10f;
                jumpHigh = 12f;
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
        if (sk3 == true)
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
        // Light stun: local Mau drains 1 per second and HealthPla.TruMau runs every frame until hu1
        // seconds pass. For example, hu1 = 0.5 costs 0.5 Mau. Ending the stun also clears die and
        // the "stone" animator flag, unless a heavy stun is still running.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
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
        // Heavy stun drains twice as fast, so hu2 = 1 costs 2 Mau. hurt2 ending clears the shared
        // hurt flag and lifts the stun even while hurt1 keeps draining, but hurt1 ending leaves it
        // to a hurt2 that is still running.
        if (hurt2)
        {
            Mau -= (2 * Time.deltaTime);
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
    /// Queued facing coroutines all run to completion, so whichever finishes last sets the scale.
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
    /// Random.Range with ints excludes 100, so r is 1 to 99. Values 1 to 10 push forward at speed
    /// and 11 to 14 stop on the ground. Values 20, 30, 40 and 80 each come up 1 time in 99 per
    /// frame to try a skill or jump, and any other value leaves velocity as it is.
    /// </summary>
    void Movve()
    {
        int r = Random.Range(1, 100);
        if (hurt == false)
        {
            if (r >= 1 && r <= 10)
            {

                if (transform.localScale.x > 0f)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (r > 10 && r < 15)
            {
                {
                    if (ground == true)
                    {
                        mybody.velocity = new Vector2(0, mybody.velocity.y);
                    }
                }
            }
            if (r == 80)
            {
                Jumpp();
            }
            if (r == 20)
            {
                // A skill is tried only once its clock has reached its max; otherwise that roll
                // does nothing.
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            // Unlike skills 1 and 3, skill 2 keeps the current horizontal velocity; only speed is
            // zeroed by the freeze.
            if (r == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if (r == 40)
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
    /// On the ground both branches run, so doubleJump is set at once and cleared again by Update
    /// while grounded. In the air the second branch gives one extra jump.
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
    /// Lunges forward at a quarter of speed. Update calls this on every frame that sightAtt holds
    /// and neither hurt nor chet is set; otherwise att drops.
    /// </summary>
    public void Attackk()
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
    /// Needs ground and no hurt, and cannot start while skill 2 or 3 runs.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            ce.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.2 seconds, spawns one cheem at da unless hurt, die or chet is set by then. Facing
    /// left mirrors the clone's x scale, and no velocity is given here.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (hurt == false && chet == false && die == false)
        {
            GameObject BanClone = (GameObject)Instantiate(cheem, da.transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float num = BanClone.transform.localScale.x;
                num = -num;
                BanClone.transform.localScale = new Vector3(num, BanClone.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// Same gates as Skill1, except it excludes skills 1 and 3.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            ce.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Fires nine Dan clones from ban[0], ban[1] and ban[2] in three rounds, with waits of 0.2, 0.1
    /// and 0.1 seconds per round: 1.2 seconds in all, inside skill 2's 1.5-second freeze. Unlike
    /// SKK1 it does not stop when hurt or dead. It reads facing at each shot, so turning mid-burst
    /// mirrors the later clones.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.20f);
        GameObject BanClone = (GameObject)Instantiate(Dan, ban[0].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float num = BanClone.transform.localScale.x;
            num = -num;
            BanClone.transform.localScale = new Vector3(num, BanClone.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.10f);
        GameObject BanClone1 = (GameObject)Instantiate(Dan, ban[1].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float num = BanClone1.transform.localScale.x;
            num = -num;
            BanClone1.transform.localScale = new Vector3(num, BanClone1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.10f);
        GameObject BanClone2 = (GameObject)Instantiate(Dan, ban[2].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float num = BanClone2.transform.localScale.x;
            num = -num;
            BanClone2.transform.localScale = new Vector3(num, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.20f);
        GameObject BanClone3 = (GameObject)Instantiate(Dan, ban[0].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float num = BanClone3.transform.localScale.x;
            num = -num;
            BanClone3.transform.localScale = new Vector3(num, BanClone3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.10f);
        GameObject BanClone4 = (GameObject)Instantiate(Dan, ban[1].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float num = BanClone4.transform.localScale.x;
            num = -num;
            BanClone4.transform.localScale = new Vector3(num, BanClone4.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.10f);
        GameObject BanClone5 = (GameObject)Instantiate(Dan, ban[2].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float num = BanClone5.transform.localScale.x;
            num = -num;
            BanClone5.transform.localScale = new Vector3(num, BanClone5.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.20f);
        GameObject BanClone6 = (GameObject)Instantiate(Dan, ban[0].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float num = BanClone6.transform.localScale.x;
            num = -num;
            BanClone6.transform.localScale = new Vector3(num, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.10f);
        GameObject BanClone7 = (GameObject)Instantiate(Dan, ban[1].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float num = BanClone7.transform.localScale.x;
            num = -num;
            BanClone7.transform.localScale = new Vector3(num, BanClone7.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.10f);
        GameObject BanClone8 = (GameObject)Instantiate(Dan, ban[2].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float num = BanClone8.transform.localScale.x;
            num = -num;
            BanClone8.transform.localScale = new Vector3(num, BanClone8.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Plays the ce sound and starts the 1.5-second freeze; no projectile is spawned.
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
    /// Same hit table as the player: each tag sets hurt plus a light (hurt1) or heavy (hurt2) stun,
    /// and some also set die and knock the fighter away from the collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // rand is 1 to 8, so 1 hit in 8 knocks down with a full launch. The rest push away at
            // half speed with vertical speed 0.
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
        // box1 knocks down without changing velocity.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay1 and kik1 always knock down and launch away; they differ only in which stun they
        // start.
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
        // Triggers without a SpriteRenderer are skipped here. The "stone" flag
        // stays set until a stun timer runs out.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);

        }
    }
    /// <summary>
    /// This runs every physics step of overlap, so these stuns are re-armed and last at least as
    /// long as the contact.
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
        // len1 keeps lifting at a quarter of jumpHigh while inside.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh / 4);
        }
        // The 1-in-8 roll repeats each step, so staying inside makes a knockdown likely. For
        // example, ten steps give 1 - (7/8)^10, about a 74% chance.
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
}
