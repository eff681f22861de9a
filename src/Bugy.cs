/*
 * Drives a 2D fighter from button calls and physics contacts. Left, Right, Thooi and JuMp set
 * movement flags or velocity, the attack and skill methods raise timed flags, and the trigger
 * handlers raise stun flags and apply knockback. Each frame, Update pushes the state flags into
 * the Animator through Aniim and probes the ground. It then applies held movement unless a stun,
 * wall cling or knockdown blocks it, and counts each timed flag down until it clears. Health lives
 * in the static HealthPla, which Update reads for the defeat flag and drains once per frame while
 * a stun timer runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bugy : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Left and Right and cleared only together by Thooi. If both are
    /// set, Update's R branch writes last and wins.
    /// </summary>
    private bool R, L;
    public bool ground, doubleJump;
    /// <summary>
    /// Ground-probe point: Update tests a 0.1-radius circle here against las. Skill2 also plays the
    /// AudioSource on this object.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    /// <summary>
    /// Shown while skill 3 runs and hidden on every frame it does not. ATTACKK also plays the
    /// attack state on its Animator.
    /// </summary>
    public GameObject Giap;
    public bool  sk1, sk2, sk3;
    /// <summary>
    /// Elapsed time of each running skill, zeroed whenever the skill is off, so each use lasts a
    /// fixed 1, 3 or 7 seconds.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Time since the matching skill last started: counted up each frame and zeroed in Skill1 to
    /// Skill3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    /// <summary>
    /// hurt blocks movement and skills. hurt1 and hurt2 are light and heavy stun timers that last
    /// hu1 and hu2 seconds.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die marks a knockdown and is cleared by the stun timers. chet is the defeat flag and is
    /// never cleared in this class.
    /// </summary>
    public bool die, chet;
    public float Mau, mauMax;
    /// <summary>
    /// True while touching a wall-tagged body in the air. It blocks held movement.
    /// </summary>
    public bool dinh;
    private void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;


        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    private void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // The test is strictly below zero, so a health of exactly 0 does not set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before the ground probe, so the Animator receives the previous frame's ground
        // value.
        Aniim();
        // OverlapCircle returns a collider or null, which converts to true or false.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Only x velocity is overwritten, so jumps and falls keep their y. Movement is skipped
        // during a stun or knockdown so that knockback velocity from the trigger handlers is not
        // cancelled.
        if (hurt == false && dinh == false && die != true)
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
        // Landing refunds the air jump.
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // On the first frame the counter passes 1 second, the flag clears. While the flag is off,
        // the else branch keeps the counter at zero, so the next use starts fresh.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
            if (demSkil2 > 3)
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
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 7)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            // Runs on every frame skill 3 is off, so Giap disappears the frame after the 7 seconds
            // end.
            Giap.SetActive(false);
            demSkil3 = 0;
        }
        // TruMau is called once per frame while hurt1 stays set. The light timer leaves hurt, die
        // and the stone pose to a heavy stun that is still running; the heavy timer's end clears
        // them even while the light one runs.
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
        if (hurt2)
        {
            // The heavy stun drains through TruNhiuMau on each frame until ht2 passes hu2.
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
    /// Mirrors the state flags into Animator parameters. speed is the absolute horizontal velocity,
    /// so facing does not change it. The stone parameter is set only in the trigger and stun code.
    /// </summary>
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
    public void Left()
    {
        // A negative x scale mirrors the sprite. ATTACKK reads the sign of this scale to find the
        // facing.
        transform.localScale = new Vector3(-3.6f, 3.6f, 1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.6f, 3.6f, 1);
        R = true;
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once while keeping vertical
    /// velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// ground comes from the last Update. From the ground, only the first branch can fire. In the
    /// air, the first press jumps and sets doubleJump, and later presses do nothing until Update
    /// sees ground again.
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
    /// Lunges at a quarter of speed toward the facing side; for example, speed 8 gives an x
    /// velocity of 2 or -2. Unlike the skills, it checks no state, and a call during att does not
    /// reset attTimer.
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
        Giap.GetComponent<Animator>().Play("attack");
    }
    public void Skill1()
    {
        // A skill needs ground, no stun and neither of the other skills running. Calling the same
        // skill again while it runs leaves its counter going, so its duration is not extended.
        if (ground && hurt != true && sk3 != true && sk2 != true)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (ground == true && hurt != true && sk3 != true && sk1 != true)
        {
            
            ce.gameObject.GetComponent<AudioSource>().Play();
            t2 = 0; sk2 = true;
        }
    }
    public void Skill3()
    {
        if (ground && hurt != true && sk1 != true && sk2 != true)
        {
            t3 = 0;
            Giap.SetActive(true);
            sk3 = true;
        }

    }

    /// <summary>
    /// One collider has one tag, so at most one tag branch runs, plus the stone check. Light hits
    /// set hurt1; heavy hits set hurt2.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with int bounds excludes the max, so h is 1 to 8. A 1 in 8 roll knocks
            // the fighter down and launches it. Otherwise it is pushed at half speed with zero
            // vertical velocity.
            int h = Random.Range(1, 9);
            if (h == 1)
            {
                die = true;
                // Pushes away from the other collider's x position. At equal x, the push goes
                // left.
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

        if (col.tag == "cau1")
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Stuns without knockback or knockdown.
        if (col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;

        }
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;

            die = true;

        }
        // Uses a fixed horizontal launch of 10 instead of speed.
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
        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);

        }
    }
    /// <summary>
    /// Runs on every physics step while overlapping, so a stun that ends restarts at once and
    /// health keeps draining until the contact ends. On each step, cau1 rolls the 1 in 8 knockdown
    /// again.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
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

            // Replaces the whole velocity on each step with a slow rise of 3 and no horizontal
            // motion.
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau1")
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

    /// <summary>
    /// Called for each touching collider. A grounded contact or a non-wall contact in the same step
    /// can clear dinh.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {


        if (col.gameObject.tag == "wall" && ground != true)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
