/*
 * Drives a computer-controlled fighter against the object tagged "pla". Update advances the
 * startup timer demm and the cooldowns t1 to t3, and copies state flags into the Animator. After
 * three seconds it lets Movve roll random walk, stop, jump and skill actions, as long as the
 * fighter is not hurt, dying, defeated or in sk1. A line cast from stat to attt triggers Attackk.
 * Trigger callbacks set hurt, hurt1, hurt2 and die along with knockback, and Update then drains
 * Mau and calls HealthEne for hu1 or hu2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DofEne : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public float speed;
    public float jumpHigh; // Độ cao
    private bool R, L; // quay bên phải,trái ==> trueefalse;
    public bool ground; // hạ cánh
    public bool doubleJump; //nhảy 2 lần;
    /// <summary>
    /// Used as the ground-check centre, the spawn point for skil2 and the source of the sound Cuoi
    /// plays one second after Start.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att; // trạng thái tấn công
    public float attTimer; // Bộ đếm thời gian tấn công
    public float MaxAttTimer; // THời gian thực hiện tấn công
    public GameObject skil2;
    public bool sk1, sk3;
    /// <summary>
    /// demSkil1 and demSkil3 time how long sk1 and sk3 have run; t1 to t3 count up without limit,
    /// and a skill may fire once its t reaches the matching max.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;
    /// <summary>
    /// Mau is this component's own health copy, but defeat is decided from HealthEne.Mau.
    /// </summary>
    public float Mau, mauMax,demm;
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
    
    void Start()
    {
         demm = 0;
        // The target is found once here; the facing code reads its position every frame.
        plaa=GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        StartCoroutine(Cuoi());
    }
    IEnumerator Cuoi()
    {
        yield return new WaitForSeconds(1f);
        ce.gameObject.GetComponent<AudioSource>().Play();
    }
    
    void Update()
    {
        // demm stops growing once it reaches 3, and Movve needs demm above 3, so at 60 frames per
        // second the fighter stands idle for about 180 frames.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
      
        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;
        Aniim();

        // chet is only set here and never cleared in this class, so once HealthEne.Mau reaches
        // zero the fighter stops moving and attacking.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        if (!hurt && demm > 3 &&!chet &&!die &&!sk1)
        {
        Movve();
        }
        // ground is measured after Movve has run, so Movve and the skills it calls see the
        // previous frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame and applies its facing 0.5 s later, so turning lags
        // the target by half a second; with equal x the fighter faces positive x. The sign of
        // localScale.x then sets the direction of walking, Attackk and the SKK1 dash.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }
        if (ground)
        {
            doubleJump = false;
        }
        // sightAtt is only refreshed when free. During hurt, sk1 or sk3 it keeps its last value,
        // but Attackk waits until the fighter is free again (not hurt, chet, sk1 or sk3).
        if (!hurt && !sk1 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt && !hurt && !chet && !sk1 && !sk3)
        {
            Attackk();
        }
        else
            att = false;

        // sk1 ends once demSkil1 passes 0.5 s; while it lasts Movve is skipped and the facing
        // coroutines leave the scale alone, so the dash keeps its direction.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
            demSkil1 = 0;
        // jumpHigh is rewritten every frame: 0 during sk3, which lasts just over 4 s, and 12
        // otherwise. Any Inspector value is therefore lost, and knockback during sk3 has no upward
        // part.
        if (sk3)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }

        else
        {
            jumpHigh = 12;
            demSkil3 = 0;
        }
        // hurt1 takes 1 Mau per second and calls HealthEne.TruMau once per frame; with hu1 = 1 it
        // removes about 1 Mau. hurt2 does the same at 2 per second with TruNhiuMau, and both can
        // run together.
        if (hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Ending hurt1 clears stone, die and hurt only if hurt2 is not still draining;
                // ending hurt2 clears them even while hurt1 is still draining.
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
            Mau -= Time.deltaTime * 2;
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

    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk1)
        {
            transform.localScale = new Vector3(-3.4f, 3.4f, 1f);
        }
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk1)
        {
            transform.localScale = new Vector3(3.4f, 3.4f, 1f);
        }
    }

    /// <summary>
    /// Runs before this frame's flag changes, so the Animator shows the state left by the previous
    /// frame.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    void Movve()
    {
        // Random.Range with ints excludes the upper bound, so ran is 1 to 149. Values 1 to 10 walk
        // forward, 11 to 14 stop when grounded, 80 jumps, and 20, 30 and 40 try Skill1, Skill2 and
        // Skill3 if their cooldowns are done. Any other value keeps the current velocity. At 60
        // frames per second a walk starts about four times a second.
        int ran = UnityEngine.Random.Range(1, 150);
        if (!hurt)
        {
            
            if (ran >= 1 && ran <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);;
                }
            }
            if (ran > 10 && ran < 15)
            {
                if (ground)
                {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                
                }
            }
            if (ran == 80)
            {
                Jumpp();
            }
            if (ran == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (ran == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (ran == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    
    /// <summary>
    /// On the ground both branches run, since Update cleared doubleJump. In the air one more jump
    /// is allowed until ground is found again.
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
    /// Called every frame while sightAtt holds, so the fighter creeps forward at a quarter of
    /// speed.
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
    /// Launches straight up at jumpHigh; after 0.1 s SKK1 turns this into a flat dash at five times
    /// speed, for example 20 when speed is 4.
    /// </summary>
    public void Skill1()
    {
        if (ground && !hurt && !sk3)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1()); mybody.velocity = new Vector2(0, jumpHigh);
        }
    }
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0)
        {  
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
    }
    /// <summary>
    /// t2 is reset at once, even if chet is set before SKK2's delay ends and nothing is spawned.
    /// </summary>
    public void Skill2()
    {
        if (ground && !hurt && !sk3 && !sk1)
        {
            t2 = 0;
            StartCoroutine(SKK2());
        }
    }
    IEnumerator SKK2()
    {
        
        yield return new WaitForSeconds(0.1f);
        if (!chet)
        {
            Instantiate(skil2, ce.transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// sk3 acts only through Update: jumpHigh drops to 0, and attacks and the sight check pause
    /// until it runs out.
    /// </summary>
    public void Skill3()
    {
        if (ground && !hurt && !sk1)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// For danh and cau, Random.Range(1, 9) gives 1 to 8. A roll of 1 (a 1 in 8 chance) sets die
    /// and launches the fighter away from the collider at speed sideways and jumpHigh upward.
    /// Otherwise it is pushed away at speed / 2 with no vertical speed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            
             GetComponent<AudioSource>().Play();
           
            hurt = true;
            hurt1 = true;
            int ran = UnityEngine.Random.Range(1, 9);
            if (ran == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "cau")
        {
           
            hurt = true;
            hurt2 = true;
            int ran = UnityEngine.Random.Range(1, 9);
            if (ran == 1)
            {
                
              
                die = true;
                
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "box")
        {
           
            hurt = true;
            hurt2 = true;
           
                die = true;
            
            
        }
        // bay and kik always set die and launch away at a fixed 10 sideways, regardless of speed;
        // box sets die without touching velocity.
        if (col.tag == "bay")
        {
           
            hurt = true;
            hurt1 = true;
           
                die = true;
           
            
            if (this.transform.position.x > col.transform.position.x)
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
           
            if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
        // This runs for every trigger; trigger colliders without a SpriteRenderer are skipped. The
        // stone flag is cleared when a hurt timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
             myanim.SetBool("stone", true);
        }
       
    }

    /// <summary>
    /// Runs on each physics step of overlap, so the flags are set again right after Update clears
    /// them, and the hurt period restarts with ht at zero for as long as the overlap lasts. giu
    /// holds hurt without die, len keeps an upward velocity of 3, and cau rerolls its 1 in 8 chance
    /// every step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
           
            hurt = true;
            hurt2 = true;
                die = true;
           
            
        }
        if (col.tag == "giu")
        {
            
            hurt = true;
            hurt2 = true;
           
           
        }
        if (col.tag == "len")
        {
            
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3f);
            
        }
        if (col.tag == "cau")
        {
            
            hurt = true;
            hurt2 = true;
            int ran = UnityEngine.Random.Range(1, 9);
            if (ran == 1)
            {
                die = true;
                
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
