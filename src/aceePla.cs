/*
 * Drives an AI fighter aimed at the object tagged "ene". Update advances skill and cooldown timers
 * and rolls a random action in Movve. It attacks when the stat-to-attt linecast hits the mas
 * layers, and turns toward the target half a second late. Triggers tagged "danh1", "cau1", "box1",
 * "bay1", "kik1", "giu1" and "len1" set hurt with one of two stun timers, which Update counts
 * against hu1 and hu2 while calling into HealthPla. Aniim feeds the state flags to the Animator
 * each frame, and the three skills exclude one another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class aceePla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// While this is null, no flip coroutine starts and the fighter keeps its last facing.
    /// </summary>
    public GameObject plaa;
    /// <summary>
    /// Reset by Update on every frame: 10 and 12 normally, 0 and 0 during skill 3. Values set
    /// elsewhere therefore last one frame at most.
    /// </summary>
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    /// <summary>
    /// Overlap circle of radius 0.1 at ce against las, recomputed each frame. Jumps, skill starts
    /// and the stop roll depend on it.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Besides probing the ground, its GameObject holds the AudioSource played by Skill1.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;

    public GameObject Vong;
    public GameObject cau;
    public GameObject skil2;

    /// <summary>
    /// Each SkillN refuses to start while another skill is on, so at most one is set. Update drops
    /// them after 2, 1.5 and 2 seconds.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Time since each skill last began, compared with max1..max3; with max3 = 8, skill 3 can
    /// return 8 s after it last started.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// Blocks Movve, attacks and skill starts while set; only the stun timers and trigger handlers
    /// change it.
    /// </summary>
    public bool hurt;
    /// <summary>
    /// Stun timers lasting hu1 and hu2 seconds; when both are on, hurt2's expiry is what clears
    /// hurt.
    /// </summary>
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;

    /// <summary>
    /// Set once HealthPla.Mau is 0 or less and never cleared in this class.
    /// </summary>
    public bool chet;
    public float Mau;
    public float mauMax;


    /// <summary>
    /// Movve waits until this startup counter passes 3 seconds.
    /// </summary>
    public float demm;




    /// <summary>
    /// Ends of the sight linecast that triggers attacks.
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

    // Update is called once per frame
    void Update()
    {
        // The target is looked up again every frame, so the fighter follows whichever "ene" object
        // exists. While none exists, the position read below is skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        // Stops at the first value past 3, e.g. 2.98 + 0.03 = 3.01, keeping the Movve gate open
        // from then on.
        if(demm<3)
        {
            demm += Time.deltaTime;
        }
        

        // Nothing caps these; a skill start is the only reset.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();

        if(HealthPla.Mau<=0)
        {
            chet = true;
        }
        // Skill 1 is not in this gate, so random movement continues through it, while skills 2 and
        // 3 stop it.
        if (hurt == false && demm > 3&& chet == false&&die==false&&sk2==false&&sk3==false)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A target to the left yields x scale -3, and movement follows that sign, so the fighter
        // heads toward the target. Each frame starts another coroutine that flips 0.5 s later, so
        // facing lags by half a second.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }

        if (ground == true)
        {
            doubleJump = false;
        }
        // While hurt or in a skill, sightAtt keeps its last value, and Attackk keeps running from
        // it during a skill, but not while hurt or out of health (chet).
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Forward drift continues every frame this holds. Otherwise att is cleared, and Aniim
        // reports it on the next frame.
        if (sightAtt == true && hurt == false && chet == false)
        {

            Attackk();

        }
        else
        {
            att = false;
        }




        // After 2 s of skill 1, the flag drops and demSkil1 restarts from 0.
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

        // Zeroing speed and jumpHigh freezes movement, attacks and speed-based knockback for the
        // skill's 2 s. Afterwards they return to the fixed 10 and 12.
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



        // This runs every frame until ht1 passes hu1, counting from the first hit. Recovery clears
        // hurt, die and "stone" unless a heavy stun is still running.
        if (hurt1 == true)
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
        // This expiry clears hurt and die even while the hurt1 timer still runs.
        // HealthPla.TruNhiuMau is called on every frame until then.
        if (hurt2 == true)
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
    /// After 0.5 s, sets x scale -3 to face left; skill projectiles copy this sign.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }
    /// <summary>
    /// Mirror of XOOay1 that faces right with x scale 3.
    /// </summary>
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3, 3, 1);
    }

    /// <summary>
    /// Called early in Update, so the flags usually show the previous frame's state. The speed
    /// parameter is the horizontal speed without sign.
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
    /// The roll covers 1 to 149. Results 1-10 walk forward, 11-14 halt when grounded, 80 jumps, and
    /// 20, 30 and 40 attempt skills 1 to 3 once cooled down; other numbers do nothing. At 60 frames
    /// a second, a walk roll comes about four times a second.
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
    /// From the ground both branches run and doubleJump is spent. In the air, a single call works
    /// until ground clears the flag again in Update.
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
    /// Moves forward at speed / 4, so 2.5 normally and 0 in skill 3.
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
    /// t1 is not checked here; Movve tests the cooldown before calling.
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
    /// Waits 0.3 s, then spawns skil2 at ban's x with the prefab's y and z, flipped when facing
    /// left. Hurt, die or chet arriving during the wait cancels the spawn.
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
    /// Vong appears immediately at the fighter's x. After 0.4 s, cau appears at ban's x and y with
    /// no further state check.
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
    /// Each tag sets hurt and one stun timer. "danh1" and "cau1" draw 1 to 8 from Range(1, 9): a 1
    /// brings a knockdown launched away at speed and jumpHigh, and anything else brings a slide
    /// away at half speed with no vertical motion. Away is +x when the fighter stands right of the
    /// collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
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



        if(col.tag=="cau1")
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

        // This tag gives a knockdown with no knockback.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // The sideways push is a constant 10, so it still acts during skill 3; the upward part
        // uses jumpHigh, which is 0 then.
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
        // Triggers entered without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            // Only a finished stun timer in Update turns stone off again.
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Called on every physics step of contact, so these tags re-arm the stun flags as soon as a
    /// timer expires, and hurt holds until the overlap ends. The "cau1" knockdown chance is rolled
    /// again on each step.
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
            // Holds a gentle upward velocity of 3 throughout contact.
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau1")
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
