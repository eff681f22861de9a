/*
 * Runs a 2D character driven by public input calls for steering, jumping, attacking and three
 * skills. Each Update advances the skill cooldown counters, reads the shared HealthPla.Mau and
 * feeds the Animator. It then applies steering unless the character is stunned or stuck on a wall,
 * and runs the attack, skill and stun timers. Trigger callbacks turn collider tags into stun flags
 * and knockback, while collision callbacks track wall contact. Skills spawn prefabs after delays
 * through coroutines, mirrored to the current facing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Crocodil : MonoBehaviour {

    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Left sets L and Right sets R, and only Thooi clears them. Update applies R after L, so when
    /// both are set the character moves right.
    /// </summary>
    bool R;
    bool L;
    /// <summary>
    /// Recomputed each Update from a 0.1-radius overlap circle at ce against the las layers.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// ce serves both as the ground probe centre and as the horizontal spawn point for skill
    /// projectiles.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public GameObject skil2, skil3;
    public bool sk1;
    public float demSkil1;
    /// <summary>
    /// t1–t3 are set to zero when the matching skill fires and grow by deltaTime every frame; this
    /// class never reads max1–max3.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt blocks steering and new skills. hurt1 is the light stun and hurt2 the heavy one, and
    /// their timers end after hu1 and hu2 seconds.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    /// <summary>
    /// These hold the elapsed seconds of the light and heavy stun.
    /// </summary>
    float ht1, ht2;
    public bool die;
    /// <summary>
    /// Set once HealthPla.Mau drops below zero; nothing in this class sets it back.
    /// </summary>
    public bool chet;
    public float Mau, mauMax;
    // Use this for initialization
    void Start () {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

	}
    /// <summary>
    /// True while touching a wall in mid-air; it stops Update from writing horizontal velocity.
    /// </summary>
    public bool dinh;
    // Update is called once per frame
    void Update()
    {


        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // The test is strict, so a value of exactly 0 does not set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is refreshed, so the Animator receives the previous frame's
        // ground value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // While hurt, stuck on a wall or die is set, knockback velocity is left to physics instead
        // of being overwritten by steering.
        if (!hurt && !dinh && !die)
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
        // Landing re-arms the single mid-air jump that JuMp allows.
        if (ground == true)
        {
            doubleJump = false;
        }
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // While skill 1 runs, speed and jumpHigh are 0 for just over one second. Otherwise they
        // are reset to 10 and 12 every frame, so Inspector values are replaced from the first
        // Update. ATTACKK's lunge is then 2.5 (10/4), or 0 during skill 1.
        if (sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        } else
        {
            speed = 10;
            jumpHigh = 12;
            demSkil1 = 0;
        }
        // TruMau is called every frame while hurt1 lasts, so total damage depends on frame rate
        // and on hu1. Ending the light timer leaves hurt, die and the stone pose to a heavy stun
        // that is still running; ending the heavy timer clears them even while the light one
        // runs.
        if (hurt1)
        {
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
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }

    public void Left()
    {
        // Facing is stored in the sign of localScale.x; ATTACKK and the spawn coroutines read it
        // to pick a direction.
        transform.localScale = new Vector3(-3.4f, 3.4f, 1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.4f, 3.4f, 1);
        R = true;
    }
    /// <summary>
    /// Clears both steering flags and stops horizontal motion at once, keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// Both branches read the ground value from the last Update and exclude each other, so a call
    /// gives either a ground jump or the one air jump before the next landing.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// att stays set for MaxAttTimer seconds, counted in Update. The forward lunge of speed/4 is
    /// applied even while hurt.
    /// </summary>
    public void ATTACKK()
    {
        att = true;

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        } else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Requires ground and no stun. It restarts the t1 counter, and sk1 then freezes movement
    /// through Update.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    /// <summary>
    /// Also refused while skill 1 runs. The spawn is delayed, and SKK2 can still drop it.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt == false && sk1 == false)
        {
            t2 = 0;
            myanim.SetTrigger("skil2");
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.2 s this spawns skil2 only if hurt, die and chet are all false at that moment. The x
    /// position comes from ce, y and z keep the prefab's own position, and the clone's x scale is
    /// negated when facing left.
    /// </summary>
    IEnumerator SKK2()
    {


        yield return new WaitForSeconds(0.2f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone2 = (GameObject)Instantiate(skil2, new Vector3(ce.transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone2.transform.localScale.x;
                t = -t;
                BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
            }
        }




    }
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false)
        {
            t3 = 0;
            // Fires the same "skil2" animator trigger as Skill2.
            myanim.SetTrigger("skil2");
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Spawns at 0.2, 0.7 and 1.2 seconds after the call, checking hurt, die and chet separately
    /// each time. A hit in between cancels only the spawns still to come.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone2 = (GameObject)Instantiate(skil3, new Vector3(ce.transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone2.transform.localScale.x;
                t = -t;
                BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
            }
        }


        yield return new WaitForSeconds(0.5f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone2 = (GameObject)Instantiate(skil3, new Vector3(ce.transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone2.transform.localScale.x;
                t = -t;
                BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
            }
        }


        yield return new WaitForSeconds(0.5f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone2 = (GameObject)Instantiate(skil3, new Vector3(ce.transform.position.x, skil3.transform.position.y, skil3.transform.position.z), Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float t = BanClone2.transform.localScale.x;
                t = -t;
                BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
            }
        }
    }

    /// <summary>
    /// The tag selects the reaction. danh1 and bay1 start the light stun; cau1, box1 and kik1 start
    /// the heavy one. box1, bay1 and kik1 always set die, while danh1 and cau1 set it only on a
    /// 1-in-8 roll. Knockback always points away from the collider's x.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with integers excludes the upper bound, so ran is 1 to 8 and ran == 1
            // has a 1-in-8 chance.
            int ran = Random.Range(1, 9);
            if (ran == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    // Uses the current speed and jumpHigh: (10, 12) away from the hitter normally,
                    // but (0, 0) while skill 1 has zeroed both.
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                // Without the roll, the push is half speed sideways with vertical velocity set to
                // 0, e.g. 5 when speed is 10.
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
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
        // box1 sets the heavy stun and die but gives no knockback.
        if (col.tag == "box1")
        {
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
                // bay1 and kik1 push with a fixed 10 instead of speed, so they move the character
                // even during skill 1; the vertical part still comes from jumpHigh.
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
        // Any collider whose SpriteRenderer is on the "stone" sorting layer sets the stone pose,
        // whatever its tag; the stun timers clear it.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step of overlap, so these flags are set again as long as contact
    /// lasts. A stun cleared by its timer restarts on the next step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
        // giu1 keeps a heavy stun running without die or knockback.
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
            // len1 sets an upward velocity of 3 on every step of contact.
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            // cau1 rolls again on every step of contact, so a longer overlap makes die more
            // likely.
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
    /// Each touching collider calls this in turn, and the last call in a step sets dinh. It is true
    /// only when that contact is a wall and ground is false.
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
    /// Leaving a wall clears dinh even while still airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
