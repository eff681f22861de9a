/*
 * Runs the player-controlled character. Its public methods are called from outside, as Control39
 * does from its buttons. Left, Right and Thooi set the held-direction flags, which Update turns
 * into horizontal velocity unless hurt, die or dinh blocks it. JuMp, ATTACKK and the three skills
 * act at once or start timed states, and Update counts those states down, setting speed to 10 and
 * jumpHigh to 12 when a skill ends. Update also clears the hurt flags that trigger hits set, and
 * Aniim mirrors every flag to the Animator.
 */
using UnityEngine;

public class Sengok : MonoBehaviour
{
    Rigidbody2D mybody;

    Animator myanim;


    public float speed;

    public float jumpHigh;

    /// <summary>
    /// Set by Right and Left and cleared only together by Thooi. If both are true, Update applies
    /// R's velocity last, so the character moves right.
    /// </summary>
    bool R;

    bool L;

    public bool ground;

    public bool doubleJump;

    public Transform ce;

    public LayerMask las;

    public bool att;

    public float attTimer;

    public float MaxAttTimer;

    public bool sk1,sk2,sk3;

    public float demSkil1,demSkil2,demSkil3;
    
    /// <summary>
    /// Control39 also reads these counters against max1 to max3 to show its skill buttons.
    /// </summary>
    public float t1,t2,t3;

    public float max1,max2,max3;


    public bool hurt,hurt1,hurt2;

    public float hu1,hu2;


    float ht1,ht2;


    public bool die;

    public bool chet;

    public float Mau,mauMax;


    /// <summary>
    /// True while a wall-tagged collider is touching and the character is not grounded. It blocks
    /// the L and R movement in Update.
    /// </summary>
    public bool dinh;


    void Start()
    {
        Mau = mauMax;

        t1 = 0;

        t2 = 0;

        t3 = 0;

        mybody=GetComponent<Rigidbody2D>();

        myanim=GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        t1 += Time.deltaTime;

        t2 += Time.deltaTime;

        t3 += Time.deltaTime;

        if(HealthPla.Mau<0)
        {
            chet = true;
        }

        // Runs before ground is recomputed, so the animator sees the previous frame's ground
        // value.
        Aniim();

     ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f,las);

      if(!hurt&&!dinh&&!die)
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
        

        if(ground)
        {
            doubleJump = false;
        }

        // att lasts just over MaxAttTimer seconds. Calling ATTACKK again while att is set keeps
        // the running attTimer, so the window is not extended.
        if(att)
        {
            attTimer += Time.deltaTime;

            if(attTimer>MaxAttTimer)
            {
                attTimer = 0;

                att = false;
            }
        }


        // For just over 1.3 s, skill 1 zeroes speed and jumpHigh, so held directions and JuMp set
        // zero velocity. When it ends, they are set to 10 and 12.
        if(sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;


            if(demSkil1>1.3f)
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

        if (sk2)
        {

            speed = 0;
            jumpHigh = 0;

            demSkil2 += Time.deltaTime;


            if (demSkil2 > 1.3f)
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


        // Skill 3 halves the speed to 5 and disables jumping for 8.5 s. Because Skill1 and Skill2
        // refuse to start while sk3 runs, no other skill can overwrite these values during it.
        if(sk3)
        {
            speed = 5;
            jumpHigh = 0;

            demSkil3 += Time.deltaTime;

            if (demSkil3 > 8.5f)
            {
                demSkil3 = 0;
                speed = 10;
                jumpHigh = 12;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // This class's Mau is never lowered. The stun only calls HealthPla.TruMau each frame until
        // ht1 passes hu1.
        if(hurt1)
        {
            HealthPla.TruMau();
            ht1 += Time.deltaTime;

            if(ht1>hu1)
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

        // The heavy timer ending clears hurt and die, even if the light one is still active. The
        // light timer leaves them to a heavy stun that is still running.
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

    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att",att);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);

        myanim.SetBool("hurt",hurt);

        myanim.SetBool("die", die);

        myanim.SetBool("chet", chet);

        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }


    //di trai
    public void Left()
    {
        // The negative x scale faces the character left. L stays true until Thooi is called, so
        // the button's release must call Thooi to stop the movement.
        transform.localScale = new Vector3(-3.3f, 3.3f, 1);
        L = true;
    }
    //di phai
    public void Right()
    {
       transform.localScale = new Vector3(3.3f, 3.3f, 1);
        R = true;
    }
    //dung lai
    public void Thooi()
    {
        // Zeroes only the horizontal velocity, so a jump or fall already under way continues.
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    //nhay
    public void JuMp()
    {

        // The air branch needs ground to be false. This allows one jump from the ground plus one
        // extra jump in the air, and landing re-arms the extra jump.
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if( ground==false&& doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    //danh
    public void ATTACKK()

    {
        // The quarter-speed forward nudge is replaced on the next frame if a direction is held,
        // because Update then sets the full walking velocity.
        att=true;

        if(transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    //ki nang
    public void Skill1()
    {
        // Unlike the other character's version, this has no branch that runs during skill 3:
        // skills 1 and 2 are simply refused while sk3 is set.
        if(ground==true && !hurt && !sk2 && !sk3)
        {
            ce.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2() 
    {
        if (ground == true && !hurt&& !sk1 && !sk3)
        {
            ce.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        if(ground==true && !hurt && !sk1 && !sk2)
        {
            ce.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// The tags map to the same stuns as on the other character: danh1 and bay1 start the light
    /// one, and cau1, box1 and kik1 start the heavy one. For danh1 and cau1, 1 roll in 8
    /// (Random.Range(1, 9) gives 1 to 8) launches the body away at (speed, jumpHigh) and sets die.
    /// Other hits push it away at half speed with no vertical velocity.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="danh1")
        {
            GetComponent<AudioSource>().Play();

            hurt = true;

            hurt1 = true;

            int ram;

            ram = Random.Range(1, 9);


            if(ram==1)
            {
                die = true;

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

                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }

        if(col.tag=="cau1")
        {
            hurt = true;

            hurt2 = true;
            int ram;

            ram = Random.Range(1, 9);

            if (ram == 1)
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

        if(col.tag=="box1")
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

        // Cleared when the heavy hurt timer ends, or when the light one ends with no heavy stun.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }


    }

    /// <summary>
    /// Runs on every physics step of the overlap. box1 and giu1 hold the stun, len1 keeps lifting
    /// the body at a quarter of jumpHigh, and cau1 rolls its 1-in-8 launch again each step.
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

        if (col.tag == "len1")
        {
            hurt = true;

            hurt1 = true;

            die = true;

            mybody.velocity = new Vector2(0, jumpHigh / 4);
        }

        if (col.tag == "cau1")
        {
            hurt = true;

            hurt2 = true;
            int ram;

            ram = Random.Range(1, 9);

            if (ram == 1)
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
    /// Called for each touching collider. Contact with anything that is not a wall, or any contact
    /// while grounded, sets dinh to false.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag=="wall"&&!ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }

    /// <summary>
    /// Leaving a wall clears dinh even when no other contact remains to run the stay check.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
