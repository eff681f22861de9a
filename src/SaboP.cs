/*
 * A second AI fighter moves, attacks and reacts to hits, aimed at the object tagged "ene". Update
 * ticks the timers, mirrors state into the Animator and, when nothing blocks it, lets Movve roll a
 * random action. The target is found again every frame, and facing changes only while one exists.
 * A linecast from stat to attt on mask mas triggers attacks. Trigger tags ending in "1" set the
 * hurt, hurt1, hurt2 and die flags, and Update then drains Mau and calls the static HealthPla
 * methods until those timers expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaboP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    /// <summary>
    /// Set every frame by a 0.1-radius circle at ce's position against las. It gates skills and
    /// resets doubleJump.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Skill flags, each cleared by Update after its duration (1 s, 1 s, 2 s). Dash and root (sk2,
    /// sk3) suspend movement, sight and attacks.
    /// </summary>
    public bool sk1, sk2, sk3;
    public GameObject da, lua;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Per-skill cooldown counters. A skill is eligible once its counter reaches max1, max2 or
    /// max3, and the counter resets to 0 when the skill starts.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    public bool hurt,hurt1,hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// chet is set once HealthPla.Mau is at or below zero and stays set.
    /// </summary>
    public bool die, chet;
    public float Mau, mauMax;
    /// <summary>
    /// Blocks Movve until just over 3 seconds after start, and stops counting once past 3.
    /// </summary>
    public float demm;
    public Transform stat,attt;
    public bool sightAtt;
    public LayerMask mas;
    // Start is called before the first frame update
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
        // Re-finding the target every frame lets facing follow a target that appears later. The
        // null checks leave facing unchanged while none exists.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm < 3) { demm += Time.deltaTime; }
       t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // Death reads the shared HealthPla.Mau, not this component's Mau.
        if (HealthPla.Mau <= 0) { chet = true; }
        if (hurt == false && demm > 3 && chet == false && die==false && sk2 ==false&& sk3 == false) { Movve(); }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Each frame queues a coroutine that sets the facing 0.5 s later. Turns lag the target by
        // that delay, and the facing sign steers walk, attack and dash.
        if (plaa != null && transform.position.x > plaa.transform.position.x) { StartCoroutine(XOOay1()); }
        else if (plaa != null) { StartCoroutine(XOOay2()); }
        if (ground == true) { doubleJump = false; }

        if(hurt == false&& sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // Kept from the last refresh while hurt or using skill 2 or 3.
            sightAtt = (Physics2D.Linecast(stat.transform.position,attt.transform.position,mas));
        }
        if (sightAtt == true && hurt == false && chet == false && sk2 == false && sk3 == false) { Attackk(); }
        else { att = false; }
        // Skill 1 disables jumping for a second by zeroing jumpHigh, then sets it to the fixed
        // value 12.
        if (sk1 == true)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }
        // The dash speed of 20 holds for one second, after which speed is set to 10.
        if (sk2 == true)
        {
            speed = 20;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else { demSkil2 = 0; }
        // Skill 3 holds speed and jumpHigh at 0 for 2 seconds.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }
        // Light hurt: Mau falls 1 per second and HealthPla.TruMau is called every frame until ht1
        // exceeds hu1.
        if (hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // If heavy hurt is still active, only hurt1 ends here, leaving the knockdown and
                // pose to the hurt2 timer.
                if (!hurt2) { myanim.SetBool("stone", false); die = false; hurt = false; }
                ht1 = 0; hurt1 = false;
            }

        }
        // Heavy hurt: Mau falls 2 per second with HealthPla.TruNhiuMau. Expiry clears the pose,
        // die and hurt unconditionally.
        if (hurt2 == true)
        {
            Mau -= 2*Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                myanim.SetBool("stone", false);
                die = false; ht2 = 0; hurt = false; hurt2 = false;
            }

        }

    }
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        // The facing flip waits until the dash ends.
        if (sk2 == false)
        { transform.localScale = new Vector3(-3f, 3f, 1f); }
            
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk2 == false)
        { transform.localScale = new Vector3(3f, 3f, 1f); }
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

    void Movve()
    {
        int a;
        // a is an integer from 1 to 149. 1–10 walks forward, 11–14 halts if grounded, 80 jumps,
        // and 20, 30 and 40 attempt skills 1, 2 and 3 once their cooldowns allow.
        a = Random.Range(1, 150);
        if (hurt == false)
        {
            if(a>=1 && a <= 10)
            {
                if (transform.localScale.x > 0) { mybody.velocity = new Vector2(speed, mybody.velocity.y); }
                else { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }
            }
            if(a>10 && a < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80) { Jumpp(); }
            if (a==20 && t1>= max1)
            {
                // The halt happens before Skill1 checks its own guard, so it applies even when the
                // skill is refused.
                mybody.velocity =  new Vector2(0, mybody.velocity.y);
                Skill1(); }
            if (a==30 && t2>=max2) { Skill2(); }
            if (a == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// A grounded jump also spends doubleJump, leaving one airborne jump only if it was not already
    /// used.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true) { mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh); }
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }

    }
    public void Attackk()
    {
        att = true;
        // The attack drifts forward at speed / 4.
        if (transform.localScale.x > 0) { mybody.velocity = new Vector2(speed / 4, mybody.velocity.y); }
        else { mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y); }

    }
    //++++++++++++skill
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 ==false)
        {

            ce.GetComponent<AudioSource>().Play();

            t1 = 0;
            sk1 = true;
           
        }
    }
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
    /// Fires 0.1 s after Skill2. By then speed is 20, so the fighter dashes at 40 along its facing.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 2, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 2, mybody.velocity.y);
        }
    }
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {

            ce.GetComponent<AudioSource>().Play();

            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.5f);
        // Both objects spawn at ce's x but keep their prefabs' y and z, 0.5 s after Skill3.
        Instantiate(da, new Vector3(ce.transform.position.x, da.transform.position.y, da.transform.position.z), Quaternion.identity);
        Instantiate(lua, new Vector3(ce.transform.position.x, lua.transform.position.y, lua.transform.position.z), Quaternion.identity);
    }
    /// <summary>
    /// "danh1" gives light hurt and "cau1" heavy hurt. With a roll of 1–8, a 1 (one in eight)
    /// knocks down and launches at (±speed, jumpHigh) away from the collider. Otherwise the fighter
    /// is pushed back at half speed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;
            int a;
            a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, jumpHigh); }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else { if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); } else { mybody.velocity = new Vector2(-speed / 2, 0); } }
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int a;
            a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, jumpHigh); }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else { if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); } else { mybody.velocity = new Vector2(-speed / 2, 0); } }
        }
        // "box1" knocks down with heavy hurt and leaves velocity as it was.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay1" and "kik1" always knock down and launch at a fixed horizontal 10, with light and
        // heavy hurt respectively.
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(10, jumpHigh); }
            else { mybody.velocity = new Vector2(-10, jumpHigh); }
        }
        if (col.tag == "kik1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if(transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(10, jumpHigh); }
            else { mybody.velocity = new Vector2(-10, jumpHigh); }
        }
        // The stone pose turns on for any collider on the "stone" sorting layer and stays on until
        // a hurt timer expires.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName =="stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Repeats every physics step during contact, re-arming hurt states. "cau1" re-rolls its
    /// knockdown on every step, and "len1" holds an upward velocity of jumpHigh / 4.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag =="giu1")
        {
            hurt = true;
            hurt2 = true;
        }
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0,jumpHigh/4);
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int a;
            a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, jumpHigh); }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else { if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); } else { mybody.velocity = new Vector2(-speed / 2, 0); } }
        }
       
    }
}
