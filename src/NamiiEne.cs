/*
 * Runs a computer-controlled fighter with the same movement, skill and stun mechanics as Namii,
 * but it chooses its own actions. Update waits about 3 s after start, then on each frame lets
 * Movve roll a random action. It also turns the body toward the GameObject tagged pla with a 0.5 s
 * lag, and attacks while a linecast from stat to attt hits layers mas. Stun handling reacts to
 * tags without the trailing 1 and draws on HealthEne. The skill paths use t1 to t3 as cooldown
 * counters against max1 to max3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NamiiEne : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Found once in Start by tag pla; Update dereferences it every frame to choose facing.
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
    public GameObject skil1;
    public GameObject skil2;
    public bool sk1;
    public float demSkil1;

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
    /// Start-up delay counter: it grows until it reaches 3 and then stops, and Movve runs only once
    /// it is above 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Ends of the sight line; a hit on mas between stat and attt counts as the target being in
    /// reach.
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
        // At 60 fps demm passes 3 after about 180 frames, and after that this branch no longer
        // runs.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // Unlike Namii, zero health already sets chet.
        if (HealthEne.Mau<=0)
        {
            chet = true;
        }
        // Random movement and skills wait for the start-up delay, and stop while stunned, dying,
        // dead or casting Skill1.
        if (hurt==false && demm>3 && chet==false&&die==false && sk1==false)
        {
            Movve();
        }
        // Ground is recomputed after Movve, so Movve and Jumpp see the previous frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame and each sets the scale 0.5 s later, so facing
        // follows the player's side with half a second of lag.
        if (transform.position.x>plaa.transform.position.x)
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
        // While hurt or casting, sightAtt keeps its last value, so an attack already in reach
        // carries on through a cast, but not through the stun or once chet is set.
        if (hurt==false && sk1==false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
        }
        if (sightAtt==true && chet==false && hurt==false)
        {
            // Called every frame while in reach and neither hurt nor chet is set, which re-applies
            // the quarter-speed lunge each frame.
            Attackk();
        }
        else
        {
            att = false;
        }
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // HealthEne.TruMau is called on every frame the hurt1 timer runs; when it expires, the
        // shared flags stay set if hurt2 is still active.
        if (hurt1 == true)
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
        // Ending hurt2 clears hurt, die and the stone animation even if hurt1 is still running.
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
    /// Faces left after the delay, and XOOay2 faces right; neither checks state, so they also turn
    /// the body while it is stunned.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-1.6f,1.47f,1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(1.6f, 1.47f, 1);
    }
    /// <summary>
    /// Same parameter set as Namii's Aniim.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// ta is 1 to 149, because the int overload excludes 150. Per frame, 1 to 10 (10 in 149) walks
    /// at full speed in the facing direction and 11 to 14 stops if grounded. 80 jumps, while 20, 30
    /// and 40 cast Skill1, Skill2 and Skill3 only when t1 to t3 have reached max1 to max3. Any
    /// other value leaves velocity alone, so a walk keeps going until a stop or a hit.
    /// </summary>
    void Movve()
    {
        int ta = Random.Range(1, 150);
        if (hurt==false)
        {
            if (ta>=1 && ta <= 10 )
            {
                if (transform.localScale.x>0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (ta>10 && ta<15 && ground==true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (ta == 80)
            {
                Jumpp();
            }
            // Velocity is zeroed before Skill1 or Skill3 is called, so it stays zeroed even when
            // that skill's own ground or stun check fails.
            if (ta == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (ta == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (ta == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// Unlike Namii.JuMp, the second branch does not test for being airborne. From the ground with
    /// doubleJump unset, both branches run, set the same vertical speed and spend doubleJump, and
    /// Update restores it if the ground check still hits later that frame.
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
    /// att here is cleared by Update as soon as the target leaves reach or the enemy is hurt or
    /// dead, not by attTimer.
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
    /// Same gate and timing as Namii.Skill1; resetting t1 restarts the max1 cooldown that Movve
    /// checks.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false)
        {
            t1 = 0;
            sk1 = true;
            ban.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns after 0.5 s only if the enemy is still not stunned, dying or dead, mirrored when
    /// facing left at spawn time.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.5f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x; t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
    }
    /// <summary>
    /// No ground requirement, so Movve can fire it mid-air; resetting t2 restarts the max2
    /// cooldown.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk1 == false)
        {
            t2 = 0;
            myanim.SetTrigger("skil2");
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Spawns one skil2 clone after 0.2 s without re-checking any state.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone.transform.localScale.x; t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// Needs ground, no stun and no Skill1 cast; resetting t3 restarts the max3 cooldown.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            myanim.SetTrigger("skil3");
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Three skil2 clones 0.2 s apart; since the XOOay coroutines may flip the body between spawns,
    /// later clones can face the other way.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone.transform.localScale.x; t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone2 = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone2.transform.localScale.x; t = -t;
            BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanClone3 = Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone3.transform.localScale.x; t = -t;
            BanClone3.transform.localScale = new Vector3(t, BanClone3.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// Reacts to Namii's hitbox tags without the trailing 1: danh and bay run hurt1, while cau, box
    /// and kik run hurt2. The roll of ta from 1 to 8 gives the 1 in 8 launch for danh and cau.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ta = Random.Range(1, 9);
            if (ta == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, (jumpHigh));
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, (jumpHigh));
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
            int ta = Random.Range(1, 9);
            if (ta == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, (jumpHigh));
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, (jumpHigh));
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

        // bay and kik always launch at horizontal speed 10 away from the hitter, whatever speed
        // is.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, (jumpHigh));
            }
            else
            {
                mybody.velocity = new Vector2(-10, (jumpHigh));
            }
        }


        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, (jumpHigh));
            }
            else
            {
                mybody.velocity = new Vector2(-10, (jumpHigh));
            }
        }

        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }

    /// <summary>
    /// Re-applied on each physics step of the overlap, restarting any stun that times out while
    /// contact lasts; the cau roll also repeats every step.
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

        // len keeps die set and lifts the body straight up at 3 units per second on each step.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3f);
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ta = Random.Range(1, 9);
            if (ta == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, (jumpHigh));
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, (jumpHigh));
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
