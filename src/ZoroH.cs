/*
 * Drives one networked 2D fighter. The public input methods set movement and skill flags, and
 * Update applies them, runs the attack, skill and hurt timers, and has the owning instance
 * broadcast the resulting state every frame through the Aniim RPC, which writes it into the
 * Animator on every peer. Trigger and collision callbacks turn contact with tagged objects into
 * hurt, knockback and wall-hold flags, and the hurt timers keep calling HelPla methods until they
 * expire. Projectiles and sounds are sent to all peers as RPCs, while the skill 2 dash runs only
 * on the calling instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZoroH : MonoBehaviour
{
 Rigidbody2D mybody;
 Animator myanim;
 public GameObject Pla;
 public float speed;
 public float jumpHigh;
 /// <summary>
 /// Held-direction flags. Left or Right sets one and only Thooi clears both, so movement continues
 /// every frame until Thooi is called; if both are set, the R branch runs second and wins.
 /// </summary>
 bool R, L;
 /// <summary>
 /// Recomputed every Update from an overlap circle of radius 0.1 at ce against the layers in las.
 /// </summary>
 public bool ground;
 /// <summary>
 /// True once the air jump has been used; reset on every frame where ground is true.
 /// </summary>
 public bool doubleJump;
 public Transform ce;
 public LayerMask las;
 public bool att;
 /// <summary>
 /// att stays set until attTimer passes MaxAttTimer; with MaxAttTimer 0.3 at 60 fps that takes
 /// about 19 frames.
 /// </summary>
 public float attTimer;
 public float MaxAttTimer;
 public Transform ban;
 public GameObject skil1;
 public bool sk1, sk2, sk3;
 /// <summary>
 /// Seconds the active skill has run; skills 1 and 2 end after 1.5 s and skill 3 after 4 s.
 /// </summary>
 public float demSkil1, demSkil2, demSkil3;
 /// <summary>
 /// t1 to t3 grow by deltaTime each frame once Pla is found, and each is zeroed by its Skill
 /// method.
 /// </summary>
 public float t1, t2, t3, max1, max2, max3;
 /// <summary>
 /// hurt blocks input movement and skill starts; hurt1 and hurt2 are two hit states, timed by ht1
 /// against hu1 and by ht2 against hu2.
 /// </summary>
 public bool hurt, hurt1,hurt2;
 public float hu1, hu2;
 float ht1, ht2;
 /// <summary>
 /// Set by touching a trigger on the stone sorting layer; cleared only when a hurt timer finishes.
 /// </summary>
 public bool stone;
 public bool die, chet;
 public float Mau, mauMax;
 /// <summary>
 /// Set while touching a wall in the air; while true, held directions are not applied.
 /// </summary>
 public bool dinh;




    // Start is called before the first frame update
    void Start()
    {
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

        // Until an object tagged ene exists, the lookup repeats every frame and the skill counters
        // are held at zero.
        if(Pla == null)
        {
            Pla = GameObject.FindGameObjectWithTag("ene");
            t1 = 0;
            t2 = 0;
            t3 = 0;
        }
        else
        {
            
                t1 += Time.deltaTime;
                t2 += Time.deltaTime;
                t3 += Time.deltaTime;
            
           
        }

        // Latches once HelPla.Mau drops below zero (exactly zero does not count); nothing in this
        // class clears it.
        if (HelPla.Mau < 0)
        {
            chet = true;
        }
        // Only the owning peer broadcasts. RPCMode.All also runs Aniim on this instance, so its
        // own Animator goes through the same path. The ground value sent is last frame's, because
        // it is recomputed below.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die,chet, Mathf.Abs(mybody.velocity.x), stone);
        }
        
        ground = (bool)Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Knockback set on a hit is not overwritten, because input movement is skipped while hurt,
        // die or dinh is set.
        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Each skill flag expires on its own timer, and while a skill is off its timer is held at
        // 0, so the next use starts from zero.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;

            }
        } else { demSkil1 = 0; }
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;

            }
        }
        else { demSkil2 = 0; }
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 4)
            {
                demSkil3 = 0;
                sk3 = false;

            }
        }
        else { demSkil3 = 0; }



        // While hurt1 is set, HelPla.TruMau runs every frame, not once per hit. When ht1 passes
        // hu1, the shared flags are cleared only if hurt2 is not running. Example: with hu1 0.5
        // and hu2 2, a hit by both keeps hurt set until the 2 s timer ends.
        if (hurt1)
        {
            HelPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                if (!hurt2)
                {
                    stone = false;
                    die = false;
                    hurt = false;
                }
                ht1 = 0;
                hurt1 = false;
            }
        }

        // hurt2 clears the shared flags when it ends, even if hurt1 is still counting;
        // HelPla.TruNhiuMau runs every frame until then.
        if (hurt2)
        {
            HelPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                stone = false;
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;

            }
        }
    }

    /// <summary>
    /// Runs on every peer with the owner's values. speed is the absolute horizontal velocity, so
    /// facing does not change it.
    /// </summary>
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee,bool chett, float sp, bool st)
	{
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die",diee);
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
        myanim.SetBool("stone",st);
       




    }


   /// <summary>
   /// Facing is the sign of localScale.x at size 3. ATTACKK, SKK1 and SKK2 read that sign to pick a
   /// direction.
   /// </summary>
   public void Left()
    {
        transform.localScale = new Vector3(-3,3,1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;

    }
   /// <summary>
   /// Stops held movement and horizontal velocity at once, but keeps vertical velocity so a jump or
   /// fall continues.
   /// </summary>
   public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
   /// <summary>
   /// On the ground only the first branch runs, because the second needs !ground, so a grounded
   /// jump does not use up the air jump.
   /// </summary>
   public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }

       

    }
    /// <summary>
    /// Lunges at a quarter of speed in the facing direction. It does not check hurt, and att is
    /// cleared by the timer in Update.
    /// </summary>
    public void ATTACKK()
    {
        
        att = true;
        if(transform.localScale.x >0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        } else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Starts only on the ground, when not hurt and no other skill is active. sk1 itself is not
    /// tested, so a repeat call during skill 1 resets t1 and sends another SSk1.
    /// </summary>
    public void Skill1()
    {
        if (ground && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
            GetComponent<NetworkView>().RPC("SSk1", RPCMode.All);
            
        }
    }
   

    [RPC]
     
     void SSk1()
    {
        // Each peer runs the coroutine itself, so each peer instantiates its own projectiles.
        StartCoroutine(SKK1());
    }

    /// <summary>
    /// Spawns three copies of skil1 at ban, at 0.8 s, 1.1 s and 1.4 s after the call. Facing is
    /// checked again at each spawn, so turning mid-skill flips the later shots.
    /// </summary>
    IEnumerator SKK1()
    {
        
            yield return new WaitForSeconds(0.8f);
            GameObject BanClone = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }

            yield return new WaitForSeconds(0.3f);
            GameObject BanClone1 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone1.transform.localScale.x;
                t = -t;
                BanClone1.transform.localScale = new Vector3(t, BanClone1.transform.localScale.y, 1);
            }

            yield return new WaitForSeconds(0.3f);
            GameObject BanClone2 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone2.transform.localScale.x;
                t = -t;
                BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
            }



        
        
       
        
       
    }

    /// <summary>
    /// The sound goes to all peers through AudiSk1, but the dash coroutine starts only on the
    /// calling instance.
    /// </summary>
    public void Skill2()
    {
        if (ground && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
            sk2 = true;
            GetComponent<NetworkView>().RPC("AudiSk1", RPCMode.All);
            StartCoroutine(SKK2());
        }
    }

   

    /// <summary>
    /// After 0.4 s, sets velocity to five times speed in the facing direction with zero vertical
    /// speed; speed 4 gives (20, 0) or (-20, 0). It does not check whether a hit has landed
    /// meanwhile.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        } else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }

    }
    /// <summary>
    /// Sets only the flag and t3; the 4 s duration comes from Update and the animation from Aniim.
    /// </summary>
    public void Skill3()
    {
        if (ground && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0;
            sk3 = true;
           
        }
    }

    [RPC]
    void AudiSk1()
    {
        // Plays the AudioSource on the ground-check object ce, not on this object.
        ce.gameObject.GetComponent<AudioSource>().Play();
    }

    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The tag tests are separate ifs, and the stone check below runs for every trigger.
    /// Random.Range(1, 9) on ints returns 1 to 8, so a hit has a 1 in 8 chance of setting die and
    /// launching at (±speed, jumpHigh); otherwise it pushes at ±speed/2 with no vertical speed. The
    /// sign is positive when this object is right of the collider, so the push is away from it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {

        if(col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
            hurt1 = true;
            int a = UnityEngine.Random.Range(1,9);
            if (a == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            } else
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

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = UnityEngine.Random.Range(1, 9);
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
            } else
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
        
        // Sets flags only, with no knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Always sets die, and the launch uses a fixed horizontal 10 instead of speed.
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

        // Like bay, but timed on the hurt2 path.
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



        // Reached for every trigger, tagged or not; triggers without a SpriteRenderer are
        // skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            stone = true;
        }


    }

    /// <summary>
    /// Runs every physics step during overlap, so these flags are set again each step and a
    /// finished hurt timer is restarted while contact lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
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

        // Holds an upward velocity of 3 on every step inside.
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }

        // The 1 in 8 roll repeats every step of overlap; the chance of never reaching die over 20
        // steps is (7/8)^20, about 0.07.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = UnityEngine.Random.Range(1, 9);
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
            } else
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
    /// Each touching collider calls this separately and overwrites dinh, so touching a wall and
    /// another collider at once gives whichever result came last.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }

    
    
    }
    /// <summary>
    /// Leaving a wall releases the hold even while still airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
    
        {
            dinh = false;
        }

    
    }

   
}
