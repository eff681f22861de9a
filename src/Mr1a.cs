/*
 * A 2D character driven by public calls for moving, jumping, attacking and three skills. Update
 * advances the timers, checks for the ground, applies movement and expires the attack, skill and
 * hurt states. Aniim mirrors those flags into the Animator. Trigger and collision callbacks set
 * the hurt and die flags and apply knockback, which Update later clears. While any of hurt, die or
 * dinh is set, Update stops driving the horizontal velocity.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using System;

public class Mr1a : MonoBehaviour

{


    Rigidbody2D mybody;

    Animator myanim;


    public float speed,jumpHigh;

    /// <summary>
    /// These are held movement flags set by Left and Right and cleared only by Thooi.
    /// </summary>
    bool R,L;

    /// <summary>
    /// doubleJump is true once the single extra air jump has been used, and is reset while
    /// grounded.
    /// </summary>
    public bool ground,doubleJump;

    public Transform ce;

    public LayerMask las;


    public bool att;

    public float attTimer,MaxAttTimer;


    public Transform ban;

    public GameObject skil3;


    public bool sk1,sk2,sk3;

    /// <summary>
    /// demSkil1 to demSkil3 are the elapsed seconds of each active skill, kept at zero while that
    /// skill is off.
    /// </summary>
    public float demSkil1,demSkil2,demSkil3;

    /// <summary>
    /// t1 to t3 are the seconds since each skill was last started. They begin at 0 and grow every
    /// frame.
    /// </summary>
    public float t1,t2,t3;

    public float max1,max2,max3;


    public bool hurt,hurt1,hurt2;

    /// <summary>
    /// hu1 and hu2 are how long, in seconds, the hurt1 and hurt2 states last before Update clears
    /// them.
    /// </summary>
    public float hu1,hu2;

    float ht1,ht2;



    public bool die,chet;


    public float Mau,mauMax;


    /// <summary>
    /// dinh is true while touching a "wall" in the air, which blocks horizontal input.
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

        // These counters keep growing without limit until the matching Skill method resets them to
        // 0.
        t1 += Time.deltaTime;

        t2 += Time.deltaTime;

        t3 += Time.deltaTime;


        if(HealthPla.Mau < 0)

        {

            chet = true;

        }


        // Aniim runs before the ground check below, so the Animator gets the ground value from the
        // previous frame.
        Aniim();

        ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);


        // Velocity is only driven while there is no hurt, wall contact or die state, so knockback
        // velocities are not overwritten by held input.
        if(hurt == false && dinh==false && die == false)

        {

            if(L)

            {

                mybody.velocity = new Vector2(-speed,mybody.velocity.y);

            }

            // R is applied after L, so if both flags are set the character moves right.
            if(R)

            {

                mybody.velocity = new Vector2(speed,mybody.velocity.y);

            }

        }


        // Landing restores the air jump, so each stay in the air allows one extra jump.
        if(ground == true)

        {

            doubleJump =false;

        }


        // dung chieu attack

            if (att == true)

        {

            attTimer = attTimer + Time.deltaTime;

            if (attTimer > MaxAttTimer)

            {

                attTimer = 0;

                att = false;

            }

        }




        // skill 1


        if (sk1 == true)

        {

            // With demSkil1 at 1.49 and a frame of 0.02, the sum is 1.51, which passes 1.5, so sk1
            // ends and the counter resets to zero.
            demSkil1 = demSkil1 + Time.deltaTime;

            if (demSkil1 > 1.5f)

            {

                demSkil1 = 0;

                sk1 = false;

            }

        }


        else

        {

            demSkil1 = 0;

        }



        // skill 2

        if (sk2 == true)

        {

            demSkil2 = demSkil2 + Time.deltaTime;

            if (demSkil2 > 3f)

            {

                demSkil2 = 0;

                sk2 = false;

            }

        }


        else

        {

            demSkil2 = 0;

        }

        

        // skill 3

        if (sk3 == true)

        {

            demSkil3 = demSkil3 + Time.deltaTime;

            if (demSkil3 > 1f)

            {

                demSkil3 = 0;

                sk3 = false;

            }

        }

        else

        {

            demSkil3 = 0;

        }




        //hurt1

        if (hurt1 == true)

        {

            // HealthPla.TruMau is called on every frame for as long as hurt1 lasts, not just once
            // per hit.
            HealthPla.TruMau();

            ht1 += Time.deltaTime;

            if (ht1 > hu1)

            {
                // If a hurt2 state is still running, hurt, die and the stone pose are left alone
                // so hurt2 can finish them when it ends.
                if (!hurt2)
                {
                    myanim.SetBool("stone",false);
                    die = false;
                    hurt = false;
                }
                ht1 = 0;
                hurt1 = false;
            }

        }


        // hurt2

        if (hurt2 == true)

        {

            // While hurt2 lasts, HealthPla.TruNhiuMau is called once per frame. When hu2 runs out,
            // hurt, die and the stone pose are cleared without any check on hurt1.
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



    void Aniim()

    {

        myanim.SetBool("ground",ground);

        myanim.SetBool("att",att);


        myanim.SetBool("skil1",sk1);

        myanim.SetBool("skil2",sk2);

        myanim.SetBool("skil3",sk3);


        myanim.SetBool("hurt",hurt);


        myanim.SetBool("die",die);

        myanim.SetBool("chet",chet);

        // The speed parameter is never negative, so it carries no information about direction.
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));

    }



    public void Left()

    {

        // The sign of the x scale records the facing, and ATTACKK, SKK1 and SKK3 all read it.
        transform.localScale = new Vector3(-4f,4.2f,1);



        L =true;

    }


    public void Right()

    {

        transform.localScale = new Vector3(4f,4.2f,1);



        R =true;

    }



    public void Thooi()

    {

        R =false;

        L =false;

        // This keeps the vertical velocity, so stopping in mid-air does not cancel a jump or a
        // fall.
        mybody.velocity = new Vector2(0,mybody.velocity.y);

    }


    public void JuMp()

    {

        if (ground == true)

        {

            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

        }


        // A jump started on the ground does not set doubleJump, so one more jump is still allowed
        // after leaving the ground.
        if (ground == false)

        {

            if (doubleJump == false)

            {

                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

                doubleJump = true;

            }

        }

    }



    public void ATTACKK()

    {

        att = true;

        // Attacking gives a small forward push of speed/4 in the facing direction. With speed 8,
        // that is 2 units.
        if(transform.localScale.x > 0)

        {

            mybody.velocity = new Vector2(speed/4,mybody.velocity.y);

        }

        else

        {

            mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);

        }

    }



    //************skil1 ***************


    public void Skill1()

    {

        // A skill starts only when grounded and not hurt, and only if neither of the other two
        // skills is active.
        if(ground == true && hurt==false && sk3 == false && sk2 == false)

        {

            t1 = 0;

            sk1 = true;

            StartCoroutine(SKK1());

        }

    }


    IEnumerator SKK1()

    {

        // After a 0.4 second delay, the character dashes at five times speed and loses its
        // vertical velocity. With speed 3, that is 15. The facing is read when the delay ends, not
        // when the skill starts.
        yield return new WaitForSeconds(0.4f);

        if(transform.localScale.x > 0)

        {

            mybody.velocity = new Vector2(speed*5,0);

        }

        else

        {

            mybody.velocity = new Vector2(-speed*5,0);

        }

    }


    //************skil1 ***************




    //************skil2 ***************

    public void Skill2()

    {

        if (ground == true && hurt==false && sk3 == false && sk1 == false)

        {

              // Unlike skills 1 and 3, skill 2 starts no coroutine. It only sets the flag that the
              // Animator reads.
              t2 = 0;

            sk2 = true;

        }

    }

    //************skil2 ***************



    //************skil3 ***************

    public void Skill3()

    {

        if (ground == true && hurt==false && sk1 == false && sk2 == false)

        {

            t3 = 0;

            sk3 = true;

            StartCoroutine(SKK3());

        }

    }


    IEnumerator SKK3()

    {

        yield return new WaitForSeconds(0.8f);

        // After 0.8 seconds the skil3 prefab is spawned at ban. When the character faces left, its
        // x scale is flipped so the projectile is mirrored.
        var banClone = (GameObject)Instantiate(skil3,ban.transform.position,Quaternion.identity);


        if(transform.localScale.x < 0)

        {

            var size = banClone.transform.localScale.x;

            size = -size;

            banClone.transform.localScale = new Vector3(size,banClone.transform.localScale.y,1);

        }

    }

    //************skil3 ***************

    

    private void OnTriggerEnter2D(Collider2D col)
    {


        // A "danh1" hit plays the sound and starts hurt1. A "cau1" hit starts hurt2 and plays no
        // sound.
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;

            hurt1 = true;

            // Range with int arguments excludes 9, so a is 1 to 8, and the strong knockback with
            // die happens with a 1 in 8 chance.
            int a = UnityEngine.Random.Range(1,9);

            if(a == 1)

            {

                die = true;

                // Knockback always pushes away from the collider. If the character is to its
                // right, the velocity is positive.
                if(transform.position.x > col.transform.position.x)

                {

                    mybody.velocity = new Vector2(speed,jumpHigh);

                }

                else

                {

                    mybody.velocity = new Vector2(-speed,jumpHigh);

                }

            }

            else

            {

            


            if(transform.position.x > col.transform.position.x)

            {

                // A normal hit pushes at half speed and sets vertical velocity to zero, which cuts
                // off any jump.
                mybody.velocity = new Vector2(speed/2,0);

            }

            else

            {

                mybody.velocity = new Vector2(-speed/2,0);

            }

            }

        }


        if (col.tag == "cau1")

        {


            hurt = true;

            hurt2 = true;

            int a = UnityEngine.Random.Range(1,9);

            if(a == 1)

            {

            


                die = true;

                if(transform.position.x > col.transform.position.x)

                {

                    mybody.velocity = new Vector2(speed,jumpHigh);

                }

                else

                {

                    mybody.velocity = new Vector2(-speed,jumpHigh);

                }

            }

            else

            {

                if(transform.position.x > col.transform.position.x)

                {

                    mybody.velocity = new Vector2(speed/2,0);

                }

                else

                {

                    mybody.velocity = new Vector2(-speed/2,0);

                }

            }

        }



        // "box1" always sets die and gives no knockback. "bay1" and "kik1" also always set die,
        // but knock back with a fixed horizontal speed of 10 instead of speed.
        if(col.tag == "box1")

        {

            hurt = true;

            hurt2 = true;

            die = true;

        }



        if(col.tag == "bay1")

        {

            hurt = true;

            hurt1 = true;

            die = true;

            if(transform.position.x > col.transform.position.x)

                {

                    mybody.velocity = new Vector2(10,jumpHigh);

                }

                else

                {

                    mybody.velocity = new Vector2(-10,jumpHigh);

                }

        }


        if(col.tag == "kik1")

        {

            hurt = true;

            hurt2 = true;

            die = true;

            if(transform.position.x > col.transform.position.x)

                {

                    mybody.velocity = new Vector2(10,jumpHigh);

                }

                else

                {

                    mybody.velocity = new Vector2(-10,jumpHigh);

                }

        }


        //  stone

        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")

        {

            // The stone pose is switched on here and turned off only when a hurt state expires in
            // Update.
            myanim.SetBool("stone",true);

        }




        

    }


    private void OnTriggerStay2D(Collider2D col)

    {

    // Stay runs on every physics step inside the trigger, so these states keep being set again,
    // and their timers cannot end them until contact stops.
    if(col.tag == "box1")

    {

        hurt = true;

        hurt2 = true;

        die = true;

    }

        if(col.tag == "giu1")

    {

        hurt = true;

        hurt2 = true;

    }

    

        

        if(col.tag == "len1")

    {

        hurt = true;

        hurt1 = true;

        die = true;

        // This lifts the character at a constant 3 units upward on every step it stays in "len1".
        mybody.velocity = new Vector2(0,3);

    }



    if (col.tag == "cau1")

        {

            hurt = true;

            hurt2 = true;

            // The 1 in 8 roll repeats on every physics step inside "cau1", so a long stay will
            // almost surely reach the die branch.
            int a = UnityEngine.Random.Range(1,9);

            if(a == 1)

            {

                die = true;

                if(transform.position.x > col.transform.position.x)

                {

                    mybody.velocity = new Vector2(speed,jumpHigh);

                }

                else

                {

                    mybody.velocity = new Vector2(-speed,jumpHigh);

                }

            }

            else

            {

                if(transform.position.x > col.transform.position.x)

                {

                    mybody.velocity = new Vector2(speed/2,0);

                }

                else

                {

                    mybody.velocity = new Vector2(-speed/2,0);

                }

            }

        }



    }



    private void OnCollisionStay2D(Collision2D col)

    {

        // Any contact that is not a "wall" while airborne sets dinh false on that step. Landing on
        // the ground also clears it.
        if(col.gameObject.tag == "wall" && ground == false)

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

        if(col.gameObject.tag == "wall")

        {

            dinh = false;

        }

    }



}
