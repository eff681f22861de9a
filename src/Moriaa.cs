/*
 * Drives a 2D player character from Unity's frame loop and physics callbacks, with public methods
 * such as Left, Right, Thooi, JuMp, ATTACKK and Skill1-3 meant to be called from outside the
 * class. Those calls only set velocity and flags. Update then advances the attack, skill and hurt
 * timers and clears those flags when their time runs out, and Aniim copies the flags into the
 * Animator each frame. Trigger and collision callbacks set hurt, die and dinh and apply knockback.
 * The flags shared by all these methods decide whether horizontal input may move the body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Moriaa : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed, jumpHigh;
    /// <summary>
    /// Held-direction flags: Left and Right set them and only Thooi clears them. If both are set, R
    /// wins in Update because its assignment runs second.
    /// </summary>
    bool R, L;
    public bool ground, doubleJump;
    /// <summary>
    /// Serves as the ground-check origin and also holds the AudioSource that Cuoi and Skill3 play.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    //-------------------Attack---------------
    public bool att;
    public float  attTimer,MaxAttTimer;
    //--------------QUANG PHIAW SO BA NO--------------
    public GameObject Giap;
    /// <summary>
    /// Spawn points for SKK1, which reads indexes 0 to 6, so the array needs at least seven
    /// entries.
    /// </summary>
    public Transform[] ban;
    //-----------------ki nang-----------
    public GameObject skil1;
    public bool sk1,sk2,sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2,t3, max1, max2,max3;
    //--------------------Kich hoat khi no bi truyen------------
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// Durations in seconds for the hurt1 and hurt2 effects, compared against the private timers
    /// ht1 and ht2.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    public bool  die, chet;
    public float  Mau, mauMax;
    /// <summary>
    /// True while touching a wall in the air, and it blocks horizontal input so the body does not
    /// stick to the wall.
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
        // Plays the AudioSource on ce one second after spawn.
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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // chet is only ever set to true in this class, so once the HealthPla value drops below
        // zero the "chet" animator flag stays on.
        if (HealthPla.Mau < 0 )
        {
            chet = true;
        }
        // Runs before the ground check below, so the Animator receives the previous frame's ground
        // value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // When input is blocked, velocity is left as it was rather than zeroed, so knockback and
        // the Skill2 dash keep their speed.
        if (!hurt&&!dinh&&!die && !sk1 && !sk2)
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
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            // att is cleared once attTimer exceeds MaxAttTimer. With MaxAttTimer 0.5 at 60 fps,
            // that takes about 31 frames.
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        if (sk1 == true)
        {
            
            demSkil1 += Time.deltaTime;
            // The skill lasts just over 1.5 seconds, which covers the 0.8 seconds SKK1 needs to
            // fire all seven shots.
            if (demSkil1 > 1.5 )
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5)
            {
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
            // jumpHigh is forced to 0 every frame while sk3 is on, so JuMp does nothing for 7
            // seconds. Afterwards it is set to 12, whatever value it had before.
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 7)
            {
                demSkil3 = 0;
               jumpHigh = 12;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        if (hurt1 == true)
        {
            // TruMau is called once per frame for as long as hurt1 stays set, so the number of
            // calls depends on frame rate.
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // If the hurt2 effect is still running, it keeps hurt, die and the stone pose, and
                // only its own timer clears them.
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
        // Sends the body's state to the Animator, and sends the same horizontal speed to the Giap
        // object's Animator.
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        Giap.GetComponent<Animator>().SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    public void Left()
    {
        // Facing direction is stored only in the sign of localScale.x, which ATTACKK, SKK1 and
        // SKK2 read later.
        transform.localScale = new Vector3(-3.5f, 3.5f ,1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.5f, 3.5f, 1);
        R = true;
    }
    public void Thooi()
    {
        R = false;
        L = false;
        // Only the horizontal velocity is zeroed, so a jump or fall keeps going.
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    public void JuMp()
    {
        // ground is the value cached by the last Update, so a grounded press takes only the first
        // branch. An airborne press spends doubleJump, which is reset when Update next sees
        // ground.
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground&&!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void ATTACKK()
    {
        att = true;
        // Lunges a quarter of speed toward the facing side. For example, speed 8 facing left gives
        // x velocity -2.
        if (transform.localScale.x >0 )
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
        Giap.GetComponent<Animator>().Play("attack");
    }
    public void Skill1()
    {
        // Each skill refuses to start while another one is active, except that sk1 and sk2 do not
        // check themselves, so calling Skill1 again starts a second SKK1.
        if (ground == true&&hurt==false && sk3 == false && sk2==false)
        {
            t1 = 0;
                sk1 = true;
                StartCoroutine(SKK1());
        }
    }
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        // Each of the seven shots checks the state again at its own moment, so getting hurt
        // partway through cancels only the shots that remain, and the coroutine keeps going.
        if (hurt == false && die == false&&chet==false)
        {
            GameObject BanClone = Instantiate(skil1, ban[0].transform.position, Quaternion.identity);
            // Mirrors the clone's x scale when the player faces left. This is read at each shot,
            // so turning mid-volley changes the direction of later shots.
            if (transform.localScale.x < 0)
            {
                float i = BanClone.transform.localScale.x;
                i = -i;
                BanClone.transform.localScale = new Vector3(i, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.1f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban[1].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float i = BanClone.transform.localScale.x;
                i = -i;
                BanClone.transform.localScale = new Vector3(i, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.1f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban[2].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float i = BanClone.transform.localScale.x;
                i = -i;
                BanClone.transform.localScale = new Vector3(i, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.1f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban[3].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float i = BanClone.transform.localScale.x;
                i = -i;
                BanClone.transform.localScale = new Vector3(i, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.1f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban[4].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float i = BanClone.transform.localScale.x;
                i = -i;
                BanClone.transform.localScale = new Vector3(i, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.1f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban[5].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float i = BanClone.transform.localScale.x;
                i = -i;
                BanClone.transform.localScale = new Vector3(i, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.1f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban[6].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float i = BanClone.transform.localScale.x;
                i = -i;
                BanClone.transform.localScale = new Vector3(i, BanClone.transform.localScale.y, 1);
            }
        }
        
    }
    public void Skill2()
    {
        if (ground == true   && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
                sk2 = true;
                StartCoroutine(SKK2());
        }
    }
    IEnumerator SKK2()
    {
        // The dash starts 0.9 seconds after the skill begins and uses the facing at that moment.
        // It moves at five times speed with vertical velocity set to 0. Because sk2 blocks input
        // in Update until about 1.5 seconds, the dash velocity is not overwritten.
        yield return new WaitForSeconds(0.9f);
        if (transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
       
    }
    public void Skill3()
    {
        if (ground == true  && hurt == false && sk1 == false && sk2 == false)
        {
            // Skill3 reuses the AudioSource on ce, the same one Cuoi plays.
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with int arguments excludes the upper bound, so rate is 1 to 8 and a
            // launch happens with a one-in-eight chance.
            int rate = Random.Range(1, 9);
            if (rate == 1)
            {
                die = true;
                // Knockback always points away from the collider: positive x when this object is
                // to its right. During sk3, jumpHigh is 0, so the launch becomes purely
                // horizontal.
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
                // On the other seven outcomes the push is half of speed and sets vertical velocity
                // to 0, for example 4 when speed is 8.
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int rate = Random.Range(1, 9);
            if (rate == 1)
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
        // Sets the death state without knockback, and it holds as long as the hurt2 timer runs.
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
            if (this.transform.position.x > col.transform.position.x)
            {
                // Uses a fixed horizontal speed of 10 instead of speed.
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
        // Triggers without a SpriteRenderer are skipped here.
        if ( col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            // This is set only here. It is cleared when a hurt1 or hurt2 timer expires, so
            // touching a stone-layer sprite without one of the hurt tags leaves the pose on.
            myanim.SetBool("stone", true);

        }
    }
    void OnTriggerStay2D(Collider2D col)
    {
        // These Stay handlers run on every physics step while overlapping, so the hurt timers keep
        // being flagged for as long as the contact lasts.
        if (col.tag == "box1" )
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
        if (col.tag == "len1" )
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // Holds the body at a small upward velocity for as long as it overlaps.
            mybody.velocity = new Vector2(0, 3);
        }
        // Unlike the Enter handler, this re-rolls the one-in-eight launch on every physics step
        // spent inside the trigger.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int rate = Random.Range(1, 9);
            if (rate == 1)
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

    private void OnCollisionStay2D(Collision2D col)
    {
        // This runs for each contacting collider, so a non-wall contact reported in the same step
        // can set dinh back to false.
        if (col.gameObject.tag == "wall" && ! ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        // Clears dinh on leaving a wall even if the body is still airborne.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
   
}
