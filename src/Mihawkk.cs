/*
 * Drives a player-controlled 2D fighter. Public methods set movement flags, jump, attack and start
 * three skills, and Update turns that shared state into velocity, timers and animator parameters.
 * Left and Right set a held direction and a facing, which Update applies each frame until Thooi
 * clears it. A skill sets its sk flag and starts a coroutine that spawns projectiles from ban
 * after fixed delays, while Update ends the flag after its window. Trigger callbacks set hurt
 * flags, knockdown and knockback from the hitting collider's tag, and Update runs the hu1/hu2
 * recovery timers that call HealthPla and later clear those flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Mihawkk : MonoBehaviour
{
    /// <summary>
    /// Both are cached in Start. Every velocity change in this class goes through mybody, and every
    /// animator parameter goes through myanim.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags. Left and Right set them, and only Thooi clears them, both together.
    /// While one is set, Update reapplies speed each frame. If both are set, R wins because its
    /// assignment runs second.
    /// </summary>
    bool R = false;
    bool L = false;

    /// <summary>
    /// Recomputed each Update from a circle of radius 0.1 at ce, tested against las. JuMp and the
    /// Skill methods read the value from the latest Update.
    /// </summary>
    public bool ground;

    /// <summary>
    /// True once the air jump has been spent. Update resets it on every frame that ground is true.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// Set by ATTACKK and forced on by sk3, then cleared once attTimer passes MaxAttTimer. Example:
    /// with MaxAttTimer 0.5 at 60 fps, it clears about 31 frames after the attack.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Spawn point for every skill projectile. Its position is read when each shot fires, not when
    /// the skill starts.
    /// </summary>
    public Transform ban;
    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;

    /// <summary>
    /// Skill-active flags. Each one blocks movement input in Update and the start checks of the
    /// other skills. Update clears it once its demSkil counter passes 1.5 s, or 1.7 s for sk3.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill was last accepted. Update adds deltaTime to them, and Skill1-3
    /// reset them to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt gates movement and skill starts. hurt1 and hurt2 are recovery timers of hu1 and hu2
    /// seconds, counted in ht1 and ht2, and they can overlap. die is the knockdown pose, cleared
    /// when a timer ends. chet comes from HealthPla.Mau, and nothing here clears it.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;

    /// <summary>
    /// Filled from mauMax in Start. The death check in Update reads HealthPla.Mau, not this field.
    /// </summary>
    public float Mau;
    public float mauMax;

    /// <summary>
    /// Set by OnCollisionStay2D while touching a wall-tagged collider in the air. It blocks
    /// horizontal input.
    /// </summary>
    public bool dinh;


    void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        

    }
    
    void Update()
    {
        
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // HealthPla.Mau is read as a static member. Only a negative value sets chet, so exactly 0
        // leaves it false.
        if (HealthPla.Mau<0)
        {
            chet = true;
        }
        
        // Aniim runs before ground is recomputed below, so the animator's ground parameter lags
        // one frame.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
       
        // Input moves the body only when no hurt, wall contact, knockdown or skill is active.
        // Otherwise velocity.x is left to knockback or physics. The y component is kept, so jumps
        // and falls carry on.
        if (hurt == false && dinh == false&&die==false && sk1==false && sk2==false && sk3==false)
        {
            if (L == true)
            {
               
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);

            }
            if (R == true)
            {
              
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        
       
      


        if (ground == true)
        {
            doubleJump = false;
        }

        // attTimer only counts while att is set, and it restarts from zero after each clear.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // Outside the skill the counter is held at 0, so each use gets the full 1.5 s. SKK1's
        // single shot at 0.4 s falls inside that window.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0; sk1 = false;
            }
        }
        else demSkil1 = 0;
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0; sk2 = false;
            }
        }
        else demSkil2 = 0;
        // sk3 keeps att on for its whole 1.7 s, which covers SKK3's last shot at 1.6 s.
        if (sk3 == true)
        {
            att = true;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.7f)
            {
                
                demSkil3 = 0; sk3 = false;
            }
        }
        else demSkil3 = 0;
       



        // TruMau runs once per frame for as long as hurt1 is set, so the damage dealt scales with
        // hu1 and with the frame rate. Recovery clears the stone pose, the knockdown and hurt
        // together, unless hurt2 is still running.
        if (hurt1 == true)
        { HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                if (!hurt2)
                {
                    myanim.SetBool("stone", false);
                    die = false;
                    hurt = false;
                }
                // ht1 resets even when hurt2 keeps hurt set, so a later hurt1 gets its full hu1
                // seconds.
                ht1 = 0;
                hurt1 = false;
            }
        }
        // Same as hurt1 but with TruNhiuMau over hu2 seconds. Both can run in the same frame, and
        // hurt2's end clears hurt for both, while hurt1's end leaves it to a running hurt2.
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
    /// Copies the state flags into animator parameters of the same names. speed is the absolute
    /// horizontal velocity, so moving left or right drives the same value.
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



    //                QUAN TRỌNG ------------------------   QUAN TRỌNG -----------------------     QUAN TRỌNG


    public void Left()
    {
        // Negates the x scale to face left. ATTACKK and the SKK routines read the facing from the
        // sign of localScale.x.
        transform.localScale = new Vector3(-3.2f, 3.2f, 1);
        L = true;

    }
    /// <summary>
    /// Mirror of Left. The flag stays set until Thooi, so holding a direction means a call to Right
    /// or Left followed later by Thooi.
    /// </summary>
    public void Right()
    {
        transform.localScale = new Vector3(3.2f, 3.2f, 1);
        R = true;
    }
    /// <summary>
    /// Update only writes velocity while a flag is set, so the horizontal stop happens here.
    /// Vertical velocity is kept.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// A grounded call jumps without spending doubleJump. An airborne call jumps once more and sets
    /// doubleJump, and further airborne calls do nothing until ground resets it. Both branches
    /// replace vertical velocity rather than add to it.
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


    /// <summary>
    /// Lunges at a quarter of speed in the facing direction; for example, speed 8 gives 2 units/s.
    /// If L or R is set and movement is allowed, the next Update overwrites this with full speed.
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
    }


    /// <summary>
    /// Starts only on the ground, unhurt, and with neither other skill active. sk1 itself is not
    /// checked, so a call during sk1 resets t1 and starts another SKK1.
    /// </summary>
    public void Skill1()
    {
        if (ground==true && hurt==false && sk3==false && sk2==false)
        {
            t1 = 0;
            sk1 = true;
            // The sound comes from the AudioSource on ce's object. The danh1 hit plays this
            // object's own AudioSource instead.
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK1());
        }
    }
     /// <summary>
     /// After 0.4 s, spawns one skil1 at ban unless hurt, die or chet is set by then. When facing
     /// left, it mirrors the clone by negating its x scale, so prefab x 2 becomes -2. The clone's z
     /// scale is set to 1.
     /// </summary>
     IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet==false)
        {
            GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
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
    /// Fires two skil2 shots, at 0.4 s and 0.6 s after the start. Each shot rechecks the state, so
    /// a hit in between cancels the second one.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
    }


    /// <summary>
    /// Same gate as Skill1 with sk1 and sk2 excluded, but no sound plays.
    /// </summary>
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
    /// Fires four skil3 shots at 0.4, 0.8, 1.2 and 1.6 s. Each shot is checked and mirrored on its
    /// own, so turning between shots affects only the later ones.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
    }

    //                     HEALTH    -------       HAAA           -----------     QUAN TRỌNG
   
    
        //---------------------trigger-1-lan-------------------
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Each hit tag sets hurt plus one timer flag. A collider carries one tag, so at most one
        // of these branches runs per call.
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
           
            // Integer Random.Range excludes the max, so a runs from 1 to 8. The knockdown (die
            // plus a launch away from the collider) therefore happens 1 time in 8. Otherwise the
            // push is speed/2 horizontally, with vertical velocity zeroed.
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                // Pushes away from the hitter: if this fighter is to the right of the collider, x
                // is positive.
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

        
        // box1 knocks down without changing velocity.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
           
            die = true;

        }

        // bay1 always knocks down, with a fixed horizontal launch of 10 rather than speed. kik1
        // does the same using hurt2.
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


        // Any collider drawn on the sorting layer "stone" sets the stone animator flag, whatever
        // its tag. Only the end of a hurt timer clears it.
        SpriteRenderer sr = col.gameObject.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sortingLayerName == "stone")
        {

            myanim.SetBool("stone", true);
        }

    }
        //---------------trigger-stay------------------
    private void OnTriggerStay2D(Collider2D col)
    {
        
        // Runs every physics step while overlapping, so these tags keep re-setting the hurt flags,
        // and recovery cannot hold while contact lasts. box1 and len1 also keep die set.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
        
            die = true;

        }
        // giu1 holds hurt without knockdown or knockback.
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
            // len1 sets an upward velocity of 3 on each step of contact, replacing any horizontal
            // motion.
            mybody.velocity = new Vector2(0, 3);
        }

        // cau1 rolls the 1-in-8 knockdown again on every step of contact. Over 10 steps, the
        // chance of at least one knockdown is 1 - (7/8)^10, about 74%.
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
        
    }



    //---------------------trigger-out-------------------------


    private void OnCollisionStay2D(Collision2D col)
    {
        // Unity calls this once per touching collider, so when a wall and another collider both
        // touch, the last call in a step decides dinh. ground is the value from the latest Update.
        if ((col.gameObject.tag == "wall")&&ground==false) 
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        // Leaving one wall clears dinh even if another wall still touches; that wall's next stay
        // callback sets it again.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
