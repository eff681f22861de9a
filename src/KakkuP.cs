/*
 * Runs a character that moves and fights on its own against whichever object is tagged ene. Each
 * Update finds that target again, turns toward it half a second later, attacks while a line cast
 * from stat to attt hits the mas layers, and after a start delay of about three seconds rolls
 * Movve for walking, stopping, jumping and skills. Skill methods set the sk flags and start
 * coroutines that dash or spawn skil1 and skil2. Trigger callbacks set the hurt flags and
 * knockback, Update's timers clear them again, and Aniim copies the state to the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakkuP : MonoBehaviour
{
    Rigidbody2D mybody;

    Animator myanim;

    public GameObject plaa;


    public float speed;

    public float jumpHigh;

    bool R;

    bool L;

    /// <summary>
    /// Recomputed every frame by a circle of radius 0.1 at ce against the las layers. Jumpp and
    /// every skill's normal branch depend on it.
    /// </summary>
    public bool ground;

    public bool doubleJump;

    public Transform ce;

    public LayerMask las;

    public bool att;

    public float attTimer;

    public float MaxAttTimer;

    public Transform ban;

    public bool sk1, sk2, sk3;

    public GameObject skil1, skil2;

    /// <summary>
    /// Seconds each skill flag has been up. Each counter is reset to 0 in every frame its flag is
    /// off, so a skill always starts counting from zero.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;

    /// <summary>
    /// Seconds since each skill was last started. Movve only tries a skill once its t has reached
    /// the matching max.
    /// </summary>
    public float t1, t2, t3;

    public float max1, max2, max3;


    public bool hurt, hurt1, hurt2;

    /// <summary>
    /// Seconds the hurt1 and hurt2 states last. ht1 and ht2 count up toward these, and re-setting a
    /// hurt flag mid-stun does not restart the count.
    /// </summary>
    public float hu1, hu2;


    float ht1, ht2;


    public bool die;

    public bool chet;

    public float Mau, mauMax;

    /// <summary>
    /// Counts up from 0 and stops moving once it reaches 3. Movve needs demm above 3, so the
    /// character stands idle for about its first three seconds.
    /// </summary>
    public float demm;

    /// <summary>
    /// The two ends of the line cast against mas that decides sightAtt.
    /// </summary>
    public Transform stat, attt;

    public bool sightAtt;


    public LayerMask mas;





    private void Start()
    {
        demm = 0;

        // Null when no object carries the ene tag. The turning code below checks for that.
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
        // Found again every frame, so plaa follows whichever object currently has the ene tag.
        plaa = GameObject.FindGameObjectWithTag("ene");

        if(demm<3)
        {
            demm += Time.deltaTime;
        }

        t1 += Time.deltaTime;

        t2 += Time.deltaTime;

        t3 += Time.deltaTime;

        Aniim();

        // Nothing in this class sets chet back to false. Once set, it blocks both Movve and
        // attacks for good.
        if(HealthPla.Mau<=0)
        {
            chet = true;
        }

        if(!hurt&&demm>3&&!chet&&!die&&!sk2&&!sk1)
        {
            Movve();
        }



        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

       // Starts a new coroutine every frame. Each one flips the facing 0.5 s later unless skill 1
       // or 2 is running, so the character turns about half a second after the target crosses it.
       if(plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
       else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }

        if(ground)
        {
            doubleJump = false;
        }

        // While the character is hurt or using skill 1 or 2, sightAtt keeps its last value. The
        // attack check below still blocks attacks in those states.
        if(!hurt&&!sk1&&!sk2)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);

            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk runs every frame the line cast hits, so att stays true and the body keeps
        // creeping forward at a quarter of speed.
        if(sightAtt && !hurt && !chet && !sk1 && !sk2)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        
        // Skill 1 zeroes speed for just over 1 s, which stops Movve and Attackk from moving the
        // body. The 40-unit dash from SKK1 sets velocity directly, so speed does not affect it. On
        // exit, speed is set to 10.
        if (sk1)
        {
            speed = 0;

            demSkil1 += Time.deltaTime;


            if (demSkil1 > 1)
            {
                speed = 10;

           

                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // Skill 2 freezes speed and jumpHigh for 0.5 s, then sets them to 10 and 12.
        if (sk2)
        {
            speed = 0;

            jumpHigh = 0;
            demSkil2 += Time.deltaTime;


            if (demSkil2 > 0.5f)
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
       // Skill 3 ends only on a frame where more than 7 s have passed and neither skill 1 nor
       // skill 2 is running, so a skill running at that moment extends it. While sk3 is set,
       // Skill1 and Skill2 take their second branches.
       if(sk3)
        {
            demSkil3 += Time.deltaTime;

            if(demSkil3>7 && !sk1 && !sk2)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0; 
        }

        if (hurt1)
        {
          
            // Drains 1 health per second until hu1 seconds pass, and hurt2 below drains 2 per
            // second. The light timer's end clears hurt and die only if no heavy stun still runs;
            // the heavy timer's end clears them even while the light one runs.
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;

            // Example: with hu1 = 2, the light stun drains about 2 from Mau in total, and a second
            // danh1 hit during it only keeps hurt1 set. It does not add time.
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

        if(hurt2)
        {
            Mau -= 2*Time.deltaTime;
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
    /// The negative x scale makes the character face -x. Movve, Attackk and the skill coroutines
    /// all read the sign of localScale.x as the facing direction.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);

       if(!sk1&&!sk2)
        {
            transform.localScale = new Vector3(-3.5f, 3.6f, 1);
        }
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk1 && !sk2)
        {
            transform.localScale = new Vector3(3.5f, 3.6f, 1);
        }
    }

    /// <summary>
    /// Runs before ground is recomputed in Update, so the animator gets the previous frame's ground
    /// value along with the current flags.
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
    /// Random.Range with ints excludes the upper bound, so ram runs from 1 to 99. Each frame, 10 of
    /// 99 rolls walk forward, 4 stop the body if it is grounded, and a single value each tries a
    /// jump or one of the three skills. Any other roll leaves the velocity unchanged, so a walk
    /// continues until a stop roll or some other change.
    /// </summary>
    void Movve()
    {

        int ram;

        ram = Random.Range(1, 100);

        if(!hurt)
        {
            if (ram >= 1 && ram <= 10)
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


            if (ram > 10 && ram < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (ram == 80)
            {
                Jumpp();
            }




            // Even with its cooldown met, a skill can still be refused by its own checks on
            // ground, hurt and other skills.
            if (ram == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (ram == 30 && t2 >= max2)
            {
                Skill2();
            }

            if (ram == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }
    }






    /// <summary>
    /// Both branches can run in one call. On the ground this sets doubleJump, but Update clears
    /// doubleJump every grounded frame. In the air, only one extra jump is allowed until the
    /// character lands.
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
    /// Has two separate branches. The normal branch needs ground, no hurt and no other skill, and
    /// dashes through SKK1. While sk3 runs, only the second branch can fire, and it spawns skil1
    /// through SKK11 whether or not the character is grounded or hurt. Both branches restart the t1
    /// cooldown.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && !hurt && !sk2 && !sk3)
        {
            ce.GetComponent<AudioSource>().Play();

            t1 = 0;

            sk1 = true;
            StartCoroutine(SKK1());
        }

        if(sk3)
        {
            ce.GetComponent<AudioSource>().Play();

            t1 = 0;

            sk1 = true;
            StartCoroutine(SKK11());
        }
    }

    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(40, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-40, mybody.velocity.y);
        }
    }

    /// <summary>
    /// The spawn uses this character's x and z but the skil1 prefab's own y.
    /// </summary>
    IEnumerator SKK11()
    {
        yield return new WaitForSeconds(0.3f);
        Instantiate(skil1, new Vector3(transform.position.x, skil1.transform.position.y,transform.position.z), Quaternion.identity);

    }

    /// <summary>
    /// The mirror of Skill1 with the effects swapped: the normal branch fires a skil2 projectile
    /// through SKK2, while the branch used during sk3 dashes through SKK22.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && !hurt && !sk1 && !sk3)
        {
            ce.GetComponent<AudioSource>().Play();

            t2 = 0;

            sk2 = true;

            StartCoroutine(SKK2());
        }

        if(sk3)
        {
            ce.GetComponent<AudioSource>().Play();

            t2 = 0;

            sk2 = true;

            StartCoroutine(SKK22());
        }
    }

    IEnumerator SKK22()
    {
        yield return new WaitForSeconds(0.1f);
        

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(40, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-40, mybody.velocity.y);
        }
    }

    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        // For example, when facing -x, the spawned object's x scale is negated and it is sent at
        // -20. When facing +x, it keeps the prefab scale and moves at +20.
        GameObject BanC = Instantiate(skil2, ban.transform.position, Quaternion.identity);

        if(transform.localScale.x>0)
        {
            BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(20, 0);
        }
        else
        {
            float a;

            a = BanC.transform.localScale.x;

            a = -a;

            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
            BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-20, 0);
        }


    }

    /// <summary>
    /// Plays no sound and starts no coroutine. It only opens the sk3 window, which Update closes,
    /// and restarts t3.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && !hurt && !sk1 && !sk2)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// danh1 and bay1 hits start the light stun (hurt1), while cau1, box1 and kik1 start the heavy
    /// one (hurt2). For danh1 and cau1, Random.Range(1, 9) gives 1 to 8, so 1 hit in 8 sets die and
    /// launches the body away from the collider at (speed, jumpHigh). Other hits push it away at
    /// half speed with zero vertical velocity. If a skill has zeroed speed, the push has no
    /// horizontal part.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();

            hurt = true;

            hurt1 = true;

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

        // box1 stuns without any knockback, unlike the other tags.
        if (col.tag == "box1")
        {
            hurt = true;

            hurt2 = true;

            die = true;
        }

        if(col.tag=="bay1")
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

        if(col.tag == "kik1")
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

        // Cleared again when the heavy hurt timer ends, or the light one with no heavy stun left.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }


    }



    /// <summary>
    /// Runs on every physics step while the overlap lasts. box1 and giu1 keep setting the hurt
    /// flags again, so a stun that times out starts again at once. Each step inside cau1 rolls its
    /// 1-in-8 launch afresh.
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

            // For example, with jumpHigh at 12 the body gets 3 units per second upward, applied
            // again each step, so it rises steadily while inside len1.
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
}
