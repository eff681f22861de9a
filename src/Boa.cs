/*
 * Drives a 2D character from button-style calls. Left, Right and Thooi set direction flags, and
 * Update turns those flags into horizontal velocity; JuMp, ATTACKK and Skill1–Skill3 set velocity
 * directly or start coroutines that spawn prefabs. Update is the hub: it advances timers, runs the
 * ground check, clears the attack, skill and hurt flags once their timers pass their limits, and
 * through Aniim copies every flag into Animator parameters. The trigger and collision callbacks
 * set hurt, hurt1, hurt2, die and dinh, which block movement until Update's timers clear them.
 * While hurt1 or hurt2 is set, Update calls into HealthPla every frame, and chet follows
 * HealthPla.Mau.
 */
using UnityEngine;
using System.Collections;

public class Boa : MonoBehaviour
{
    /// <summary>
    /// Both components are fetched in Start, and every later method reads them without a null
    /// check, so the GameObject must carry a Rigidbody2D and an Animator.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;

    [Header("Ck")]
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Left and Right each set only their own flag, and only Thooi clears them, so both can be true
    /// at once. In that case R wins, because Update assigns its velocity second.
    /// </summary>
    private bool R, L;
    /// <summary>
    /// Recomputed once per Update, so JuMp and the Skill methods read the value from the most
    /// recent frame.
    /// </summary>
    public bool ground;
    /// <summary>
    /// True once the single air jump is spent. Update clears it on every frame that ground is true.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    /// <summary>
    /// att stays true until attTimer passes MaxAttTimer. For example, with MaxAttTimer 0.5 at 60
    /// fps, it clears after 31 frames, because 31/60 ≈ 0.517.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    [Header("Chieu")]
    public Transform ban;
    public Transform[] us;
    public GameObject[] skil3;
    public GameObject skil2;
    /// <summary>
    /// Each flag lasts a fixed time counted in the matching demSkil field: 2 s, 1.5 s and 3 s. Each
    /// counter is held at zero while its flag is off.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Counts seconds since the matching skill last started; the skill methods zero it.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1, max2, max3;
    [Header("Bithurt")]
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1, ht2;
    /// <summary>
    /// Set by the heavier hits. It blocks movement and drives the "die" parameter until a hurt
    /// timer clears it.
    /// </summary>
    public bool die;
    /// <summary>
    /// Set once HealthPla.Mau drops below zero; nothing in this class sets it back to false.
    /// </summary>
    public bool chet;
    [Header("Data")]
    public float Mau;
    public float mauMax;
    /// <summary>
    /// True while touching a "wall" in the air. It suppresses the L/R velocity in Update.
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

    /// <summary>
    /// Aniim runs before the ground check, so the Animator's "ground" parameter always lags the
    /// physics check by one frame.
    /// </summary>
    private void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        // Tests a circle of radius 0.1 around ce's position, against the layers in las only.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f,las);
        // When any blocker is set, the code leaves horizontal velocity alone, so knockback from
        // the trigger callbacks or the SKK3 freeze is not overwritten by held input.
        if (hurt == false && dinh == false && die == false && sk3 == false)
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
        
