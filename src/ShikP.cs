/*
 * Each Update first advances three skill cooldown counters and a three-second start delay and
 * pushes state flags to the Animator. It then runs random movement, the ground check, delayed
 * facing flips, a linecast attack check, skill timers and hurt recovery, in that order. Skill1,
 * Skill2 and Skill3 each refuse to start while another sk flag is set. Their coroutines spawn
 * projectiles while Update times the skill and then restores speed, jumpHigh and gravity. Trigger
 * callbacks set hurt, hurt1, hurt2 and die by collider tag, and Update clears them once ht1 or ht2
 * passes hu1 or hu2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opponent driven by random rolls each frame: it moves, jumps, faces and attacks a target tagged
/// "ene", runs three timed skills, and reacts to hits by tag. Every frame calls
/// FindGameObjectWithTag; while no target exists, facing is skipped.
/// </summary>
public class ShikP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;

    public float speed;
    public float jumpHigh;

    private bool R;
    private bool L;

    /// <summary>
    /// Set each frame by the overlap circle at ce; a grounded frame also clears doubleJump.
    /// </summary>
    public bool ground;
    public bool doubleJump;

     public Transform ce;
    /// <summary>
    /// Layers that count as ground for the 0.1-radius circle check.
    /// </summary>
    public LayerMask las;

    public bool att;

    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Spawn points for Skill2's shots; SKK2 reads indices 0, 1 and 2, so it needs at least three
    /// entries.
    /// </summary>
    public Transform[] ban;
    public Transform cc;

    /// <summary>
    /// Each stays true until Update's matching demSkil timer passes its limit, and while one is set
    /// the other two skills cannot start.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public GameObject skil1;
    public GameObject Dan;
    public GameObject skil3;


    /// <summary>
    /// Seconds elapsed in the current skill; forced back to 0 whenever the matching sk flag is
    /// false.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Cooldown counters that grow by deltaTime every frame with no cap. A skill may start once its
    /// t reaches its max, and starting resets that t to 0, so max2 = 5 makes Skill2 eligible five
    /// seconds after its last use.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    public bool hurt;

    /// <summary>
    /// Two separate stun timers: hurt1 lasts hu1 seconds counted in ht1, hurt2 lasts hu2 seconds
    /// counted in ht2.
    /// </summary>
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;

    private float ht1;
    private float ht2;

    /// <summary>
    /// die marks a knockdown that the hurt timers clear; chet is only ever set to true in this
    /// class.
    /// </summary>
    public bool die;

    public bool chet;

    public float Mau;
    public float mauMax;

    /// <summary>
    /// Start-up delay in seconds; Movve is blocked until it exceeds 3.
    /// </summary>
    public float demm;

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
    void Update()
    {
        // Re-queried every frame, so a target tagged later is picked up; null while nothing
        // carries the tag.
        plaa = GameObject.FindGameObjectWithTag("ene");

        // Counting stops once demm reaches 3; the last increment carries it past 3, which is what
        // opens the movement gate below.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Runs before this frame's state changes, so the Animator gets the flags as the previous
        // frame and any trigger callbacks left them.
        Aniim();

        // chet latches: nothing here sets it back to false.
        if (HealthPla.Mau <= 0)
        {
            chet = true;

        }
        if (!hurt && demm > 3 && !chet && !die && !sk1)
        {
            Movve();
        }

      

        // Written after Aniim, so the animator's ground value trails the physics by one frame.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        //x
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            // A new coroutine starts every frame and each flips the scale 0.5 s later, so facing
            // follows the target's side with a half-second lag; the scale magnitude is fixed at
            // 3.2.
            StartCoroutine(XOOay1());
            
        }
        else if (plaa != null) 
        {
            StartCoroutine(XOOay2());
        }

        // Landing re-arms the single air jump that Jumpp allows.
        if (ground)
        {
            doubleJump = false;
        }

        //attack

        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // Refreshed only while idle; during hurt or a skill sightAtt keeps its last value, but
            // the attack branch below also needs those flags clear.
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }


        if (sightAtt && !hurt && !chet && !sk1 && !sk2 && !sk3)
        {
            Attackk();
        }
        else
        {
            att = false;
        }


        //skill1

        if (sk1)
        {
            // Roots the body for just over 1 s, then sets speed 10 and jumpHigh 12 as fixed
            // numbers, replacing whatever values were there before.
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

        //skill2
        if (sk2)
        {
            // Blocks jumping for 1.5 s; SKK2's nine shots span 1.2 s, so they finish inside this
            // window.
            jumpHigh = 0;

            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        //skill3

        if (sk3)
        {
            // Holds the body at or below y = 0.6 for the whole skill, after SKK3 has zeroed
            // gravity.
            if (transform.position.y > 0.6f)
            {
                transform.position = new Vector3(transform.position.x, 0.6f, transform.position.z);
            }
            speed = 0;
            jumpHigh = 0;

            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                // Restores gravity to a fixed 3 rather than to the value SKK3 replaced.
                mybody.gravityScale = 3;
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
            // Called every frame while hurt1 is set, not once per hit.
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // If hurt2 is also running, its own timer clears hurt, die and stone, so the end
                // of hurt1 does not cut that stun short.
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
            // Called every frame while hurt2 is set.
            HealthPla.TruNhiuMau();

            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                // Clears hurt and die even if hurt1 is still counting.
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

        // Absolute horizontal velocity, so the value is the same in either facing.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

     void Movve()
    {
        // The int Range excludes its upper bound, so a is 1–149. Ten values walk forward, four
        // stop when grounded, and 80, 20, 30 or 40 try a jump or a skill, each about 1 in 149 per
        // frame.
        int a = UnityEngine.Random.Range(1, 150);

        if (!hurt)
        {
            if (a >= 1 && a <= 10)
            {
                // Direction comes from facing: a positive x scale walks right at speed, a negative
                // one walks left.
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

            // Skill1 also needs att false; skills 1 and 3 zero horizontal velocity before they
            // start.
            if (a == 20 && !att && t1 >= max1)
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
    /// From the ground, the first branch lifts and the second, with doubleJump cleared, lifts again
    /// to the same jumpHigh and sets doubleJump. A later call in the air does nothing until a
    /// grounded frame clears doubleJump. Walking off a ledge without jumping leaves one air jump.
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
    /// Sets att and creeps forward at a quarter of speed: speed 10 gives 2.5 in the facing
    /// direction.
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
    /// Needs ground, no hurt and no other skill; plays cc's AudioSource, resets the cooldown and
    /// leaves the spawn to SKK1.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3 && !sk2)
        {
            cc.GetComponent<AudioSource>().Play();

            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.1 s, and only if neither hurt nor die is set, fires one skil1 clone from ce at 20
    /// units/s in the facing direction, mirroring its x scale when facing left.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);

        if (!hurt && !die)
        {
            GameObject BanClone = (GameObject)Instantiate(skil1, ce.transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-20, 0);

                float x = BanClone.transform.localScale.x;
                x = -x;

                BanClone.transform.localScale = new Vector3(x, BanClone.transform.localScale.y, 1);
            }
            else
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(20, 0);
            }
        }



    }
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            cc.GetComponent<AudioSource>().Play();

            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Fires nine Dan clones that cycle through ban[0], ban[1] and ban[2] three times. It waits 0.2
    /// s before the first shot, 0.1 s between shots in a round and 0.2 s between rounds, 1.2 s in
    /// all. Clones are only mirrored for left facing and no velocity is set here. Unlike SKK1, it
    /// keeps firing when hurt.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);

        GameObject BanClone = (GameObject)Instantiate(Dan, ban[0].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float x = BanClone.transform.localScale.x;
            x = -x;

            BanClone.transform.localScale = new Vector3(x, BanClone.transform.localScale.y, 1);
        }



        yield return new WaitForSeconds(0.1f);

        GameObject BanClone1 = (GameObject)Instantiate(Dan, ban[1].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float x = BanClone1.transform.localScale.x;
            x = -x;

            BanClone1.transform.localScale = new Vector3(x, BanClone1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone2 = (GameObject)Instantiate(Dan, ban[2].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float x = BanClone2.transform.localScale.x;
            x = -x;

            BanClone2.transform.localScale = new Vector3(x, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);

        GameObject BanClone3 = (GameObject)Instantiate(Dan, ban[0].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float x = BanClone3.transform.localScale.x;
            x = -x;

            BanClone3.transform.localScale = new Vector3(x, BanClone3.transform.localScale.y, 1);
        }



        yield return new WaitForSeconds(0.1f);

        GameObject BanClone4 = (GameObject)Instantiate(Dan, ban[1].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float x = BanClone4.transform.localScale.x;
            x = -x;

            BanClone4.transform.localScale = new Vector3(x, BanClone4.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone5 = (GameObject)Instantiate(Dan, ban[2].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float x = BanClone5.transform.localScale.x;
            x = -x;

            BanClone5.transform.localScale = new Vector3(x, BanClone5.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.2f);

        GameObject BanClone6 = (GameObject)Instantiate(Dan, ban[0].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float x = BanClone6.transform.localScale.x;
            x = -x;

            BanClone6.transform.localScale = new Vector3(x, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone7 = (GameObject)Instantiate(Dan, ban[1].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float x = BanClone7.transform.localScale.x;
            x = -x;

            BanClone7.transform.localScale = new Vector3(x, BanClone7.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone8 = (GameObject)Instantiate(Dan, ban[2].transform.position, Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            float x = BanClone8.transform.localScale.x;
            x = -x;

            BanClone8.transform.localScale = new Vector3(x, BanClone8.transform.localScale.y, 1);
        }





    }
    /// <summary>
    /// Plays ce's AudioSource instead of cc's, launches straight up at 25 and leaves the rest to
    /// SKK3 and Update's sk3 branch.
    /// </summary>
    public void Skill3()
    {
        if (ground && !hurt && !sk1 && !sk2)
        {
            ce.GetComponent<AudioSource>().Play();

            t3 = 0;
            sk3 = true;
            mybody.velocity = new Vector2(0, 25);
            StartCoroutine(SKK3());

        }
    }
    /// <summary>
    /// After 0.2 s, zeroes gravity and spawns two skil3 clones at the prefab's own y and z. One
    /// spawns at ce's x and moves 10 units/s in the facing direction; the other spawns at cc's x
    /// and moves 10 units/s the opposite way. A clone's x scale is flipped whenever it moves left.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        mybody.gravityScale = 0;

        GameObject BanClone = (GameObject)Instantiate(skil3, new Vector3(ce.transform.position.x, skil3.transform.position.y, skil3.transform.position.z)
            , Quaternion.identity);

        if (transform.localScale.x < 0)
        {
            BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);

            float x = BanClone.transform.localScale.x;
            x = -x;

            BanClone.transform.localScale = new Vector3(x, BanClone.transform.localScale.y, 1);
        }
        else
        {
            BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        }

        GameObject BanClone1 = (GameObject)Instantiate(skil3, new Vector3(cc.transform.position.x, skil3.transform.position.y, skil3.transform.position.z)
           , Quaternion.identity);

        if (transform.localScale.x > 0)
        {
            BanClone1.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);

            float x = BanClone1.transform.localScale.x;
            x = -x;

            BanClone1.transform.localScale = new Vector3(x, BanClone1.transform.localScale.y, 1);
        }
        else
        {
            BanClone1.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        }

    }

    /// <summary>
    /// The tag picks the reaction: danh1 (with sound) and bay1 start hurt1, while cau1, box1 and
    /// kik1 start hurt2. Knockback points away from the collider, so if this object is to its
    /// right, the x velocity is positive.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();

            hurt = true;
            hurt1 = true;
            // Range(1, 9) gives 1–8, so one hit in eight knocks down with a launch of (speed,
            // jumpHigh); the rest slide at speed/2 with vertical velocity zeroed.
            int c = UnityEngine.Random.Range(1, 9);
            if (c == 1)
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

        if (col.tag == "cau1")
        {
           

            hurt = true;
            hurt2 = true;
            int c = UnityEngine.Random.Range(1, 9);
            if (c == 1)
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

        // Knocks down without touching velocity.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            
             

            die = true;
           
        }

        // bay1 and kik1 always knock down, with a fixed horizontal 10 instead of speed.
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

        // Colliders touching this without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
           
            // Only the hurt timers in Update set stone back to false.
            myanim.SetBool("stone", true);
          

        }




    }
    /// <summary>
    /// Ends of the attack linecast in Update; any collider on the mas layers between them makes
    /// sightAtt true.
    /// </summary>
    public Transform stat;
    public Transform attt;

    public bool sightAtt;

    public LayerMask mas;

    /// <summary>
    /// Runs every physics step while overlapping, so these tags keep re-arming hurt and the stun
    /// lasts as long as the overlap. A held cau1 rolls the one-in-eight knockdown again each step,
    /// and len1 resets velocity to (0, 3) each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;

            die = true;

        }

        // Holds hurt2 without knockdown or any change of velocity.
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
            mybody.velocity = new Vector2(0, 3);
        }

        if (col.tag == "cau1")
        {


            hurt = true;
            hurt2 = true;
            int c = UnityEngine.Random.Range(1, 9);
            if (c == 1)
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
