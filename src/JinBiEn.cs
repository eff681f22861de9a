/*
 * Drives an AI fighter that faces the object tagged "pla", wanders, jumps, attacks and fires three
 * timed skills at random, and takes damage from tagged triggers. Update runs everything in a fixed
 * order each frame: the startup delay and cooldown clocks, the animator sync, a death check
 * against HealthEne.Mau, random movement, the ground probe, facing, the attack sight line, then
 * the skill and damage timers. The trigger callbacks only set the hurt, hurt1, hurt2 and die flags
 * and a knockback velocity. Update later drains Mau and clears those flags once their timers pass
 * hu1 or hu2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JinBiEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;

    public float speed;
    public float jumpHigh;

    private bool R;
    private bool L;

    /// <summary>
    /// Written each frame by the overlap circle at ce; while true it re-arms the double jump.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// sk1 to sk3 mark running skills, demSkil1 to demSkil3 time how long each has run, t1 to t3
    /// count time since each last started, and max1 to max3 are the cooldowns Movve compares
    /// against t1 to t3.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt blocks movement and skills; hurt1 is the light drain of 1 Mau per second lasting hu1
    /// seconds, hurt2 the heavy drain of 2 per second lasting hu2, timed by ht1 and ht2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;

    /// <summary>
    /// die holds the knocked-down state until a drain ends; chet is set once HealthEne.Mau reaches
    /// zero and nothing here clears it, so movement and attacks stop for good.
    /// </summary>
    public bool die, chet;

    public float Mau;
    public float mauMax;

    /// <summary>
    /// Startup clock counted up in Update; Movve only runs once it is above 3 seconds.
    /// </summary>
    public float demm;

    /// <summary>
    /// The sight line runs from stat to attt and counts a hit on anything in layer mask mas.
    /// </summary>
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
    void Start()
    {
        demm = 0;
        // Looked up only once, so plaa keeps the object that carried "pla" when this started.
        plaa = GameObject.FindGameObjectWithTag("pla");
        // Mau starts full; only the drains in Update lower it.
        Mau = mauMax;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = this.GetComponent<Rigidbody2D>();
        myanim = this.GetComponent<Animator>();
    }
    void Update()
    {
        if (demm<3)
        {
            demm += Time.deltaTime;
        }
        // The cooldown clocks run every frame, also during skills, and each skill zeroes its own
        // clock when it starts; with max1 = 5, Skill1 can fire again about 5 s after its last
        // start.
        t1 += Time.deltaTime;  t2 += Time.deltaTime; t3 += Time.deltaTime; 
        Aniim();
        // Death is judged from HealthEne.Mau, not from this object's Mau field that the drains
        // lower.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Random movement pauses while hurt, knocked down, dead, in the first 3 s and during
        // skills 1 and 2; skill 3 still lets the fighter wander.
        if (!hurt && demm>3 && !chet && !die && !sk2 && !sk1)
        {
            Movve();
        }
        // The probe runs after Movve, so Movve and Jumpp see the ground value from the previous
        // frame.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new flip coroutine starts every frame, so facing follows the target's side with a 0.5
        // s lag.
        if (this.transform.position.x > plaa.transform.position.x)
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
        // While hurt or in a skill the linecast is skipped and sightAtt keeps its last value, but
        // Attackk waits until hurt, chet and the skill flags are all clear.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attackk runs after Movve in the same frame, so its slow forward step replaces any wander
        // velocity set above.
        if(sightAtt && !hurt && !chet && !sk1 && !sk2 && !sk3)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Each skill flag clears itself after a fixed run time: 0.5 s for skill 1, 0.8 s for skill
        // 2 and 4 s for skill 3. While a flag is off, its run timer is held at zero.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.5f)
            {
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
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.8f)
            {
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
            // During skill 3 jumpHigh is 0, so jumps and the lift of knockbacks do nothing;
            // otherwise it is set to 12 every frame, overriding any Inspector value.
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            jumpHigh = 12;
            demSkil3 = 0;
        }
        // With hu1 = 1 the light drain costs about 1 Mau, and HealthEne.TruMau is called each
        // frame of it.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Ending the light drain clears hurt, die and stone only if no heavy drain is still
                // running; the heavy drain's end clears them even while the light one runs.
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
        // At 2 per second, hu2 = 1.5 costs about 3 Mau; HealthEne.TruNhiuMau is called each frame
        // of it.
        if (hurt2)
        {
            Mau -= 2*Time.deltaTime;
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
    /// Waits 0.5 s, then faces left through a negative x scale unless skill 1 runs, so a dash keeps
    /// its direction.
    /// </summary>
    IEnumerator XOOay1() 
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk1)
        {
            this.transform.localScale = new Vector3(-3.8f, 3.8f, 1);
        }
    }
    IEnumerator XOOay2()
     {
        yield return new WaitForSeconds(0.5f);
        if (!sk1)
        {
            this.transform.localScale = new Vector3(3.8f, 3.8f, 1);
        }
    }
    /// <summary>
    /// Copies the state flags and horizontal speed into Animator parameters; it runs before this
    /// frame's updates, so the animator sees last frame's values.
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
    /// Draws 1 to 149 each frame: 1 to 10 walks along the facing, 11 to 14 stops when grounded, 80
    /// jumps, and 20, 30 and 40 try skills 1, 2 and 3 once their cooldowns have passed. Any other
    /// value leaves the velocity unchanged, so walking is picked in about 10 of 149 frames.
    /// </summary>
    void Movve()
    {
        int a = Random.Range(1, 150);
        if (!hurt)
        {
            if (a >= 1 && a <= 10)
            {
                if (this.transform.localScale.x > 0)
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
    /// On the ground both checks pass, set the same upward speed and mark doubleJump; in the air a
    /// jump happens only while doubleJump is still false.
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
    /// Sets att for the animator and steps forward at a quarter of speed, e.g. 2 when speed is 8.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (this.transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Starts only when grounded, not hurt and not in another skill; a refused start leaves t1 as
    /// it was, so the cooldown stays passed.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.1 s dashes along the facing at five times speed with vertical speed zeroed; speed 4
    /// gives 20 units per second.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        if (this.transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5f, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5f, 0);
        }
    }
    /// <summary>
    /// Skill 2 does not move the fighter; it plays the AudioSource on the ce probe object.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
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
    /// Every knockback here points away from the collider: positive x when this fighter is to its
    /// right. A "danh" hit starts the light drain and plays a sound. In 1 of 8 cases
    /// (Random.Range(1, 9) gives 1 to 8) it knocks down with an upward launch; otherwise it pushes
    /// at half speed with no lift.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh")
        {
            transform.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
           if(a==1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            if (this.transform.position.x > col.transform.position.x)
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
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // "box" starts the heavy drain and knockdown without touching velocity, while "bay" and
        // "kik" launch with a fixed horizontal 10 whatever speed is.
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
            if (this.transform.position.x > col.transform.position.x)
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
            if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
        // This runs for every trigger; colliders without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs every physics step while overlapping, so a lingering "cau" rerolls the 1-in-8 knockdown
    /// each step. Setting hurt2 again does not reset ht2, so the drain still ends after hu2 and
    /// restarts on the next contact.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "giu" keeps the heavy drain going without a knockdown.
        if(col.tag=="giu")
        {
            hurt = true;
            hurt2 = true;
        }
        // "len" keeps the fighter knocked down and lifts it at 3 units per second on every step.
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
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            if (this.transform.position.x > col.transform.position.x)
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