        if (ground == true)
        {
            doubleJump = false;
        }
        if (att == true)
        {
            // attTimer only counts while att is set, and it restarts from zero after each expiry.
            attTimer += Time.deltaTime;
            if(attTimer> MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 2)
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
        // While sk3 is set, the character ignores L/R input, because the movement check above
        // excludes it.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3f)
            {
                // Undoes the freeze applied in SKK3. speed and jumpHigh are set to the fixed
                // values 10 and 12, not to the values they held before the skill.
                mybody.isKinematic = false;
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
        // TruMau runs once per frame for as long as hurt1 is set, so the number of calls depends
        // on frame rate. For example, with hu1 = 1 at 60 fps, ht1 first exceeds 1 on frame 61,
        // giving 61 calls. A new hit while the flag is set does not reset ht1.
        if (hurt1 == true)
        {
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                // hurt is shared. hurt1 expiring clears hurt, die and the stone animation only if
                // hurt2 is not still draining; hurt2 expiring clears them while hurt1 keeps
                // draining.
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
        if (hurt2 == true)
        {
            // The same per-frame pattern as hurt1, using TruNhiuMau and the separate ht2/hu2
            // timer.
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
    /// Each string must match a parameter name in the Animator controller. "speed" receives only
    /// the magnitude of horizontal velocity, so it is the same whichever way the character faces.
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
    /// <summary>
    /// Facing is stored only as the sign of localScale.x. ATTACKK and the skill coroutines read
    /// that sign to pick their direction.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.1f, 3.1f, 1);
        L = true;   
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.1f, 3.1f, 1);
        R = true;
    }
    /// <summary>
    /// Zeroes horizontal velocity immediately and keeps the vertical part, so releasing input
    /// mid-jump does not cancel the fall or the rise.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }
    /// <summary>
    /// The two checks are independent. A grounded jump leaves doubleJump false, so one extra jump
    /// is still available after leaving the ground.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void ATTACKK()
    {
        // ATTACKK has no ground, hurt or skill check, so it can fire at any time.
        att = true;
        // Lunges at a quarter of speed in the facing direction; for example, speed 10 gives 2.5.
        // If L or R is held, Update overwrites this on the next frame.
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        // Blocked while another skill or a hit is active. sk1 itself is not checked.
        if(ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
            // The sound comes from the AudioSource on ce's GameObject, which therefore must have
            // one.
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.1 s, leaps forward at half speed with the full jump height. The facing is read at
    /// that moment, not when the skill started.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 2, jumpHigh);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 2, jumpHigh);
        }
    }
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Fires ten copies of skil2 from ban's position. The first comes at 0.4 s, then one every 0.1
    /// s, so the last is at 1.3 s, before sk2 expires at 1.5 s. Facing is checked per shot, so
    /// turning mid-burst mirrors only the later shots.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);
        ban.gameObject.GetComponent<AudioSource>().Play();
        GameObject BanClone = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if(transform.localScale.x < 0)
        {
           // Negates the clone's own x-scale, so mirroring works whatever scale the skil2 prefab
           // has.
           float t = BanClone.transform.localScale.x;
            t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone1 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone1.transform.localScale.x;
            t = -t;
            BanClone1.transform.localScale = new Vector3(t, BanClone1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone2 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone2.transform.localScale.x;
            t = -t;
            BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone3 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone3.transform.localScale.x;
            t = -t;
            BanClone3.transform.localScale = new Vector3(t, BanClone3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone4 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone4.transform.localScale.x;
            t = -t;
            BanClone4.transform.localScale = new Vector3(t, BanClone4.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone5 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone5.transform.localScale.x;
            t = -t;
            BanClone5.transform.localScale = new Vector3(t, BanClone5.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone6 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone6.transform.localScale.x;
            t = -t;
            BanClone6.transform.localScale = new Vector3(t, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone7 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone7.transform.localScale.x;
            t = -t;
            BanClone7.transform.localScale = new Vector3(t, BanClone7.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone8 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone8.transform.localScale.x;
            t = -t;
            BanClone8.transform.localScale = new Vector3(t, BanClone8.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone9 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone9.transform.localScale.x;
            t = -t;
            BanClone9.transform.localScale = new Vector3(t, BanClone9.transform.localScale.y, 1);
        }
    }
    public void Skill3()
    {
        // Same gating as Skill1. Here the sound plays before t3 is reset, the reverse of the other
        // two skills; no other behaviour depends on that order.
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
           StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Timeline: a leap at 0.1 s, then a freeze at 0.7 s, then five volleys at 0.7, 0.9, 1.1, 1.3
    /// and 1.5 s. Each volley spawns skil3[i] at us[i] for i = 0, 1, 2, so both arrays need at
    /// least three entries. The freeze lasts until Update ends sk3 at 3 s.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 2, jumpHigh);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 2, jumpHigh);
        }
        yield return new WaitForSeconds(0.6f);
        // The Rigidbody2D becomes kinematic with zero velocity. speed and jumpHigh drop to 0, so
        // any knockback or jump during the freeze produces zero velocity.
        mybody.isKinematic = true;
        mybody.velocity = Vector2.zero;
        speed = 0;
        jumpHigh = 0;
         // Each clone is mirrored the same way as in SKK2.
         GameObject BanClone  = (GameObject)Instantiate(skil3[0], us[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone.transform.localScale.x;
            t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
        }
        GameObject BanClone1 = (GameObject)Instantiate(skil3[1], us[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone1.transform.localScale.x;
            t = -t;
            BanClone1.transform.localScale = new Vector3(t, BanClone1.transform.localScale.y, 1);
        }
        GameObject BanClone2 = (GameObject)Instantiate(skil3[2], us[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone2.transform.localScale.x;
            t = -t;
            BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone3 = (GameObject)Instantiate(skil3[0], us[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone3.transform.localScale.x;
            t = -t;
            BanClone3.transform.localScale = new Vector3(t, BanClone3.transform.localScale.y, 1);
        }
        GameObject BanClone4 = (GameObject)Instantiate(skil3[1], us[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone4.transform.localScale.x;
            t = -t;
            BanClone4.transform.localScale = new Vector3(t, BanClone4.transform.localScale.y, 1);
        }
        GameObject BanClone5 = (GameObject)Instantiate(skil3[2], us[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone5.transform.localScale.x;
            t = -t;
            BanClone5.transform.localScale = new Vector3(t, BanClone5.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone6 = (GameObject)Instantiate(skil3[0], us[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone6.transform.localScale.x;
            t = -t;
            BanClone6.transform.localScale = new Vector3(t, BanClone6.transform.localScale.y, 1);
        }
        GameObject BanClone7 = (GameObject)Instantiate(skil3[1], us[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone7.transform.localScale.x;
            t = -t;
            BanClone7.transform.localScale = new Vector3(t, BanClone7.transform.localScale.y, 1);
        }
        GameObject BanClone8 = (GameObject)Instantiate(skil3[2], us[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone8.transform.localScale.x;
            t = -t;
            BanClone8.transform.localScale = new Vector3(t, BanClone8.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone9 = (GameObject)Instantiate(skil3[0], us[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone9.transform.localScale.x;
            t = -t;
            BanClone9.transform.localScale = new Vector3(t, BanClone9.transform.localScale.y, 1);
        }
        GameObject BanClone10 = (GameObject)Instantiate(skil3[1], us[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone10.transform.localScale.x;
            t = -t;
            BanClone10.transform.localScale = new Vector3(t, BanClone10.transform.localScale.y, 1);
        }
        GameObject BanClone11 = (GameObject)Instantiate(skil3[2], us[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone11.transform.localScale.x;
            t = -t;
            BanClone11.transform.localScale = new Vector3(t, BanClone11.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone12 = (GameObject)Instantiate(skil3[0], us[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone12.transform.localScale.x;
            t = -t;
            BanClone12.transform.localScale = new Vector3(t, BanClone12.transform.localScale.y, 1);
        }
        GameObject BanClone13 = (GameObject)Instantiate(skil3[1], us[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone13.transform.localScale.x;
            t = -t;
            BanClone13.transform.localScale = new Vector3(t, BanClone13.transform.localScale.y, 1);
        }
        GameObject BanClone14 = (GameObject)Instantiate(skil3[2], us[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone14.transform.localScale.x;
            t = -t;
            BanClone14.transform.localScale = new Vector3(t, BanClone14.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Tags are tested in separate if blocks, not an else-chain, so each tag is checked against the
    /// same collider. Knockback always points away from the collider: if this object's x is
    /// greater, it is pushed to the positive x side.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            // Only "danh1" plays this object's own AudioSource.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, so a is 1 to 8. A roll of 1, a
            // 1-in-8 chance, sets die and gives full knockback with jumpHigh lift. Every other
            // roll gives a flat push at half speed.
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
        // Same roll as "danh1", but it starts hurt2, the TruNhiuMau drain, instead of hurt1.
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
        // No knockback; the character is pinned in place by the die and hurt flags alone.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always a heavy hit: die is set and full knockback is applied, with no random roll.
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
        // This runs for every trigger whatever its tag; triggers without a SpriteRenderer are
        // skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step of overlap, so flags set here are re-asserted continuously. A
    /// hurt timer that expires while the overlap continues is restarted on the next step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Starts the hurt2 drain and blocks movement, but sets neither die nor velocity.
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
            // Sets velocity to 3 straight up and zeroes horizontal motion, on every step while
            // overlapping.
            mybody.velocity = new Vector2(0, 3f);
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            // This roll repeats on every physics step, so the chance of the heavy outcome grows
            // the longer the overlap lasts. After n steps, the chance that no roll has hit is
            // (7/8)^n.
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
    /// <summary>
    /// Runs once per touching collider. When a wall and another collider touch together, each
    /// callback overwrites dinh, so the result depends on which callback runs last.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Clears dinh as soon as contact with a wall ends, even if another wall is still touching.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
