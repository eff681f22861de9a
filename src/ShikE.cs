/*
 * Drives a 2D boss enemy in Unity. Each frame Update advances its timers and copies its state
 * flags into the Animator. After a three-second start delay, it lets Movve roll a random number
 * that picks a walk, a stop, a jump or one of three cooldown-gated skills. Facing follows the
 * object tagged "pla" with a half-second lag, and a line cast between stat and attt switches on a
 * slow forward attack. Each skill raises an sk flag that Update times out, and starts a coroutine
 * that spawns projectiles. Trigger callbacks set hurt flags and knockback, and Update calls
 * HealthEne every frame until the hurt timers expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs a Rigidbody2D, an Animator and an AudioSource on the same object, all fetched with
/// GetComponent.
/// </summary>
public class ShikE : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa; //tim kiem nguoi
    public float speed;
    public float jumpHigh; // do cao nhay
    bool R, L;
    public bool ground; // nhan vat tren mat dat
    public bool doubleJump; //nhay 2
    /// <summary>
    /// Also the spawn point for skil1 and the x position of Skill3's forward wave; its AudioSource
    /// plays Skill3's sound.
    /// </summary>
    public Transform ce; //vi tri
    public LayerMask las; // la layer
    public bool att; //ban
    public float attTimer; //bo dem
    public float MaxAttTimer; // do dai bo dem
    /// <summary>
    /// Spawn points for Skill2; SKK2 reads indexes 0, 1 and 2, so it needs at least three entries.
    /// </summary>
    public Transform[] ban;
    /// <summary>
    /// Its AudioSource plays the sound for Skill1 and Skill2, and its x position places Skill3's
    /// backward wave.
    /// </summary>
    public Transform cc;
    public bool sk1, sk2, sk3; // skill
    public GameObject skil1; //skil
    public GameObject Dan;
    public GameObject skil3;
    public float demSkil1, demSkil2, demSkil3; //bo dem skil
    /// <summary>
    /// Seconds since each skill last fired; Movve only picks a skill once its counter reaches the
    /// matching max value.
    /// </summary>
    public float t1, t2, t3; //thoi gian so sanh
    public float max1, max2, max3;// thoi gian so sanh toi da
    public bool hurt; //bi danh
    public bool hurt1, hurt2;
    /// <summary>
    /// Seconds that hurt1 and hurt2 last before Update clears them; ht1 and ht2 count toward these.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    public bool die; //chet
    public bool chet;
    public float Mau; //mau
    public float mauMax;
    /// <summary>
    /// Seconds since Start; it stops growing once it reaches 3, and Movve stays off until it is
    /// above 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Ends of the line cast that sets sightAtt, tested against the layers in mas.
    /// </summary>
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        // Looked up once by tag; Update reads its position every frame, so an object tagged "pla"
        // must exist when Start runs.
        plaa = GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;
        // With the timers at zero, each skill first becomes available after max1, max2 or max3
        // seconds.
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>(); ;
    }

    // Update is called once per frame
    void Update()
    {
        if (demm<3)
        {
            demm = demm+Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // chet is set only here in this class and nothing here clears it; from then on it blocks
        // movement and attacks.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // Skill2 and Skill3 do not block Movve, but Skill1 and a knockdown (die) do.
        if (hurt==false&&demm>3&&chet==false&&die==false&&sk1==false)
        {
           
            Movve();
        }
        
        // A circle of radius 0.1 at ce, tested against the layers in las.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame, so localScale follows the side the player was on
        // about 0.5 s earlier; every attack and skill reads the sign of localScale.x as its
        // direction.
        if (transform.position.x>plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }
        
        // Landing re-arms the extra air jump in Jumpp.
        if (ground)
        {
            doubleJump = false;
        }

        // The attack sight is only refreshed while no skill or hurt state is active. Otherwise
        // sightAtt keeps its last value, but Attackk waits until the boss is free again and not
        // out of health (chet).
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Attackk does not wait for the start delay, so it can act before Movve is enabled; the
        // else branch clears att so the Animator leaves the attack state.
        if (sightAtt==true && hurt==false && chet==false && sk1==false && sk2==false && sk3==false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

        // Skill1 roots the boss for just over 1 s. Speed and jumpHigh are zeroed every frame, then
        // set to the fixed values 10 and 12 rather than their Inspector values.
        if (sk1 == true)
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
        else
        {
            demSkil1 = 0;
        }
        // Skill2 blocks jumping for 1.5 s but keeps speed; that covers SKK2's 1.2 s of waits.
        if (sk2 == true)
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
        else
        {
            demSkil2 = 0;
        }
        // While Skill3 runs, y is capped at 0.6 and SKK3 has gravity off; after 1.5 s gravityScale
        // goes back to 3.
        if (sk3 == true)
        {
            if (transform.position.y > 0.6f)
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
        else
        {
            demSkil3 = 0;
        }
        // HealthEne.TruMau is called every frame while hurt1 holds. If hurt2 is still running,
        // hurt, die and the stone pose are left for it to clear. Example: with hu1 = 0.5 at 60
        // fps, ht1 first exceeds 0.5 at 31/60, so TruMau is called 31 times.
        if (hurt1==true)
        {
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1>hu1)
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
        // The hurt2 path always ends the whole hurt state, whatever hurt1 is doing.
        if (hurt2 == true)
        {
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

    /// <summary>
    /// Both facing coroutines wait 0.5 s and then set a scale of magnitude 3.2; this one mirrors x
    /// to face left, and XOOay2 faces right.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.2f, 3.2f, 1f);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.2f, 3.2f, 1f);
    }

    /// <summary>
    /// The speed parameter uses the absolute x velocity, so walking either way drives the same
    /// animation.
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
        // Integer Random.Range excludes its upper bound, so a is 1 to 149. Values 1 to 10 walk
        // forward (10 in 149), and 11 to 14 stop when grounded. 80 jumps, and 20, 30 and 40 try
        // the three skills; any other value keeps the current velocity.
        int a = Random.Range(1, 150);
        if (hurt == false)
        {
            if (a >= 1 && a <= 10 )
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
            if (a>10&&a<15&&ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)
            {
                Jumpp();
            }
            // Velocity is zeroed before the call even if Skill1's own checks then refuse it.
            if (a == 20 && att == false && t1 >= max1)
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
    /// On the ground both branches set the same velocity and doubleJump is set, but Update clears
    /// it again while the ground check still hits. In the air only the second branch can act, once
    /// until landing.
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
    /// Called every frame while sightAtt holds; it moves toward the facing side at a quarter of
    /// speed.
    /// </summary>
    public void Attackk()
    {
        att = true; 
        if (transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Each skill method fires only on the ground, when not hurt and with no other skill active; on
    /// success it resets its cooldown and raises the flag that Update times out.
    /// </summary>
    public void Skill1()
    {
        if (ground && hurt == false && sk3 == false && sk2 == false)
        {
            cc.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());

        }

    }
    /// <summary>
    /// After 0.1 s it spawns skil1 at ce, moving at 20 units/s toward the facing side and mirrored
    /// when facing left. Nothing is spawned if the boss was hit or knocked down in the meantime.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        if (hurt==false && die == false)
        {
            GameObject BanClone = (GameObject)Instantiate(skil1, ce.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-20, 0);
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
            else
            {
                BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(20, 0);
            }

        }


    }

    public void Skill2()
    {
        {
            if (ground && hurt == false && sk3 == false && sk1 == false)
            {
                cc.GetComponent<AudioSource>().Play();
                t2 = 0;
                sk2 = true;
                StartCoroutine(SKK2());

            }

        }
    }
    /// <summary>
    /// Fires three rounds through ban[0], ban[1] and ban[2], 0.1 s apart within a round and 0.2 s
    /// between rounds: nine Dan objects over 1.2 s. It gives them no velocity and only mirrors them
    /// when facing left. It does not check hurt, so a hit does not stop the volley.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);


        GameObject BanClone = (GameObject)Instantiate(Dan, ban[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone.transform.localScale.x;
            t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone1 = (GameObject)Instantiate(Dan, ban[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            
            float t = BanClone1.transform.localScale.x;
            t = -t;
            BanClone1.transform.localScale = new Vector3(t, BanClone1.transform.localScale.y, 1);

        }

        yield return new WaitForSeconds(0.1f);
        GameObject BanClone2 = (GameObject)Instantiate(Dan, ban[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone2.transform.localScale.x;
            t = -t;
            BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);

        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanClone3 = (GameObject)Instantiate(Dan, ban[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone3.transform.localScale.x;
            t = -t;
            BanClone3.transform.localScale = new Vector3(t, BanClone3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone4 = (GameObject)Instantiate(Dan, ban[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone4.transform.localScale.x;
            t = -t;
            BanClone4.transform.localScale = new Vector3(t, BanClone4.transform.localScale.y, 1);

        }

        yield return new WaitForSeconds(0.1f);
        GameObject BanClone5 = (GameObject)Instantiate(Dan, ban[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone5.transform.localScale.x;
            t = -t;
            BanClone5.transform.localScale = new Vector3(t, BanClone5.transform.localScale.y, 1);

        }

        yield return new WaitForSeconds(0.2f);
        GameObject BanClone6 = (GameObject)Instantiate(Dan, ban[0].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone6.transform.localScale.x;
            t = -t;
            BanClone6.transform.localScale = new Vector3(t, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone7 = (GameObject)Instantiate(Dan, ban[1].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone7.transform.localScale.x;
            t = -t;
            BanClone7.transform.localScale = new Vector3(t, BanClone7.transform.localScale.y, 1);

        }

        yield return new WaitForSeconds(0.1f);
        GameObject BanClone8 = (GameObject)Instantiate(Dan, ban[2].transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone8.transform.localScale.x;
            t = -t;
            BanClone8.transform.localScale = new Vector3(t, BanClone8.transform.localScale.y, 1);

        }

    }
    /// <summary>
    /// Launches straight up at 25 units/s before SKK3 turns gravity off.
    /// </summary>
    public void Skill3()
    {
        if (ground && hurt == false && sk1 == false && sk2 == false)
        {
            ce.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            mybody.velocity = new Vector2(0, 25);
            StartCoroutine(SKK3());

        }

    }
    /// <summary>
    /// After 0.2 s it turns gravity off and spawns two skil3 waves at the prefab's own y and z.
    /// One, at ce's x, moves 10 units/s toward the facing side; the other, at cc's x, moves the
    /// opposite way. Each is mirrored when it moves left.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);

        mybody.gravityScale = 0;
        GameObject BanClone = (GameObject)Instantiate(skil3, new Vector3(ce.transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);

            float t = BanClone.transform.localScale.x;
            t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
        }
        else
        {
            BanClone.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        }
        GameObject BanClone1 = (GameObject)Instantiate(skil3, new Vector3(cc.transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
        if (transform.localScale.x > 0)
        {
            BanClone1.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);

            float t = BanClone1.transform.localScale.x;
            t = -t;
            BanClone1.transform.localScale = new Vector3(t, BanClone1.transform.localScale.y, 1);
        }
        else
        {
            BanClone1.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        }
    }
    /// <summary>
    /// Each tag sets hurt plus hurt1 or hurt2, which picks the recovery path and its duration in
    /// Update, and die marks a knockdown. The stone check at the end applies on top of any tag.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) gives 1 to 8, so one hit in eight is a knockdown that throws the
            // boss away from the collider at (speed, jumpHigh). Otherwise it slides away at half
            // speed with no vertical push. While Skill1 or Skill3 has zeroed speed and jumpHigh,
            // the push is zero.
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
        // Same roll as for "danh", but on the hurt2 path and without the sound.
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

        // Always a knockdown on the hurt2 path, with no push.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Uses a fixed sideways push of 10 away from the collider instead of speed; "kik" below
        // does the same on the hurt2 path.
        if (col.tag == "bay")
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
        if (col.tag == "kik")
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
        // Trigger colliders entering here without a SpriteRenderer are skipped.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            // The stone pose stays until one of the hurt timers in Update clears it.
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step while a trigger overlaps, so these tags keep setting hurt flags;
    /// once Update clears them, the next step can set them again.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Holds the boss in the hurt2 state with no knockdown and no push.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt2 = true;
          
        }
        // Keeps lifting the boss at 3 units/s while it stays inside.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            // The one-in-eight roll repeats every step, so staying inside makes a knockdown
            // likely: after 8 steps the chance is 1 − (7/8)^8, about 66%.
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
