/*
 * Runs a 2D character from calls made from outside and from physics callbacks. Left, Right and
 * Thooi set or clear direction flags, and Update turns those flags into velocity unless the
 * character is hurt, against a wall in the air, or knocked down. JuMp, ATTACKK and the Skill
 * methods start timed states that Update counts down, each frame. Trigger contacts pick a light
 * (hurt1) or heavy (hurt2) hurt window by tag, and Update drains HealthPla on every frame of that
 * window. Aniim copies the flags to Animator parameters of the same names on every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kizaruu : MonoBehaviour
{

    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    
    /// <summary>
    /// Left sets L and Right sets R, and only Thooi clears them, so both can be true at once. When
    /// they are, the R branch in Update runs last and wins.
    /// </summary>
    private bool R;
    private bool L;
    public bool ground;
    /// <summary>
    /// True once the air jump has been used. Update clears it on any frame that finds ground.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    /// <summary>
    /// Counts up while att is set. Once it passes MaxAttTimer, both are cleared.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Spawn point for the SKK3 bursts. It also holds the AudioSource that Skill2 plays.
    /// </summary>
    public Transform ban;
    /// <summary>
    /// SKK3 reads indices 0 to 8, so the array needs at least nine prefabs.
    /// </summary>
    public GameObject[] sang;


    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds the matching sk flag has been active. Update zeroes it on every frame the flag is
    /// off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since the matching Skill last started. They grow by deltaTime each frame without a
    /// cap, and only a successful Skill call resets them.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    public bool hurt;
    /// <summary>
    /// hurt1 is the light window that lasts hu1 seconds and hurt2 the heavy one that lasts hu2. ht1
    /// and ht2 hold the time spent in each.
    /// </summary>
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    
    /// <summary>
    /// die blocks movement and drives the die animation until a hurt window ends. chet is set once
    /// HealthPla.Mau drops below zero and is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Set to mauMax in Start. The death check in Update reads HealthPla.Mau, not this field.
    /// </summary>
    public float Mau;
    public float mauMax;

    /// <summary>
    /// True while touching a wall-tagged collider off the ground. It blocks the movement input in
    /// Update.
    /// </summary>
    public bool dinh;

    // Start is called before the first frame update
    void Start()
    {
        Mau=mauMax;
        t1=0;
        t2=0;
        t3=0;

        mybody=GetComponent<Rigidbody2D>();
        myanim=GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        t1+=Time.deltaTime;
        t2+=Time.deltaTime;
        t3+=Time.deltaTime;

        // A strict check, so a value of exactly 0 does not set chet.
        if(HealthPla.Mau<0)
        {
            chet=true;
        }

        // This runs before ground is recomputed below, so the Animator gets the ground value from
        // the previous frame.
        Aniim();

        // Grounded means any collider on the las layers lies within 0.1 units of ce.
        ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);

        if(!hurt&&!dinh&&!die)
        {
            if(L)
            {
                mybody.velocity=new Vector2(-speed,mybody.velocity.y);
            }
            // If L and R are both set, this assignment overwrites the left one, so the character
            // moves right.
            if(R)
            {
                mybody.velocity=new Vector2(speed,mybody.velocity.y);
            }
        }
        
        if(ground)
        {
            doubleJump=false;
        }

        if(att)
        {
            attTimer+=Time.deltaTime;
            if(attTimer>MaxAttTimer)
            {
                attTimer=0;
                att=false;
            }
        }
        
        // While a skill is active, speed and jumpHigh are held at 0 every frame. At the end they
        // are set to the fixed values 10 and 12, not to their earlier values. For example, an
        // Inspector speed of 8 becomes 10 after the first skill. Calling Skill1 again during sk1
        // does not reset demSkil1, so the freeze is not lengthened.
        if(sk1)
        {
            speed=0;
            jumpHigh=0;
            demSkil1+=Time.deltaTime;
            if(demSkil1>1.4f)
            {
                speed=10;
                jumpHigh=12;
                demSkil1=0;
                sk1=false;
            }
        }
        else 
        {
            demSkil1=0;
        }

        // Same pattern as sk1 with a 1.2 second limit. The Skill guards keep the three skills from
        // running at the same time.
        if(sk2)
        {
            speed=0;
            jumpHigh=0;
            demSkil2+=Time.deltaTime;
            if(demSkil2>1.2f)
            {
                speed=10;
                jumpHigh=12;
                demSkil2=0;
                sk2=false;
            }
        }
        else 
        {
            demSkil2=0;
        }

        
        // Same pattern with a 2.5 second limit. That outlasts the 1.45 seconds the SKK3 bursts
        // take.
        if(sk3)
        {
            speed=0;
            jumpHigh=0;
            demSkil3+=Time.deltaTime;
            if(demSkil3>2.5f)
            {
                speed=10;
                jumpHigh=12;
                demSkil3=0;
                sk3=false;
            }
        }
        else 
        {
            demSkil3=0;
        }

        // TruMau is called on every frame of the window, so the total drain depends on the frame
        // rate as well as hu1. A new light hit during the window does not reset ht1, so the window
        // is not lengthened.
        if(hurt1)
        {
            HealthPla.TruMau();
            ht1+=Time.deltaTime;
            if(ht1>hu1)
            {
                // While a heavy window is still running, the character stays down. Only the hurt2
                // branch then clears stone, die and hurt.
                if (!hurt2)
                {
                    myanim.SetBool("stone", false);
                    die=false;
                    hurt=false;
                }
                ht1=0;
                hurt1=false;
            }
        }
        
        // On expiry this clears hurt and die even if hurt1 is still counting. The hurt1 branch
        // then ends later without touching them.
        if(hurt2)
        {
            HealthPla.TruNhiuMau();
            ht2+=Time.deltaTime;
            if(ht2>hu2)
            {
                myanim.SetBool("stone", false);
                die=false;
              ht2=0;
                hurt=false;
                hurt2=false; 
            }
        }
    }

    /// <summary>
    /// The speed parameter uses the absolute horizontal velocity, so moving left or right gives the
    /// same value.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2",sk2);
        myanim.SetBool("skil3",sk3);
        myanim.SetBool("hurt",hurt);
        myanim.SetBool("die",die);
        myanim.SetBool("chet",chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// Ignored during skill 1 or 3 but not during skill 2. The sign of the x scale records facing,
    /// and ATTACKK reads it.
    /// </summary>
    public void Left()
    {
        if(!sk1&&!sk3)
        {
            transform.localScale=new Vector3(-3.2f,3.2f,1);
            L=true;
        }
    }
    public void Right()
    {
        if(!sk1&&!sk3)
        {
            transform.localScale=new Vector3(3.2f,3.2f,1);
            R=true;
        }
    }

    /// <summary>
    /// Zeroing x here is needed because Update only writes velocity while a flag is set. Without
    /// it, the body would keep sliding.
    /// </summary>
    public void Thooi()
    {
        R=false;
        L=false;
        mybody.velocity=new Vector2(0,mybody.velocity.y);
    }
    
    /// <summary>
    /// ground is only updated in Update, so both checks in one call see the same value, and a
    /// grounded jump never uses up the air jump. In the air, the second branch fires once and then
    /// waits until Update clears doubleJump on landing.
    /// </summary>
    public void JuMp()
    {
        if(ground)
        {
            mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
        }
        if(!ground&&!doubleJump)
        {
            mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
            doubleJump=true;
        }
    }

    /// <summary>
    /// Lunges a quarter of speed toward the way the character faces, for example 2.5 with speed 10.
    /// During a skill speed is 0, so the lunge is 0. Calling again while att is set does not reset
    /// attTimer.
    /// </summary>
    public void ATTACKK()
    {
        att=true;
        if(transform.localScale.x>0)
            {
                mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
            }
        else
            {
                mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
            }

    }
    
    /// <summary>
    /// Needs ground, no hurt and no other active skill. Success restarts the t1 counter.
    /// </summary>
    public void Skill1()
    {
        if(ground&&!hurt&&!sk3&&!sk2)
        {
            t1=0;
            sk1=true;
        }
    }

    public void Skill2()
    {
        if(ground&&!hurt&&!sk3&&!sk1)
        {
            ban.GetComponent<AudioSource>().Play();
            t2=0;
            sk2=true;
        }
    }

    /// <summary>
    /// The coroutine is not tied to sk3, so hurt or a skill ending does not stop its bursts once
    /// started.
    /// </summary>
    public void Skill3()
    {
        if(ground&&!hurt&&!sk1&&!sk2)
        {
            t3=0;
            sk3=true;
            StartCoroutine(SKK3());
        }
        
    }

    /// <summary>
    /// After 0.65 seconds this spawns one of each of sang[0] to sang[8] at ban's x and y, keeping
    /// each prefab's own z. It repeats this five times, 0.2 seconds apart, for 45 objects by the
    /// 1.45 second mark. Each burst reads ban's position again, so it follows the character.
    /// </summary>
    IEnumerator SKK3()
    {
            yield return new WaitForSeconds(0.65f);
            Instantiate(sang[0],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[0].transform.position.z),Quaternion.identity);
            Instantiate(sang[1],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[1].transform.position.z),Quaternion.identity);
            Instantiate(sang[2],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[2].transform.position.z),Quaternion.identity);
            Instantiate(sang[3],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[3].transform.position.z),Quaternion.identity);
            Instantiate(sang[4],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[4].transform.position.z),Quaternion.identity);
            Instantiate(sang[5],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[5].transform.position.z),Quaternion.identity);
            Instantiate(sang[6],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[6].transform.position.z),Quaternion.identity);
            Instantiate(sang[7],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[7].transform.position.z),Quaternion.identity);
             Instantiate(sang[8],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[8].transform.position.z),Quaternion.identity);

             yield return new WaitForSeconds(0.2f);
            Instantiate(sang[0],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[0].transform.position.z),Quaternion.identity);
            Instantiate(sang[1],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[1].transform.position.z),Quaternion.identity);
            Instantiate(sang[2],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[2].transform.position.z),Quaternion.identity);
            Instantiate(sang[3],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[3].transform.position.z),Quaternion.identity);
            Instantiate(sang[4],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[4].transform.position.z),Quaternion.identity);
            Instantiate(sang[5],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[5].transform.position.z),Quaternion.identity);
            Instantiate(sang[6],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[6].transform.position.z),Quaternion.identity);
            Instantiate(sang[7],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[7].transform.position.z),Quaternion.identity);
             Instantiate(sang[8],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[8].transform.position.z),Quaternion.identity);

             yield return new WaitForSeconds(0.2f);
            Instantiate(sang[0],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[0].transform.position.z),Quaternion.identity);
            Instantiate(sang[1],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[1].transform.position.z),Quaternion.identity);
            Instantiate(sang[2],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[2].transform.position.z),Quaternion.identity);
            Instantiate(sang[3],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[3].transform.position.z),Quaternion.identity);
            Instantiate(sang[4],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[4].transform.position.z),Quaternion.identity);
            Instantiate(sang[5],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[5].transform.position.z),Quaternion.identity);
            Instantiate(sang[6],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[6].transform.position.z),Quaternion.identity);
            Instantiate(sang[7],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[7].transform.position.z),Quaternion.identity);
             Instantiate(sang[8],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[8].transform.position.z),Quaternion.identity);

             yield return new WaitForSeconds(0.2f);
            Instantiate(sang[0],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[0].transform.position.z),Quaternion.identity);
            Instantiate(sang[1],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[1].transform.position.z),Quaternion.identity);
            Instantiate(sang[2],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[2].transform.position.z),Quaternion.identity);
            Instantiate(sang[3],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[3].transform.position.z),Quaternion.identity);
            Instantiate(sang[4],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[4].transform.position.z),Quaternion.identity);
            Instantiate(sang[5],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[5].transform.position.z),Quaternion.identity);
            Instantiate(sang[6],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[6].transform.position.z),Quaternion.identity);
            Instantiate(sang[7],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[7].transform.position.z),Quaternion.identity);
             Instantiate(sang[8],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[8].transform.position.z),Quaternion.identity);

             yield return new WaitForSeconds(0.2f);
            Instantiate(sang[0],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[0].transform.position.z),Quaternion.identity);
            Instantiate(sang[1],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[1].transform.position.z),Quaternion.identity);
            Instantiate(sang[2],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[2].transform.position.z),Quaternion.identity);
            Instantiate(sang[3],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[3].transform.position.z),Quaternion.identity);
            Instantiate(sang[4],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[4].transform.position.z),Quaternion.identity);
            Instantiate(sang[5],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[5].transform.position.z),Quaternion.identity);
            Instantiate(sang[6],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[6].transform.position.z),Quaternion.identity);
            Instantiate(sang[7],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[7].transform.position.z),Quaternion.identity);
             Instantiate(sang[8],new Vector3(ban.transform.position.x,ban.transform.position.y,sang[8].transform.position.z),Quaternion.identity);
    }
    /// <summary>
    /// Every tag is checked on its own, and each branch sets its own fields.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // Random.Range with int arguments returns 1 to 8, so h is 1 on one hit in eight. That hit
        // knocks the character down and launches it away from the collider at (speed, jumpHigh),
        // for example (10, 12). Any other hit pushes it away at half speed with no vertical speed,
        // for example (5, 0).
        if(col.tag=="danh1")
            {
                GetComponent<AudioSource>().Play();
                hurt=true;
                hurt1=true;
                int h=Random.Range(1,9);
                if(h==1)
                {
                    die=true;
                    if(transform.position.x>col.transform.position.x)
                    {
                        mybody.velocity=new Vector2(speed,jumpHigh);
                    }
                    else
                    {
                        mybody.velocity=new Vector2(-speed,jumpHigh);
                    }
                }
                else if(transform.position.x>col.transform.position.x)
                    {
                        mybody.velocity=new Vector2(speed/2,0);
                    }
                else
                    {
                        mybody.velocity=new Vector2(-speed/2,0);
                    }
            }
            // Heavy-window version of the danh1 hit, without the sound.
            if(col.tag=="cau1")
            {
                hurt=true;
                hurt2=true;
                int r=Random.Range(1,9);
                if(r==1)
                {
                die=true;
                    if(transform.position.x>col.transform.position.x)
                    {
                        mybody.velocity=new Vector2(speed,jumpHigh);
                    }
                    else
                    {
                        mybody.velocity=new Vector2(-speed,jumpHigh);
                    }
                }
                else if(transform.position.x>col.transform.position.x)
                    {
                        mybody.velocity=new Vector2(speed/2,0);
                    }
                else
                    {
                        mybody.velocity=new Vector2(-speed/2,0);
                    }
            }

            // A heavy knockdown that leaves velocity unchanged.
            if(col.tag=="box1")
            {
                hurt=true;
                hurt2=true;
                die=true;
            }

            // Always a knockdown in the light window, with a full launch away from the collider.
            if(col.tag=="bay1")
            {
                hurt=true;
                hurt1=true;
                die=true;
                if(transform.position.x>col.transform.position.x)
                    {
                        mybody.velocity=new Vector2(speed,jumpHigh);
                    }
                else
                    {
                        mybody.velocity=new Vector2(-speed,jumpHigh);
                    }
            }
            // Always a knockdown in the heavy window, with a full launch away from the collider.
            if(col.tag=="kik1")
            {
                hurt=true;
                hurt2=true;
                die=true;
                if(transform.position.x>col.transform.position.x)
                    {
                        mybody.velocity=new Vector2(speed,jumpHigh);
                    }
                else
                    {
                        mybody.velocity=new Vector2(-speed,jumpHigh);
                    }
            }
            // Runs for every trigger; triggers without a SpriteRenderer are skipped here.
            // The stone look is cleared when the hurt timer ends.
            if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName=="stone")
            {
                myanim.SetBool("stone",true);
            }
    }

    /// <summary>
    /// Runs on each physics step while the overlap lasts. Contact therefore keeps setting the hurt
    /// flags again after their windows expire, and the effect lasts as long as the contact.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag=="box1")
            {
                hurt=true;
                hurt2=true;
                die=true;
            }
            // Holds the heavy hurt state with no knockback, so HealthPla keeps draining while the
            // character stays inside.
            if(col.tag=="giu1")
            {
                hurt=true;
                hurt2=true;
            }
            // Velocity is set again on every step of the contact, lifting at a quarter of
            // jumpHigh. For example, 12 gives 3 upward, with no horizontal speed.
            if(col.tag=="len1")
            {
                hurt=true;
                hurt1=true;
                die=true;
                mybody.velocity=new Vector2(0,jumpHigh/4);
            }
            // The one-in-eight roll is made again on every step of the contact, so a long contact
            // is very likely to end in a knockdown.
            if(col.tag=="cau1")
            {
                hurt=true;
                hurt2=true;
                int r=Random.Range(1,9);
                if(r==1)
                {
                die=true;
                    if(transform.position.x>col.transform.position.x)
                    {
                        mybody.velocity=new Vector2(speed,jumpHigh);
                    }
                    else
                    {
                        mybody.velocity=new Vector2(-speed,jumpHigh);
                    }
                }
                else if(transform.position.x>col.transform.position.x)
                    {
                        mybody.velocity=new Vector2(speed/2,0);
                    }
                else
                    {
                        mybody.velocity=new Vector2(-speed/2,0);
                    }
            }
    }

    
    /// <summary>
    /// Each touching collider gets its own callback, and a non-wall contact sets dinh to false.
    /// Touching a wall and another collider at once can therefore leave dinh either way.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag=="wall"&&!ground)
        {
            dinh=true;
        }
        else
        {
            dinh=false;
        }
    }

    /// <summary>
    /// Leaving a wall clears dinh even if the character is still in the air.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if(col.gameObject.tag=="wall")
        {
            dinh=false;
        }
    }
}
