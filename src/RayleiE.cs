/*
 * Drives one computer-controlled fighter that faces and attacks the object tagged "pla", moves by
 * random rolls each frame, casts three timed skills and reacts to hits from tagged triggers.
 * Update is the hub: it advances a 3 s start delay and the skill cooldowns, and calls Movve only
 * when no stun, death or skill is active. It then refreshes ground and attack sight, and counts
 * down the skill locks and hurt timers. The trigger callbacks set the hurt, hurt1, hurt2 and die
 * flags, a knockback velocity and sometimes a sound; Update's timers clear those flags later.
 * Aniim copies the flags to the Animator every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RayleiE : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public float speed, jumpHigh;
    bool R, L; //right, left
    /// <summary>
    /// Set each Update by a 0.1-radius circle at ce against las; Movve runs before that refresh, so
    /// it sees the previous frame's value.
    /// </summary>
    public bool ground;
    /// <summary>
    /// True once the extra jump has been used; Update clears it whenever ground is true.
    /// </summary>
    public bool doubleJump;
    /// <summary>
    /// Besides the ground check, ce holds the AudioSource that every skill plays.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    //att
    public bool att;
    public float attTimer, MaxAttTimer;

    //skil
    public Transform[] ban;
    public Transform da;
    /// <summary>
    /// Each Skill method refuses to start while either of the other two flags is set. While a flag
    /// is true, Update holds speed and jumpHigh at 0.
    /// </summary>
    public bool sk1, sk2, sk3;
    public GameObject Dan, cheem;
    /// <summary>
    /// Time spent in the current skill lock; reset to 0 whenever its flag is false.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1 to t3 count up every frame; a skill can be rolled only once its t reaches the matching
    /// max, and the t is zeroed when the cast starts.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    //hurt
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// Stun lengths in seconds; ht1 and ht2 count toward them.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// die marks a launch or hard hit and is cleared when the stun ends; chet is set once
    /// HealthEne.Mau is 0 or below and is never cleared here.
    /// </summary>
    public bool die, chet;
    /// <summary>
    /// Mau starts at mauMax and drains 1 per second under hurt1 and 2 per second under hurt2.
    /// </summary>
    public float Mau, mauMax;
    /// <summary>
    /// Seconds since start; it stops growing once it reaches 3, and movement stays off until it
    /// exceeds 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Ends of the attack sight line; any collider on mas between them makes the fighter attack.
    /// </summary>
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
    // Use this for initialization
    void Start() {
        demm = 0;
        // Looked up once; Update reads its position every frame to choose facing.
        plaa = GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update() {
        //time 3s
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        //if ene die
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        
        // Because random movement waits for every lock to clear, knockback velocity from a hit
        // plays out without being overwritten.
        if (!hurt && demm > 3 && !chet && !die && !sk3 && !sk1 && !sk2)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // A new coroutine starts every frame, and each one sets the scale 0.5 s later. Facing
        // therefore follows the player's side with a half-second lag; x scale -3.2 faces left and
        // 3.2 faces right.
        if (transform.position.x > plaa.transform.position.x)
        {
            
            StartCoroutine(XOOay1());
            
            
        }
        else { 
            StartCoroutine(XOOay2());


        }
        //double jump
        if (ground)
        {
            doubleJump = false;
        }

        //attack
        
        if (!hurt&&!sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // During a skill Attackk can still run on the kept sight value, but speed is 0 then, so it
        // adds no motion.
        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        //skill

        //time 1s
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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

        //time 1.5s

        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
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
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        //hurt

        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();

            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // The "stone" flag set on trigger entry is only cleared when a hurt timer runs
                // out.
                // hurt is shared by hurt1 and hurt2. If hurt2 still runs when this timer expires,
                // the stun is left to hurt2; hurt2 expiring ends the stun for both.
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

        // hurt2 drains twice as fast; its expiry clears stone, die and hurt outright, even while
        // hurt1 is still counting.
        if (hurt2)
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

    /// <summary>
    /// Runs before the later steps of Update, so flags changed further down in the frame reach the
    /// Animator on the next frame.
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

    private void Movve()
    {

        // Integer Random.Range excludes the upper bound, giving 1 to 99. Each frame, 1 to 10 walks
        // in the facing direction, 11 to 14 stops if grounded, 80 jumps, and 20, 30 and 40 try a
        // skill whose cooldown is ready; any other roll keeps the current velocity.
        int a = Random.Range(1, 100);
        if (!hurt)
        {
            if (a >= 1 && a <= 10)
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
            if (a > 10 && a < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)
            {
                Jumpp();
            }
            // Skill1 and Skill3 zero horizontal speed first, even if the skill then refuses to
            // start; Skill2 keeps the current momentum.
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
    /// On the ground both branches fire, so the jump is applied and doubleJump becomes true; in the
    /// air, one more jump is allowed while doubleJump is false.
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
    /// Pushes forward at a quarter of speed in the facing direction; att feeds the Animator's att
    /// flag through Aniim.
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
    /// Besides the shared guards, casting needs ground, so a roll in the air does nothing and t1
    /// keeps counting.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            ce.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns cheem at da 0.2 s after the cast, and skips it if the fighter was hit or died during
    /// that wait. When facing left, it flips the clone's x scale so the clone points the same way.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (!hurt && !chet && !die)
        {
            GameObject BanClone = Instantiate(cheem, da.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0f)
            {
                float dieLim = BanClone.transform.localScale.x;
                dieLim *= -1;

                BanClone.transform.localScale = new Vector3(dieLim, BanClone.transform.localScale.y, 1);
            }
        }
    }

    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            ce.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());

        }
    }
    /// <summary>
    /// Fires nine Dan clones in three passes over ban[0], ban[1] and ban[2], with 0.1 s between
    /// points and 0.2 s before each pass, 1.1 s in all. Facing is read at each spawn, so a turn
    /// mid-burst flips the later shots, and spawning continues even if the fighter is hit.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone = Instantiate(Dan, ban[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0f)
        {
            float dieLim = BanClone.transform.localScale.x;
            dieLim *= -1;

            BanClone.transform.localScale = new Vector3(dieLim, BanClone.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone1 = Instantiate(Dan, ban[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0f)
        {
            float dieLim = BanClone1.transform.localScale.x;
            dieLim *= -1;

            BanClone1.transform.localScale = new Vector3(dieLim, BanClone1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone2 = Instantiate(Dan, ban[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0f)
        {
            float dieLim = BanClone2.transform.localScale.x;
            dieLim *= -1;

            BanClone2.transform.localScale = new Vector3(dieLim, BanClone2.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanClone3 = Instantiate(Dan, ban[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0f)
        {
            float dieLim = BanClone3.transform.localScale.x;
            dieLim *= -1;

            BanClone3.transform.localScale = new Vector3(dieLim, BanClone3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone4 = Instantiate(Dan, ban[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0f)
        {
            float dieLim = BanClone4.transform.localScale.x;
            dieLim *= -1;

            BanClone4.transform.localScale = new Vector3(dieLim, BanClone4.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone5 = Instantiate(Dan, ban[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0f)
        {
            float dieLim = BanClone5.transform.localScale.x;
            dieLim *= -1;

            BanClone5.transform.localScale = new Vector3(dieLim, BanClone5.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanClone6 = Instantiate(Dan, ban[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0f)
        {
            float dieLim = BanClone6.transform.localScale.x;
            dieLim *= -1;

            BanClone6.transform.localScale = new Vector3(dieLim, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone7 = Instantiate(Dan, ban[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0f)
        {
            float dieLim = BanClone7.transform.localScale.x;
            dieLim *= -1;

            BanClone7.transform.localScale = new Vector3(dieLim, BanClone7.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone8 = Instantiate(Dan, ban[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0f)
        {
            float dieLim = BanClone8.transform.localScale.x;
            dieLim *= -1;

            BanClone8.transform.localScale = new Vector3(dieLim, BanClone8.transform.localScale.y, 1);
        }
    }

    /// <summary>
    /// Sets only the flag; within this class its effect is the 1.5 s lock in Update and the skil3
    /// Animator flag.
    /// </summary>
    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            ce.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;


        }
    }
    /// <summary>
    /// For danh and cau, Random.Range(1, 9) gives 1 to 8, so 1 hit in 8 launches the fighter (die,
    /// full speed and jumpHigh away from the hitter). The other hits push it away at half speed
    /// with zero vertical velocity. bay and kik always launch it; box sets the flags without moving
    /// it.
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
                // If this fighter is right of the hitter, x velocity is positive, so it is pushed
                // away. During a skill lock speed and jumpHigh are 0, so a hit then gives no
                // knockback.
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
        // cau plays no sound and uses the heavy hurt2 timer.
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
        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs every physics step while overlapping, so the flags are set again and again and cau
    /// rerolls its 1-in-8 launch each step. The hurt timers keep counting meanwhile, so a stun can
    /// end after its full length and be set again on the next step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // giu stuns through hurt2 but sets neither die nor velocity.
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
            // Lifts straight up at a quarter of jumpHigh and removes horizontal motion on every
            // step of the overlap.
            mybody.velocity = new Vector2(0, jumpHigh / 4);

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
