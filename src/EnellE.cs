/*
 * Drives a computer-controlled version of the same fighter, with no input calls. Each frame Update
 * lets Movve pick random walks, stops, jumps and skills. It also turns the fighter toward the
 * object tagged pla after half a second, and attacks while a linecast from stat to attt hits the
 * mas layers. Skill windows, hurt timers, trigger reactions and Aniim work as in Enell, but damage
 * goes to HealthEne and the trigger tags have no 1 suffix. A warm-up counter, demm, holds back
 * movement for about three seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnellE : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// An object tagged pla must exist when Start runs, because Update reads its position every
    /// frame.
    /// </summary>
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    bool R, L;
    public bool ground;
    public bool doubleJump;    
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject skil2;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt;
    public bool hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float Mau, mauMax;
    /// <summary>
    /// Counts up from 0 and stops just past 3, since it only grows while below 3. Movve runs only
    /// once it exceeds 3; at 60 fps that takes about 180 frames.
    /// </summary>
    public float demm;
    /// <summary>
    /// sightAtt is true while the line from stat to attt crosses anything in mas.
    /// </summary>
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    void Start()
    {
        demm = 0f;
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

        // Here chet uses <= 0, and it also stops Movve and attacks below, unlike Enell, where it
        // only drives the animation.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // sk1 and sk3 do not block Movve; Skill1 to Skill3 filter the skill calls it makes
        // themselves.
        if (!hurt && demm >3 && !chet && !die && !sk2)
        {
            Movve();
        }        
        // The ground check runs after Movve, so Movve's ground tests use the previous frame's
        // result.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new delayed flip starts every frame, so facing trails the player's side by 0.5 s.
        if (plaa.transform.position.x < transform.position.x)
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
        // sightAtt is only refreshed when not hurt and not in any skill; otherwise the next check
        // reuses its last value.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While sightAtt holds and the fighter is not hurt, knocked down (die) or out of health
        // (chet), Attackk runs every frame, so the lunge velocity is reapplied each frame and att
        // stays on.
        if (sightAtt && !hurt && !die && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Same windows as Enell: 1.5 s and 2 s with speed and jumpHigh held at 0, then set to 10
        // and 12.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                speed = 10;
                jumpHigh = 12;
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
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2f)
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
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // As in Enell, damage ticks once per frame for hu1 or hu2 seconds. The heavy timer's end
        // clears hurt and die even while the light one runs; the light timer's end leaves them to
        // a heavy stun that is still running.
        if (hurt1)
        {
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
    /// XOOay1 faces left and XOOay2 faces right; Movve, Attackk, SKK2 and the knockback code all
    /// read the sign of localScale.x.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.5f, 3.4f, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.5f, 3.4f, 1);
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
    /// Random.Range(1, 150) gives 1 to 149 each frame, so each action is a per-frame chance: 1-10
    /// walk forward, 11-14 stop if grounded, 80 jump, and 20, 30 and 40 try skills 1, 2 and 3 once
    /// t1 to t3 reach max1 to max3. Other rolls leave velocity alone, so a walk continues. At 60
    /// fps, a roll of 80 comes up about every 2.5 s.
    /// </summary>
    void Movve()
    {
        int a = Random.Range(1, 150);
        if (!hurt)
        {
            if (a >= 1 && a <= 10)
            {
                if(transform.localScale.x > 0)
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
            // velocity.x is zeroed before skills 1 and 3 are tried, even if Skill1 or Skill3 then
            // refuses, for example in the air.
            if (a == 20 && t1 >= max1)
            {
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
    /// The second test does not require being airborne. On the ground both branches run and set
    /// doubleJump, which the next grounded frame clears. In the air it gives one more jump until
    /// landing.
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
    /// Update clears att when sight is lost, rather than a timer as in Enell.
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
    /// Same guards as Enell; Movve checks the cooldown before calling.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            sk1 = true;
            
        }
    }
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// The clone flips if the fighter faces left one second after the call.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(1f);
        GameObject BanClone;
        BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone.transform.localScale.x;
            t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
        }
    }
    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Trigger reactions match Enell. danh and bay start the light timer and the others the heavy
    /// one. danh and cau have a 1 in 8 knockdown roll, since Random.Range(1, 9) gives 1 to 8.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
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
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay and kik launch at a fixed horizontal 10. While a skill holds speed at 0, they still
        // push the fighter, whereas the danh and cau launches would have no horizontal push.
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
        // Triggers without a SpriteRenderer are skipped here. The stone layer turns on the stone
        // animation, which is cleared when a hurt timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Each physics step of an overlap sets the stun again. A len overlap lifts the fighter at 3
    /// units a second, and a cau overlap re-rolls the 1 in 8 knockdown on every step.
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
