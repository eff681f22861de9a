/*
 * Drives a 2D player character: Update advances timers, moves the body from the held direction
 * flags, and winds down attack, skill and hurt states, while Aniim mirrors those flags into the
 * Animator every frame. UI-style entry points (Left, Right, Thooi, JuMp, ATTACKK, Skill1–3) only
 * set flags or velocities, and the skill coroutines spawn prefabs after short delays. Trigger and
 * collision callbacks raise the hurt, hurt1, hurt2, die and dinh flags that block movement until
 * Update clears them. Facing is carried only by the sign of transform.localScale.x, which every
 * attack and skill reads to pick a direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shik : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Left and Right and cleared together by Thooi; if both are true,
    /// Update applies L first and then R, so R wins.
    /// </summary>
    bool R, L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground-check centre for the OverlapCircle test, also the spawn point for skill 1 and the
    /// first skill 3 wave, and the holder of the AudioSource played by Skill3.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform[] ban;
    /// <summary>
    /// Holds the AudioSource played by Skill1 and Skill2, and gives the x position of the second,
    /// opposite-moving skill 3 wave.
    /// </summary>
    public Transform cc;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    public GameObject skil1;
    public GameObject Dan;
    public GameObject skil3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Seconds hurt1 and hurt2 stay active, counted by ht1 and ht2 in Update.
    /// </summary>
    public float hu1;
    public float hu2;


    float ht1;
    float ht2;
    public bool die;

    public bool chet;
    public float Mau;
    public float mauMax;
    /// <summary>
    /// True while pressed against a wall in the air; it blocks horizontal input in Update.
    /// </summary>
    public bool dinh;
    // Start is called before the first frame update
    void Start()
    {
        // Mau is filled here, but the death check in Update reads the static HealthPla.Mau.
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
        
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Once set, chet is never cleared by this class.
        if(HealthPla.Mau<0)
        {
            chet = true;
        }
        // Runs before the ground test below, so the Animator receives the ground value from the
        // previous frame.
        Aniim();

        // Radius 0.1 around ce, tested only against layers in las.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
         // Input velocity is ignored while hurt, wall-stuck or knocked down, so knockback
         // velocities from the trigger handlers are not overwritten.
         if (!hurt&&!dinh&&!die)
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
        
        // Touching ground re-arms the air jump that JuMp spends.
        if (ground)
        {
            doubleJump = false;
        }
        if(att)
        {
            attTimer += Time.deltaTime;
            if(attTimer>MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Skill 1 roots the player for just over one second by zeroing speed and jumpHigh every
        // frame. On expiry it writes the fixed values 10 and 12, not whatever the inspector held.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }

        }
        else { demSkil1 = 0; }
        // Skill 2 only blocks jumping for 1.5 s; horizontal movement stays free, so the character
        // can turn while SKK2 is still spawning.
        if (sk2)
        {
            
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }

        }
        else { demSkil2 = 0; }
        // Skill 3 holds the character at or below y = 0.6 while SKK3 has gravity switched off.
        // Gravity comes back as 3 after 1.5 s, together with speed 10 and jump 12.
        if (sk3)
        {
            if(transform.position.y>0.6f)
            {
                transform.position = new Vector3(transform.position.x, 0.6f, transform.position.z);
            }
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                mybody.gravityScale = 3;
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }

        }
        else { demSkil3 = 0; }
        // TruMau runs once per frame while hurt1 lasts, so the total effect grows with frame rate
        // and hu1. On expiry, hurt, die and the stone pose are cleared only if hurt2 is not still
        // running; otherwise the hurt2 branch clears them later.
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
        // The heavier hurt state; it calls TruNhiuMau every frame and, after hu2 seconds, clears
        // every hurt-related flag, including the shared hurt and die.
        if (hurt2)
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
    /// Pushes state to Animator parameters that must exist with these exact names; "stone" is set
    /// elsewhere, from the trigger handler and the hurt expiry code.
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
    /// Blocked during skill 3; the negative x scale is what later code reads as facing left.
    /// </summary>
    public void Left()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(-3.2f, 3.2f, 1);
            L = true;
        }
    }
    public void Right()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(3.2f, 3.2f, 1);
            R = true;
        }
    }
    /// <summary>
    /// Called on button release; it zeroes only horizontal velocity, so a jump or fall continues.
    /// </summary>
    public void Thooi()
    {
        R = false; L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// ground is the value from the last Update, so at most one branch fires per call. In the air
    /// with doubleJump false, the second branch spends the one air jump until ground resets it.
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
    /// The attack lunges a quarter of speed toward the facing side, e.g. speed 10 gives 2.5. This
    /// is overwritten next frame if a direction flag is held.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// The skill cannot start during another skill or while hurt, and only on the ground; t1 is
    /// reset here but not checked.
    /// </summary>
    public void Skill1()
    {
        if(ground&&!hurt&&!sk3&&!sk2)
        {
            cc.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine( SKK1());
           
        }
    }
    /// <summary>
    /// Casts after 0.1 s and is cancelled if the player was hit or knocked down during that delay.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        if (!hurt &&!die)
        {
            // The projectile spawns at the ground-check point and flies 20 units/s toward the
            // facing side, with its sprite mirrored when facing left.
            var BanClone = Instantiate(skil1, ce.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0 && !die)
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-20, 0);
                float scaleX = BanClone.transform.localScale.x;
                scaleX = -scaleX;
                BanClone.transform.localScale = new Vector3(scaleX, BanClone.transform.localScale.y, 1);
            }
            else
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(20, 0);

            }

        }
    }
    /// <summary>
    /// The same gate as Skill1 with sk1 in place of sk2.
    /// </summary>
    public void Skill2()
    {
        if (ground&&!hurt&&!sk3&&!sk1)
        {
           
            cc.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Spawns nine Dan clones, cycling ban[0], ban[1], ban[2] three times, so ban needs at least
    /// three entries. The delays sum to 1.2 s (0.2 + 0.1 + 0.1 per wave, three waves), inside the
    /// 1.5 s jump lock. Facing is re-read at each spawn. No velocity is set here, and hurt does not
    /// stop the sequence.
    /// </summary>
    IEnumerator SKK2 ()
    {
        yield return new WaitForSeconds(0.2f);
        var BanClone = Instantiate(Dan, ban[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone.transform.localScale.x;
            scaleX = -scaleX;
            BanClone.transform.localScale = new Vector3(scaleX, BanClone.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        var BanClone1 = Instantiate(Dan, ban[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone1.transform.localScale.x;
            scaleX = -scaleX;
            BanClone1.transform.localScale = new Vector3(scaleX, BanClone1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        var BanClone2 = Instantiate(Dan, ban[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone2.transform.localScale.x;
            scaleX = -scaleX;
            BanClone2.transform.localScale = new Vector3(scaleX, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        var BanClone3 = Instantiate(Dan, ban[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone3.transform.localScale.x;
            scaleX = -scaleX;
            BanClone3.transform.localScale = new Vector3(scaleX, BanClone3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        var BanClone4 = Instantiate(Dan, ban[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone4.transform.localScale.x;
            scaleX = -scaleX;
            BanClone4.transform.localScale = new Vector3(scaleX, BanClone4.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        var BanClone5 = Instantiate(Dan, ban[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone5.transform.localScale.x;
            scaleX = -scaleX;
            BanClone5.transform.localScale = new Vector3(scaleX, BanClone5.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        var BanClone6 = Instantiate(Dan, ban[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone6.transform.localScale.x;
            scaleX = -scaleX;
            BanClone6.transform.localScale = new Vector3(scaleX, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        var BanClone7 = Instantiate(Dan, ban[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone7.transform.localScale.x;
            scaleX = -scaleX;
            BanClone7.transform.localScale = new Vector3(scaleX, BanClone7.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        var BanClone8 = Instantiate(Dan, ban[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone8.transform.localScale.x;
            scaleX = -scaleX;
            BanClone8.transform.localScale = new Vector3(scaleX, BanClone8.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Launches the player straight up at 25 units/s; the audio comes from ce, not cc as for the
    /// other skills.
    /// </summary>
    public void Skill3()
    {
        if (ground&&!hurt&&!sk1&&!sk2)
        {
            ce.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            mybody.velocity = new Vector2(0,25);
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// After 0.2 s of rise, gravity is switched off so the player hangs until Update restores it.
    /// Two skil3 waves then spawn at the prefab's own y and z, one at ce moving toward the facing
    /// side at 10 units/s and one at cc moving the other way, each mirrored to match its direction.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        mybody.gravityScale = 0;
        var BanClone = Instantiate(skil3, new Vector3(ce.transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);
            float scaleX = BanClone.transform.localScale.x;
            scaleX = -scaleX;
            BanClone.transform.localScale = new Vector3(scaleX, BanClone.transform.localScale.y, 1);
        }
        else
        {
            BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);

        }
        var BanClone1 = Instantiate(skil3, new Vector3(cc.transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
        if (transform.localScale.x > 0)
        {
            BanClone1.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);
            float scaleX = BanClone1.transform.localScale.x;
            scaleX = -scaleX;
            BanClone1.transform.localScale = new Vector3(scaleX, BanClone1.transform.localScale.y, 1);
        }
        else
        {
            BanClone1.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);

        }
    }

    /// <summary>
    /// Each tag picks which hurt timer runs (hurt1 for "danh1" and "bay1", hurt2 for the others)
    /// and whether the player is knocked down (die).
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // The integer Random.Range excludes its maximum, so the result is 1–8 and a knockdown
            // happens 1 time in 8. Otherwise the hit pushes the player half of speed away from the
            // attacker with vertical velocity zero.
            int song = Random.Range(1 , 9);
            if (song == 1)
            {
                die = true;
                // Pushes away from the attacker: if the player is to its right, x velocity is
                // positive. During skill 1 or 3, speed and jumpHigh are zero, so this launch has
                // no force.
                if(transform.position.x>col.transform.position.x)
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
            if(transform.position.x>col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed/2,0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }

            }
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int song1 = Random.Range(1, 9);
            if (song1 == 1)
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
                    mybody.velocity = new Vector2(speed/2 , 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }

            }
        }
        // Knockdown with no push; OnTriggerStay2D keeps re-raising it while the overlap lasts.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            
        }
        // Always a knockdown with a launch away from the source, on the lighter hurt1 timer.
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
        // The same launch as "bay1" but on the hurt2 timer.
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
        // Runs for every trigger, whatever its tag; a collider whose object has no
        // SpriteRenderer is skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs every physics step while overlapping, so these states keep being re-raised and their
    /// hurt timers cannot finish until the overlap ends.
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
        // Holds the player knocked down and rising at a quarter of jumpHigh, e.g. 12 gives 3
        // units/s.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0,jumpHigh / 4);
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            // The 1-in-8 knockdown roll repeats on every physics step of the overlap, so a long
            // stay makes a knockdown very likely.
            int song2 = Random.Range(1, 9);
            if (song2 == 1)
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
    /// This is called once per touching collider. Any non-wall contact in the same step writes
    /// false, so the result depends on callback order. Touching a wall while grounded also clears
    /// dinh.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag=="wall"&&!ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall always releases the wall lock, even while airborne.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if(col.gameObject.tag =="wall")
        {
            dinh = false;
        }
    }
}
