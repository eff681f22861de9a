/*
 * Drives a computer-controlled fighter in the same way as DofEne, but against the object tagged
 * "ene". It uses HealthPla as its shared health and the tags ending in 1 as its hurt sources.
 * Update ticks demm and the t1 to t3 cooldowns, feeds the Animator, and after three seconds lets
 * Movve pick random actions while free. Attackk runs when the stat-to-attt line cast hits mas.
 * Trigger callbacks raise hurt, hurt1, hurt2 and die with knockback, and hurt1 and hurt2 then
 * drain Mau and call HealthPla for hu1 or hu2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DofPla : MonoBehaviour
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
    /// Ground-check centre, skil2 spawn point and the sound source Cuoi plays one second after
    /// Start.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att; // trạng thái tấn công
    public float attTimer; // Bộ đếm thời gian tấn công
    public float MaxAttTimer; // THời gian thực hiện tấn công
    public GameObject skil2;
    public bool sk1, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1 to t3 grow without limit and are set back to 0 when their skill fires; a skill is allowed
    /// once t reaches the matching max.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1,ht2;
    public bool die,chet;
    /// <summary>
    /// Mau is local, but defeat is read from HealthPla.Mau; demm times the three-second start
    /// delay.
    /// </summary>
    public float Mau, mauMax, demm;
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa=GameObject.FindGameObjectWithTag("ene");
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

    // Update is called once per frame
    void Update()
    {
         // Searched by tag every frame, so a new object tagged "ene" is picked up; while none
         // exists plaa is null and facing is left unchanged.
         plaa=GameObject.FindGameObjectWithTag("ene");
        // Capped near 3; Movve needs demm above 3, which at 30 frames per second takes about 90
        // frames.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime;
        Aniim();

        // chet is never cleared in this class, so a zero HealthPla.Mau stops movement and attacks.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (!hurt &&demm > 3 && !chet&&!die &&!sk1)
        {
        Movve();
        }

        // Measured after Movve, so Movve's ground checks use last frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Each frame starts a coroutine that sets facing 0.5 s later, so turning trails the target
        // by half a second; localScale.x's sign steers walking, Attackk and the SKK1 dash.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }
        if (ground)
        {
            doubleJump = false;
        }
        // While hurt, sk1 or sk3 is set, sightAtt keeps its last value, but Attackk waits until
        // the fighter is free again (not hurt, chet, sk1 or sk3).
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

        // sk1 lasts until demSkil1 passes 0.5 s, during which Movve is skipped and the facing is
        // held.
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
        // Every frame jumpHigh becomes 0 while sk3 runs (just over 4 s) and 12 otherwise. Any
        // Inspector value is replaced, and knockback during sk3 has no upward part.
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
        // hurt1 drains 1 Mau per second and calls HealthPla.TruMau every frame; with hu1 = 2 it
        // removes about 2 Mau. hurt2 drains 2 per second via TruNhiuMau, and the two can overlap.
        if (hurt1 == true)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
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
            Mau -= Time.deltaTime * 2f;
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
    /// XOOay1 sets negative x scale and XOOay2 positive; each is skipped if sk1 is active when its
    /// delay ends.
    /// </summary>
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
    /// Called before the flags change, so the Animator lags state by one frame; speed is the
    /// absolute horizontal velocity.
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
        // ran is 1 to 149, since the int upper bound is excluded. 1 to 10 walks forward, 11 to 14
        // stops on ground, 80 jumps, and 20, 30 and 40 try Skill1, Skill2 and Skill3 once their
        // cooldowns allow. Other rolls leave velocity as is, so each walk keeps going until
        // another roll changes it.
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
    /// Grounded, both branches fire because Update cleared doubleJump; airborne, one extra jump
    /// remains until landing.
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
    /// Repeats every frame sightAtt holds, nudging forward at speed / 4.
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
    /// Sets vertical speed to jumpHigh, then after 0.1 s SKK1 replaces it with a level dash at
    /// speed * 5, for example 15 when speed is 3.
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
    /// The cooldown restarts here even when chet is set before SKK2 spawns skil2 at ce.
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
    /// Only raises sk3; Update then zeroes jumpHigh and pauses attacks and the sight check.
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
    /// danh1 and cau1 roll 1 to 8. A 1 sets die and throws the fighter away from the collider at
    /// speed sideways and jumpHigh up; other rolls push it away at speed / 2 with zero vertical
    /// speed. Only danh1 plays this object's AudioSource.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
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
        if (col.tag == "cau1")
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
        if (col.tag == "box1")
        {
           
            hurt = true;
            hurt2 = true;
           
                die = true;
            
            
        }
        // bay1 and kik1 always set die and fling away at a fixed 10 sideways; box1 sets die and
        // keeps the current velocity.
        if (col.tag == "bay1")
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
        if (col.tag == "kik1")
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
        // This runs for every trigger; trigger colliders without a SpriteRenderer are skipped.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
             myanim.SetBool("stone", true);
        }
       
    }

    /// <summary>
    /// Repeats on every physics step of contact, re-arming the flags after Update clears them, so
    /// the hurt drain restarts from zero while the contact lasts. giu1 keeps hurt without die, len1
    /// holds an upward velocity of 3, and cau1 rolls its 1 in 8 chance again each step.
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
            mybody.velocity = new Vector2(0, 3f);
            
        }
        if (col.tag == "cau1")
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
