/*
 * Runs a computer-controlled fighter with cooldown counters, a 3-second start-up delay, Animator
 * sync and at most one random action per Movve. It faces the object tagged "pla" found in Start,
 * attacks along a sight line, and takes trigger-driven stuns that drain the static HealthEne. Its
 * three skills are timed casts flagged by sk1, sk2 and sk3, which hold speed at 0 (sk2 and sk3
 * also hold jumpHigh at 0) and then set them to 10 and 12. Skill1 fires one moving projectile,
 * Skill2 spawns nothing, and Skill3 launches pairs of skil3 objects every t3Max seconds for 4
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class SakazuE : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;
    public float speed, jumpHigh;
    private bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    /// <summary>
    /// ban is where Skill1 projectiles spawn, and its AudioSource plays for Skill1; cc and cc1 are
    /// the two spawn points of each SKK3 pair.
    /// </summary>
    public Transform ban, cc, cc1;
    /// <summary>
    /// Each Skill checks the other two flags, so only one cast starts at a time; any set flag also
    /// forces sightAtt false.
    /// </summary>
    public bool sk1, sk2, sk3;
    public GameObject skil1, skil3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t3t counts toward t3Max during the sk3 cast; each time it passes, another SKK3 pair starts
    /// and t3t goes back to 0.
    /// </summary>
    public float t3t, t3Max;
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;

    public float hu1, hu2;
    float ht1, ht2;

    public bool die, chet;
    /// <summary>
    /// Drained alongside HealthEne, by 1 per second under hurt1 and 2 per second under hurt2.
    /// </summary>
    public float Mau, mauMax;
    public float demm;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    void Start()
    {
        demm = 0;
        // The target is found once here, and its position is read every frame for facing.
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
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // sk3 does not block Movve, but with speed and jumpHigh held at 0, any walk or jump during
        // the volley sets zero velocity.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && sk1 == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new 0.5-second coroutine starts every frame, so facing lags the target's side by half
        // a second.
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
        // Any cast or hurt clears sightAtt, so Attackk never runs during either.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        else
        {
            sightAtt = false;
        }
        if (sightAtt == true && chet == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Skill1 cast: speed is held at 0 until demSkil1 passes 1 s, then set to 10.
        if (sk1 == true)
        {
            speed = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                speed = 10;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skill2 cast: both speeds are held at 0 for 1.5 s, then set to 10 and 12.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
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
        // For example, with t3Max 0.5, pairs start about every half second until demSkil3 passes 4
        // s, about 7 pairs. Pairs started near the end still finish their 0.3 s after the cast
        // clears.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            t3t += Time.deltaTime;
            if (t3t > t3Max)
            {
                StartCoroutine(SKK3());
                t3t = 0;
            }
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                t3t = 0;
                sk3 = false;
            }
        }
        else
        {
            t3t = 0;
            demSkil3 = 0;
        }
        // Drains Mau and HealthEne every frame of the stun. When ht1 passes hu1, hurt, die and the
        // "stone" pose are cleared only if hurt2 is not still running.
        if (hurt1 == true)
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
        // Drains at twice the hurt1 rate. When it ends, it clears the shared hurt flag regardless
        // of hurt1.
        if (hurt2 == true)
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
    /// The sign of localScale.x is the facing read by Movve, Attackk and SKK1; magnitude 3.2 on
    /// both axes.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-3.2f, 3.2f, 1f);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(3.2f, 3.2f, 1f);
    }

    /// <summary>
    /// Also sends the "skil2" and "skil3" bools, and runs before this frame's ground check, so it
    /// uses the previous frame's values.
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
    /// Integer Random.Range gives 1 to 99 here. Values 1-10 walk in the facing direction, and 11-14
    /// stop on ground. The values 20, 30, 40 and 80 each have a 1-in-99 chance per frame of Skill1,
    /// Skill2, Skill3 or a jump.
    /// </summary>
    void Movve()
    {
        int o = Random.Range(1, 100);
        if (hurt == false)
        {
            if (o >= 1 && o <= 10)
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
            if (o > 10 && o < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (o == 80)
            {
                Jumpp();
            }
            if (o == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (o == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (o == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// On ground both branches set the same upward velocity; in the air, only an unused double jump
    /// applies.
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
    /// Runs every frame while sightAtt holds, creeping forward at a quarter of speed during the
    /// attack animation.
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
    /// Resets t1 and starts the sk1 cast; the projectile comes from SKK1.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            ban.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }    
    /// <summary>
    /// After 0.6 s, unless hurt, die or chet arrived, spawns skil1 at ban moving at 20 along the
    /// facing, mirroring its scale when facing left.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(.6f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if(transform.localScale.x < 0)
            {
                float BanZ = BanClone.transform.localScale.x;
                BanZ = -BanZ;
                BanClone.transform.localScale = new Vector3(BanZ, BanClone.transform.localScale.y, 1f);
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-20f, 0f);
            }
            else
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(20f, 0f);
            }
        }
    }    
    /// <summary>
    /// Only plays the sound, resets t2 and starts the 1.5 s sk2 freeze; Aniim passes sk2 to the
    /// Animator as "skil2".
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }    
    /// <summary>
    /// Only starts the sk3 cast; the projectiles come from the t3t loop in Update.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
        }
    }   
    /// <summary>
    /// Spawns skil3 at cc and, 0.1 s later, at cc1, keeping the prefab's z and rotation. Each is
    /// launched upward at 18 with a sideways speed from -3.5 to 3.5, which float Random.Range can
    /// include at both ends.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(.2f);
        GameObject BanClone = (GameObject)Instantiate(skil3, new Vector3(cc.transform.position.x, cc.transform.position.y, skil3.transform.position.z), skil3.transform.rotation);
        BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-3.5f, 3.5f), 18f);
        yield return new WaitForSeconds(.1f);
        GameObject BanClone1 = (GameObject)Instantiate(skil3, new Vector3(cc1.transform.position.x, cc1.transform.position.y, skil3.transform.position.z), skil3.transform.rotation);
        BanClone1.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-3.5f, 3.5f), 18f);
    }
    /// <summary>
    /// Uses the same tag handling as a 1-in-8 knockdown roll on "danh" and "cau". "bay" and "kik"
    /// launch at speed rather than a fixed value, so a hit during a cast, while speed is 0,
    /// launches straight up by jumpHigh.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int d = Random.Range(1, 9);
            if (d == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int o = Random.Range(1, 9);
            if (o == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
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
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }        
    }
    /// <summary>
    /// Runs on every physics step while overlapping, so these tags restart a stun as soon as one
    /// ends; "cau" rolls its knockdown again on each step.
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
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // Lifts at a quarter of jumpHigh: 12 gives 3, and 0 during an sk2 or sk3 cast.
            mybody.velocity = new Vector2(0f, jumpHigh / 4);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int p = Random.Range(1, 9);
            if (p == 1)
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
            else if (transform.position.x > col.transform.position.x)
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
