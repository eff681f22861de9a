/*
 * Moves a 2D character from input calls, runs its attack, skill and hurt timers, and reacts to
 * tagged trigger hits. Left, Right, Thooi, JuMp, ATTACKK and Skill1–3 set flags or velocity
 * directly. Update then turns those flags into horizontal motion, counts each timed window down
 * and pushes the state to the Animator through Aniim. Trigger callbacks set hurt, hurt1, hurt2 and
 * die and apply knockback. While a hurt window is open, Update calls HealthPla every frame. Skill2
 * and Skill3 spawn prefabs from coroutines after a short delay, mirrored to the facing direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Acee : MonoBehaviour
{

    Rigidbody2D mybody;
    Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Movement intents set by Left and Right and cleared together only by Thooi. While either is
    /// true, Update reapplies horizontal velocity every frame; if both are set, R is applied last
    /// and wins.
    /// </summary>
    private bool R;
    private bool L;
    /// <summary>
    /// Recomputed in every Update from a 0.1-radius circle at ce's position tested against las.
    /// JuMp and the skill methods read the value from the most recent frame.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set by the one allowed mid-air jump and cleared on any frame where ground is true.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    /// <summary>
    /// att stays true until attTimer passes MaxAttTimer, and attTimer then returns to 0. For
    /// example, MaxAttTimer 0.5 gives a window of about half a second.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject Vong;
    public GameObject cau;
    public GameObject skil2;

    /// <summary>
    /// Skill flags that gate each other: no Skill method starts while another skill flag is set.
    /// Update clears each one after a fixed time.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2; public float demSkil3;
    /// <summary>
    /// Time since the matching skill last started: reset to 0 by Skill1–3 and grown by deltaTime in
    /// Update.
    /// </summary>
    public float t1;
    public float t2; public float t3;
    public float max1; public float max2; public float max3;
    public bool hurt;//bi trung skill
    /// <summary>
    /// Two overlapping hurt windows lasting hu1 and hu2 seconds, timed by the private ht1 and ht2.
    /// </summary>
    public bool hurt1; public bool hurt2;
    public float hu1; public float hu2; float ht1; float ht2;
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;

    /// <summary>
    /// Set while touching a "wall" collider in the air. Update skips Left/Right velocity while it
    /// is true.
    /// </summary>
    public bool dinh;

    // Use this for initialization
    void Start()
    {
        Mau = mauMax;
        t1 = 0; t2 = 0; t3 = 0; mybody = GetComponent<Rigidbody2D>(); myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        t1 = t1 + Time.deltaTime;t2 = t2 + Time.deltaTime;t3 = t3 + Time.deltaTime;
        // chet is never set back to false here, so once HealthPla.Mau goes negative it stays set,
        // and SKK2 stops spawning.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before the ground check, so the Animator sees the previous frame's ground
        // value.
        Aniim();
        
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        
        // Horizontal control is skipped while hurt, against a wall, in a die knockback or casting
        // skill 2 or 3. During those frames the Rigidbody keeps whatever velocity knockback or
        // physics gave it.
        if (hurt == false && dinh == false && die == false&&sk2==false&&sk3==false)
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
        if (ground == true)
        {
            doubleJump = false;
        }
        //ATT
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        //chieu
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            // Each window counts only while active and is zeroed otherwise, so it always starts
            // from 0. For example, sk1 set at time 0 ends on the first frame after 2 seconds.
            if (demSkil1 > 2)
            {
                demSkil1 = 0; sk1 = false;
            }
        }
        else { demSkil1 = 0; }
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0; sk2 = false;
            }
        }
        else { demSkil2 = 0; }
        if (sk3 == true)
        {
            // Skill 3 freezes the character by zeroing speed and jumpHigh. Knockback in
            // OnTriggerEnter2D scales with speed, so its speed-based pushes have no horizontal
            // part during this skill.
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                demSkil3 = 0; sk3 = false;
            }
        }
        else { speed = 10; jumpHigh = 12; demSkil3 = 0; }
        //bi hurt
        if (hurt1 == true)
        {
            // HealthPla.TruMau is called once per frame for the whole window, so the number of
            // calls depends on frame rate. For example, hu1 = 1 at 60 fps gives about 60 calls.
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // If hurt2 is still open, it owns recovery, and stone, die and hurt stay set until
                // it ends.
                if (!hurt2) { myanim.SetBool("stone", false); die = false; hurt = false; }
                ht1 = 0; hurt1 = false;
            }
        }
        if (hurt2 == true)
        {
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                // Ending hurt2 clears the shared flags even when hurt1 is still open.
                myanim.SetBool("stone", false); die = false; ht2 = 0; hurt = false; hurt2 = false;
            }
        }
    }

    /// <summary>
    /// Mirrors the state flags into Animator parameters. speed is the absolute horizontal velocity,
    /// so it is the same whichever way the character faces.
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
    public void Left()
    {

        // The sign of localScale.x is the facing that ATTACKK, SKK2 and SKK3 read.
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
    }
    public void Right()
    {

        transform.localScale = new Vector3(3, 3, 1);
        R = true;
    }
    /// <summary>
    /// Clears both intents and stops horizontal motion at once while keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {   
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);    
    }
    /// <summary>
    /// On the ground this sets the jump velocity. In the air it allows one more jump, after which
    /// doubleJump blocks further jumps until ground clears it.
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
    /// Opens the attack window and lunges at a quarter of speed toward the facing side, so speed 10
    /// gives 2.5. Calling it again does not reset attTimer, so the window is not extended.
    /// </summary>
    public void ATTACKK()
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
    //chieu
    public void Skill1()
    {
        // Needs the ground, no hurt and no other skill active, then plays the AudioSource on ce's
        // object.
        if (ground == true && hurt == false && sk3 == false&&sk2==false) { ce.gameObject.GetComponent<AudioSource>().Play(); t1 = 0; sk1 = true; }
    }
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false&&sk1==false)
        {
            t2 = 0; sk2 = true;
            // The projectile comes later from SKK2, not from this call.
            StartCoroutine(SKK2());
        }

    }
    /// <summary>
    /// After 0.3 s, spawns skil2 at ban's x but at the prefab's own y and z, and only if the
    /// character was not hurt or dead meanwhile. When facing left, the clone's x scale is negated.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);

        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone2 = Instantiate(skil2, new Vector3(ban.transform.position.x, skil2.transform.position.y, skil2.transform.position.z), Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float tM = BanClone2.transform.localScale.x;
                tM = -tM;
                BanClone2.transform.localScale = new Vector3(tM, BanClone2.transform.localScale.y, 1);
            }
        }
    }
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0; sk3 = true;
            StartCoroutine( SKK3());
        }
    }
    /// <summary>
    /// Spawns Vong at once at the character's x, then after 0.4 s spawns cau at ban's x and y. The
    /// second spawn has no hurt or death check.
    /// </summary>
    IEnumerator SKK3()
    {
        Instantiate(Vong, new Vector3(transform.position.x, Vong.transform.position.y, Vong.transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(0.4f);
        GameObject BanClone2 = Instantiate(cau, new Vector3(ban.transform.position.x, ban.transform.position.y, cau.transform.position.z), Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float tM = BanClone2.transform.localScale.x;
            tM = -tM;
            BanClone2.transform.localScale = new Vector3(tM, BanClone2.transform.localScale.y, 1);
        }
    }




    /// <summary>
    /// The tag decides the hit. danh1 and bay1 open hurt1, while cau1, box1 and kik1 open hurt2.
    /// bay1, box1 and kik1 always set die. danh1 and cau1 set it only when Random.Range(1, 9)
    /// returns 1 of its values 1–8, a 1-in-8 chance.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int random = Random.Range(1, 9);
            if (random == 1)
            {

                die = true;
                // Knockback pushes away from the collider: to the right if this character is to
                // its right. A die hit launches at (speed, jumpHigh); otherwise it is a flat push
                // at half speed, so speed 10 gives 5.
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
        if ( col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int random = Random.Range(1, 9);
            if (random == 1)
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
        // box1 sets the flags with no knockback.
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
            // bay1 and kik1 use a fixed 10 instead of speed, so they still push sideways during
            // skill 3.
            if (transform.position.x > col.transform.position.x)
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
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, jumpHigh);
            }
            else
            {

                mybody.velocity = new Vector2(-10, jumpHigh);
            }

        }
        //da bac
        SpriteRenderer colRenderer = col.gameObject.GetComponent<SpriteRenderer>();
        // Any entering collider whose sprite is on the "stone" sorting layer sets the Animator's
        // stone flag directly. The flag is cleared only when a hurt window ends.
        if (colRenderer != null && colRenderer.sortingLayerName == "stone")
        {
           // The check above skips objects that have no SpriteRenderer.
           myanim.SetBool("stone", true);
        }


    }
    /// <summary>
    /// Runs every physics step while overlapping, so the flags are set again each step. ht1 and ht2
    /// are not reset, so a window still ends after hu1 or hu2, then opens again on the next step.
    /// cau1 rolls its 1-in-8 die chance on every step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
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
                // len1 lifts the character straight up at 3 each step it stays inside.
                mybody.velocity = new Vector2(0, 3);
            }
            if (col.tag == "cau1")
            {
                hurt = true;
                hurt2 = true;
                int random = Random.Range(1, 9);
                if (random == 1)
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
    /// Any stay contact that is not a wall, or a wall while grounded, sets dinh back to false.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;

        }
        else { dinh = false; }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;

        }
    }
}
