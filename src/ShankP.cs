/*
 * Runs a computer-controlled fighter that turns toward the first object tagged "ene", rolls random
 * walks, jumps and skills, and attacks when a linecast reaches the mas layers. Update drives
 * everything in a fixed order. It advances the start delay and cooldowns, feeds the Animator
 * through Aniim, gates Movve on stun, knockdown, health and skill state, and times out skills and
 * stuns. Trigger callbacks with tags ending in "1" start stuns and knockback, and the stun timers
 * drain health through HealthPla. Ending a skill rewrites speed and jumpHigh to 10 and 12, so
 * those fields carry state as well as settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShankP : MonoBehaviour
{
    Rigidbody2D mybody;

    Animator myanim;
    /// <summary>
    /// Target used only for facing; with no object tagged "ene" it stays null and facing is left
    /// unchanged.
    /// </summary>
    public GameObject plaa;

    /// <summary>
    /// Zeroed during every skill and reset to 10 and 12 afterward, so Inspector values last only
    /// until the first skill ends. Attack pushes and knockback scale with speed too.
    /// </summary>
    public float speed, jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;

    /// <summary>
    /// Center of the 0.1-radius ground overlap test on las; Skill2 also plays its AudioSource.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer, MaxAttTimer;


    /// <summary>
    /// Projectile spawn point; its AudioSource sounds for skills 1 and 3.
    /// </summary>
    public Transform ban;
    public GameObject skil1;
    /// <summary>
    /// Active-skill flags that Update turns off after just over one second each.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown clocks: each t rises every frame, resets on use, and Movve tries the skill only
    /// when t is at least its max.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt is the shared stun flag; hurt1 marks the light stun and hurt2 the heavy one.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// Seconds each stun lasts before Update clears it.
    /// </summary>
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die marks a knockdown that ends with the stun; chet turns on when HealthPla.Mau reaches zero
    /// or below and is never turned off here.
    /// </summary>
    public bool die;
    public bool chet;
    public float Mau, mauMax;

    /// <summary>
    /// Start delay in seconds; movement is allowed only after it passes 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Endpoints of the sight line checked for attacking.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    // Start is called before the first frame update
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

    // Update is called once per frame
    void Update()
    {
        // The target is looked up again every frame, so a replaced object tagged "ene" is picked
        // up; when none exists plaa is null and facing is skipped below.
        plaa = GameObject.FindGameObjectWithTag("ene");
        // The counter stops growing at 3 or more, so it ends at most one frame past 3.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // Out-of-health is taken from the shared HealthPla.Mau rather than this object's Mau.
        if(HealthPla.Mau<=0)
        {
            chet = true;

        }
        // sk3 is not checked, so Movve runs during skill 3, but speed and jumpHigh are 0 then, so
        // its walk and jump leave the body still.
        if(hurt == false&& demm>3)
        {
            if (chet == false)
            {
                if (die == false)
                {
                    if (sk2 == false)
                    {
                        if (sk1 == false)
                        {
                            Movve();
                        }
                    }
                }
            }
        }

        // Updated after Movve, which therefore uses the previous frame's ground result.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Each frame adds another half-second coroutine, so the applied scale trails the target's
        // side by half a second; at equal x the positive scale is chosen.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }


        if (ground == true)
        {
            doubleJump = false;
        }

        // When the linecast is skipped, sightAtt keeps its old value, so an attack keeps driving
        // during skill 1, but not while hurt, out of health (chet) or in skill 2.
        if (hurt == false)
            if (sk1 == false)
                if (sk2 == false)
                {
                    Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
                    sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
                }
        if (sightAtt==true && hurt==false && chet==false && sk2==false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        // With frames of 0.02 s, demSkil1 passes 1 after about 51 frames, then speed becomes 10,
        // jumpHigh 12 and the skill ends.
        if (sk1 == true)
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
            // Reset so each new skill 1 counts its full second from zero.
            demSkil1 = 0;
        }

        if (sk2 == true)
        {

            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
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

        if (sk3 == true)
        {

            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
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

        // The light stun takes one Mau per second and calls HealthPla.TruMau on every frame it
        // lasts, so the call count follows the frame rate.
        if(hurt1==true)
        {
            Mau -=  Time.deltaTime;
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

        // Drains at double rate, about 3 Mau for an hu2 of 1.5; if both stuns are active, both
        // drain at once.
        if (hurt2==true)
        {
            Mau -= 2*Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                // This timer ending clears hurt, the knockdown and the stone pose for both
                // kinds. The light timer leaves them alone while a heavy stun is still running.
                myanim.SetBool("stone", false);
                die =false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;

            }
        }
    }

    /// <summary>
    /// Half a second later, applies a negative x scale, which Movve and Attackk treat as facing
    /// negative x; the 3.2 magnitude replaces any other scale.
    /// </summary>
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
    /// Pushes flags and absolute horizontal speed to the Animator; called before this frame's
    /// ground test and timers, so it shows last frame's state.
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

    void Movve()
    {
        // Integer Random.Range never returns the upper bound, so a is 1 to 99. 1 to 10 walks
        // forward, 11 to 14 halts if grounded, and 20, 30, 40 and 80 attempt skills 1, 2, 3 and a
        // jump, about 1 in 99 each per frame.
        int a = Random.Range(1, 100);
        if (hurt == false)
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
            if (a > 10 && a < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)
            {
                Jumpp();
            }
            if (a == 20)
            {
                if (t1 >= max1)
                {
                    // Skill 1 and skill 3 stop horizontal motion before starting; skill 2 does
                    // not.
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if (a == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }

            }
            if (a == 40)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }

    }

    /// <summary>
    /// When grounded, both branches fire with the same velocity and doubleJump becomes true.
    /// Airborne calls jump only if doubleJump is false, which Update restores on each grounded
    /// frame.
    /// </summary>
    public void Jumpp()
    {

        if (ground == true)

        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Raises att and pushes forward at speed / 4, for example 2.5 at speed 10. Update repeats this
    /// every frame the sight line hits and clears att when it does not.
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
    /// Needs ground, no stun and no skill 2 or 3; it plays the sound, zeroes the cooldown and
    /// queues the projectile.
    /// </summary>
    public void Skill1()
    {
        if (ground == true)
        {
            if (hurt == false)
            {
                if (sk2 == false)
                {
                    if (sk3 == false)
                    {
                        ban.gameObject.GetComponent<AudioSource>().Play();
                        t1 = 0;

                        sk1 = true;
                        StartCoroutine(SKK1());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Waits 0.1 s and cancels if a stun or knockdown started; otherwise it spawns skil1 at ban
    /// travelling 30 units per second in the facing direction, flipping its x scale when facing
    /// negative.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);

        if (hurt == false)
        {
            if (die == false)
            {
                GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);

                if (transform.localScale.x < 0)
                {
                    BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-30, 0);
                    float a = BanClone.transform.localScale.x;
                    a = -a;
                    BanClone.transform.localScale = new Vector3(a, BanClone.transform.localScale.y, 1);
                }
                else
                {
                    BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);

                }
            }

        }
    }
    /// <summary>
    /// Begins a one-second freeze with no projectile; Update blocks movement and attacks while sk2
    /// holds.
    /// </summary>
    public void Skill2()
    {
        if (ground == true)
        {
            if (hurt == false)
            {
                if (sk3 == false)
                {
                    if (sk1 == false)
                    {
                        t2 = 0;
                        sk2 = true;
                        ce.gameObject.GetComponent<AudioSource>().Play();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets only the flag and cooldown; the attack check keeps running but speed 0 means it moves
    /// nothing.
    /// </summary>
    public void Skill3()
    {
        if (ground == true)
        {
            if (hurt == false)
            {
                if (sk1 == false)
                {
                    if (sk2 == false)
                    {
                        ban.gameObject.GetComponent<AudioSource>().Play();
                        t3 = 0;



                        sk3 = true;

                    }
                }
            }
        }
    }
    /// <summary>
    /// "danh1" starts the light stun and "cau1" the heavy one, each knocking down when
    /// Random.Range(1, 9), which yields 1 to 8, gives 1. "box1", "bay1" and "kik1" always knock
    /// down. The knockback direction is away from the collider's x.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1,9);
            if (a==1)
            {
           
                    die = true;
                    if (transform.position.x>col.transform.position.x)
                    {
                        // A knockdown throws the body away at full speed and jumpHigh, (-10, 12)
                        // when the collider is to the right.
                        mybody.velocity=new Vector2(speed,jumpHigh);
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
                    // A hit without knockdown pushes away at half speed and cancels vertical
                    // motion.
                    mybody.velocity = new Vector2(speed/2, 0);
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

        if (col.tag == "box1")
        {
            // Heavy stun with knockdown and no change of velocity.
            hurt = true;
            hurt2 = true;
            die = true;

        }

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

        // Entering colliders without a SpriteRenderer are skipped by this check.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Called every physics step during overlap, which keeps re-setting these flags; a stun that
    /// times out while contact continues starts again from zero.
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
            // Raises the body at a quarter of jumpHigh, 3 at the default 12.
            mybody.velocity = new Vector2(0, jumpHigh / 4);

        }
        // Each physics step of contact rolls the 1 in 8 knockdown again, so it becomes nearly
        // certain over a long overlap.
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
}
