/*
 * An AI fighter moves, attacks and reacts to hits against the object tagged "pla". Each frame,
 * Update ticks the timers, pushes state to the Animator and, when no hurt or skill state blocks
 * it, lets Movve roll a random action. The fighter turns toward the target after half a second,
 * and attacks whenever a linecast from stat to attt hits layer mask mas. Trigger callbacks read
 * the collider's tag and set the hurt, hurt1, hurt2 and die flags. Update then drains Mau on
 * timers and calls the static HealthEne methods until those flags expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaboE : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    /// <summary>
    /// Refreshed every frame from a 0.1-radius circle at ce's position against las. It clears
    /// doubleJump and gates all three skills.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Active-skill flags, cleared by Update after 1, 1 and 2 seconds. While sk2 or sk3 is set,
    /// Movve, the sight check and attacks are all suspended.
    /// </summary>
    public bool sk1,sk2,sk3;
    public GameObject da, lua;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1 to t3 count up every frame and are zeroed when their skill starts. Movve can pick a skill
    /// only once its counter reaches max1, max2 or max3.
    /// </summary>
    public float t1,t2,t3,max1,max2,max3;
    /// <summary>
    /// hurt blocks movement, attacks and skills. hurt1 and hurt2 are the light and heavy phases,
    /// each ending after hu1 or hu2 seconds.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// die is a knockdown that also blocks Movve. chet is set when HealthEne.Mau reaches zero or
    /// below and is never cleared in this class.
    /// </summary>
    public bool die, chet;
    public float Mau,mauMax;
    /// <summary>
    /// Start-up delay: it stops growing just past 3 seconds, and Movve runs only once it exceeds 3.
    /// </summary>
    public float demm;
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
    // Start is called before the first frame update
    void Start()
    {
       
        demm = 0;
        // Looked up once here. Update reads plaa's position every frame without a null check, so
        // an object tagged "pla" must exist when Start runs.
        plaa = GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody =GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (demm < 3) { demm += Time.deltaTime; }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Runs before this frame's state changes, so the Animator receives the flags as the
        // previous frame left them.
        Aniim();
        // Death is decided by the shared HealthEne.Mau, not by this object's own Mau field.
        if (HealthEne.Mau <= 0) { chet = true; }
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && sk3 == false)
        {
         
            Movve();
        }
        
        // Sampled after Movve, so Movve and the skills it starts see the previous frame's ground
        // value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame, and each one applies the facing 0.5 s later. Turning
        // therefore lags the target by half a second. The sign of localScale.x then sets the
        // direction of walking, attacking and dashing.
        if (transform.position.x > plaa.transform.position.x) { StartCoroutine(XOOay1()); }
        else { StartCoroutine(XOOay2()); }
        if (ground==true) { doubleJump = false; }

        // sightAtt is not refreshed during hurt, sk2 or sk3, so it keeps its last value until
        // those states end.
        if (hurt == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = (Physics2D.Linecast(stat.transform.position, attt.transform.position, mas));
        }
        if (sightAtt == true && hurt == false && chet == false && sk2 == false && sk3 == false) { Attackk(); }
        else { att = false; }
        // Skill 1 zeroes jumpHigh so Jumpp does nothing for one second, then sets it to 12
        // regardless of the inspector value.
        if (sk1 == true)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 1)
            {
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }
        // Dash phase: speed is raised to 20 for one second, then set to 10 whatever it was before.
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
        // Skill 3 roots the fighter: speed and jumpHigh stay at 0 for 2 seconds.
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
        // Light hurt drains Mau by 1 per second and calls HealthEne.TruMau every frame until ht1
        // passes hu1.
        if (hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Recovering from light hurt also ends the knockdown and the stone pose, unless
                // heavy hurt is still running; recovering from heavy hurt always does.
                if (!hurt2) { myanim.SetBool("stone", false); die = false; hurt = false; }
                ht1 = 0; hurt1 = false;
            }

        }
        // Heavy hurt drains 2 per second. On expiry it clears the stone pose, die and hurt even if
        // hurt1 is still counting.
        if (hurt2 == true)
        {
            Mau -= 2*Time.deltaTime;
            HealthEne.TruNhiuMau();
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
        // Skipped during the dash, so the fighter keeps its facing until sk2 ends.
        if (sk2 == false) { transform.localScale = new Vector3(-3f, 3f, 1f); }

    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk2 == false) { transform.localScale = new Vector3(3f, 3f, 1f); }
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
        // Uses absolute horizontal speed, so walking left and right drive the same parameter.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    void Movve()
    {
        int a;
        // Integer Random.Range excludes the max, so a is 1 to 149. Values 1–10 walk (10/149 per
        // frame), 11–14 stop when grounded, 80 jumps, and 20, 30 and 40 try a skill. Any other
        // value leaves velocity unchanged.
        a = Random.Range(1, 150);
        if (hurt == false)
        {
            if (a >= 1 && a <= 10)
            {
                if (transform.localScale.x > 0) { mybody.velocity = new Vector2(speed, mybody.velocity.y); }
                else { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }
            }
            if (a > 10 && a < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80) { Jumpp(); }
            // The stop applies even if Skill1 then refuses, for example when airborne.
            if (a == 20 && t1 >= max1) { mybody.velocity =new Vector2(0, mybody.velocity.y);Skill1(); }
            if (a == 30&& t2>=max2) { Skill2(); }
            if (a == 40 && t3 >= max3) { mybody.velocity = new Vector2(0, mybody.velocity.y); Skill3(); }
        }
    }
    /// <summary>
    /// From the ground this sets the jump and spends doubleJump in the same call. In the air it
    /// jumps only if doubleJump is still false. Update clears doubleJump on landing.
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
        // Creeps forward at a quarter of speed while attacking: speed 10 gives 2.5.
        if (transform.localScale.x > 0) { mybody.velocity = new Vector2(speed / 4, mybody.velocity.y); }
        else { mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y); }

    }
    //++++++++++++skill
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {

            // Each skill plays the AudioSource on ce's object, so that object must carry one.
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
    /// Runs 0.1 s after Skill2. By then Update has set speed to 20, so the dash velocity is 20 × 2
    /// = 40 in the facing direction.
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
        // Spawns da and then lua at ce's x, 0.5 s after Skill3. Each keeps its prefab's own y and
        // z.
        Instantiate(da, new Vector3(ce.transform.position.x, da.transform.position.y, da.transform.position.z), Quaternion.identity);
        Instantiate(lua, new Vector3(ce.transform.position.x, lua.transform.position.y, lua.transform.position.z), Quaternion.identity);
    }
    /// <summary>
    /// Hit reactions by tag. A "danh" hit is light and a "cau" hit is heavy. Random.Range(1, 9)
    /// yields 1–8, so one hit in eight knocks down, launching away from the collider at (±speed,
    /// jumpHigh). The other seven push back at half speed with no vertical motion.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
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
        if (col.tag == "cau")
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
        // A "box" hit gives heavy hurt and a knockdown but does not change velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always knock down with a fixed horizontal launch of 10 away from the
        // collider. They differ only in light versus heavy hurt.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(10, jumpHigh); }
            else { mybody.velocity = new Vector2(-10, jumpHigh); }
        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(10, jumpHigh); }
            else { mybody.velocity = new Vector2(-10, jumpHigh); }
        }
        // Any collider on the "stone" sorting layer shows the stone pose. Only the expiry of a
        // hurt timer clears it.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step while overlapping, so these states are re-armed for as long as
    /// contact lasts. Each step of contact with "cau" rolls the 1-in-8 knockdown again, and "len"
    /// keeps lifting at jumpHigh / 4 with no horizontal motion.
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
            mybody.velocity = new Vector2(0, jumpHigh / 4);
            
        }
        if (col.tag == "cau")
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
