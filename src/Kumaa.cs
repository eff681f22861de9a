/*
 * Drives a second 2D fighter with movement, jump, stun and knockback handling that mirrors Bugy.
 * Its skills spawn prefabs instead. Skill1 starts a burst of skil1 copies from ban, Skill2 drops
 * three skil2 copies at mie, and Skill3 fires one moving skil3 from s3, each through its own
 * coroutine. Each frame, Update refreshes the Animator and the ground probe, applies held movement
 * unless a stun, wall cling, knockdown or skill 2 or 3 blocks it, and counts down the attack,
 * skill and stun flags. Health is the static HealthPla, drained during stuns and read for the
 * defeat flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Kumaa : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags. If both are set, the R branch in Update writes last and wins.
    /// </summary>
    private bool R, L;
    public bool ground, doubleJump;
    /// <summary>
    /// Ground-probe point tested each frame with a 0.1 radius against las.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    /// <summary>
    /// Spawn points for the skil1, skil2 and skil3 prefabs respectively.
    /// </summary>
    public Transform ban, mie, s3;
    public GameObject skil1, skil2, skil3;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Elapsed time of each running skill, with fixed lengths of 2, 1 and 1.5 seconds.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Time since the matching skill last started.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    /// <summary>
    /// hurt blocks movement, skills and the skill 2 spawns. hurt1 and hurt2 are light and heavy
    /// stun timers of hu1 and hu2 seconds.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die marks a knockdown cleared by the stun timers. chet is the defeat flag, which this class
    /// never clears.
    /// </summary>
    public bool die, chet;
    public float Mau, mauMax;
    /// <summary>
    /// True while touching a wall-tagged body in the air.
    /// </summary>
    public bool dinh;
    private void Start()
    {
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;

        
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    private void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // The test is strictly below zero. Once chet is set, it stays set.
        if(HealthPla.Mau < 0)
        {
            chet = true;
        }
        // The Animator gets the ground value from before this frame's probe.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Skills 2 and 3 also root the fighter, but skill 1 does not. Only x is overwritten, so
        // falls and jumps keep their y.
        if(hurt == false && dinh == false && die != true && sk2 != true && sk3 != true)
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
        // Landing refunds the air jump.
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
        // Each skill flag clears on the first frame its counter passes its length. The else branch
        // holds the counter at zero while the skill is off.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3)
        {
            // Written on every frame, so jumpHigh is 0 during skill 3 and 12 at all other times,
            // whatever value the inspector holds. During skill 3, JuMp gives no lift, and
            // knockback that uses jumpHigh launches flat.
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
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
        // TruMau is called once per frame while hurt1 stays set, so the total taken depends on
        // frame rate as well as hu1. Recovery clears hurt, die and the stone pose unless hurt2 is
        // still running.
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
        // hurt1 and hurt2 time out independently. hurt1's end leaves hurt and die to a hurt2 that
        // is still counting; hurt2's end clears them even if hurt1 is still counting.
        if (hurt2)
        {
            // Heavy stun drain, applied on each frame until ht2 passes hu2.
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
    /// Mirrors the state flags into Animator parameters. speed is the absolute horizontal velocity.
    /// </summary>
    private void Aniim()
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
        // A negative x scale marks left facing. ATTACKK and the skill coroutines read this sign.
        transform.localScale = new Vector3(-3.4f, 3.4f, 1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.4f, 3.4f, 1);
        R = true;
    }
    /// <summary>
    /// Releases both directions and zeroes horizontal velocity, keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// ground is from the last Update. One air jump is allowed, and it is refunded when Update sees
    /// ground.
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
    /// Lunges at a quarter of speed toward the facing side. It checks no state and does not reset
    /// attTimer when called again during att.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
        
    }
    /// <summary>
    /// Requires ground, no stun and neither skill 2 nor 3. sk1 is not checked, so calling again
    /// during skill 1 starts another coroutine and stacks a second burst.
    /// </summary>
    public void Skill1()
    {
        if (ground && hurt != true && sk3 != true && sk2 != true)
        {
            t1 = 0; sk1 = true;
        StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Waits 0.5 seconds, then spawns 12 copies of skil1 at ban, 0.1 seconds apart. The last spawn
    /// comes at about 1.6 seconds, inside skill 1's 2-second window. Unlike the other two
    /// coroutines, it checks neither chet nor hurt, so the burst continues through a stun.
    /// </summary>
    IEnumerator SKK1()
    {

        yield return new WaitForSeconds(0.5f);
        // Facing is read at each spawn, so turning mid-burst flips the later shots only. A
        // left-facing copy gets its x scale negated and its z scale set to 1.
        GameObject BanClone1 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if(transform.localScale.x < 0)
        {
            float scaleX = BanClone1.transform.localScale.x;
            scaleX = -scaleX;
            BanClone1.transform.localScale = new Vector3(scaleX, BanClone1.transform.localScale.y,1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone2 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone2.transform.localScale.x;
            scaleX = -scaleX;
            BanClone2.transform.localScale = new Vector3(scaleX, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone3 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone3.transform.localScale.x;
            scaleX = -scaleX;
            BanClone3.transform.localScale = new Vector3(scaleX, BanClone3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone4 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone4.transform.localScale.x;
            scaleX = -scaleX;
            BanClone4.transform.localScale = new Vector3(scaleX, BanClone4.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone5 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone5.transform.localScale.x;
            scaleX = -scaleX;
            BanClone5.transform.localScale = new Vector3(scaleX, BanClone5.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone6 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone6.transform.localScale.x;
            scaleX = -scaleX;
            BanClone6.transform.localScale = new Vector3(scaleX, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone17 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone17.transform.localScale.x;
            scaleX = -scaleX;
            BanClone17.transform.localScale = new Vector3(scaleX, BanClone17.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone7 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone7.transform.localScale.x;
            scaleX = -scaleX;
            BanClone7.transform.localScale = new Vector3(scaleX, BanClone7.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone8 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone8.transform.localScale.x;
            scaleX = -scaleX;
            BanClone8.transform.localScale = new Vector3(scaleX, BanClone8.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone9 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone9.transform.localScale.x;
            scaleX = -scaleX;
            BanClone9.transform.localScale = new Vector3(scaleX, BanClone9.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone10 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone10.transform.localScale.x;
            scaleX = -scaleX;
            BanClone10.transform.localScale = new Vector3(scaleX, BanClone10.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone11 = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX = BanClone11.transform.localScale.x;
            scaleX = -scaleX;
            BanClone11.transform.localScale = new Vector3(scaleX, BanClone11.transform.localScale.y, 1);
        }

    }
    /// <summary>
    /// Requires ground, no stun and neither skill 1 nor 3. Besides starting the spawn coroutine, it
    /// roots the fighter for 1 second through the movement check in Update.
    /// </summary>
    public void Skill2()
    {
        if (ground == true && hurt != true && sk3 != true && sk1 != true)
        {
            t2 = 0; sk2 = true;
            
        StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Spawns skil2 at mie at 0.1, 0.3 and 0.5 seconds, all within skill 2's 1-second window. Each
    /// spawn is skipped if the fighter is stunned or defeated at that moment. The copies are not
    /// mirrored by facing.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.1f);
        if(chet != true && hurt != true)
        {

            Instantiate(skil2, mie.transform.position, Quaternion.identity);
        }
        yield return new WaitForSeconds(0.2f);
        if (chet != true && hurt != true)
        {
            Instantiate(skil2, mie.transform.position, Quaternion.identity);
        }
        yield return new WaitForSeconds(0.2f);
        if (chet != true && hurt != true)
        {
            Instantiate(skil2, mie.transform.position, Quaternion.identity);

        }
    }
    /// <summary>
    /// Requires ground, no stun and neither skill 1 nor 2, so it cannot start mid-air. It roots the
    /// fighter and disables jumping for 1.5 seconds.
    /// </summary>
    public void Skill3()
    {
        if (ground && hurt != true && sk1 != true && sk2 != true)
        {
            t3 = 0;
            
            sk3 = true;
            StartCoroutine(SKK3());
        }
            
    }
    /// <summary>
    /// After 0.5 seconds, launches one skil3 at 8 units per second toward the facing side read at
    /// that moment. The prefab must carry a Rigidbody2D. Only chet cancels it; a stun does not.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.5f);
        if (chet != true)
        {
            GameObject BanC = (GameObject)Instantiate(skil3, s3.transform.position, Quaternion.identity);
            if (transform.localScale.x > 0)
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(8, 0);
            }
            else
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-8, 0);
            }
        }
    }
    /// <summary>
    /// Mirrors Bugy's handler except for giu1, which here is handled only by OnTriggerStay2D.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // h is 1 to 8, so a knockdown and launch happen on 1 in 8 light hits. Otherwise the
            // push is half speed with zero vertical velocity.
            int h = Random.Range(1, 9);
            if(h == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    // Uses jumpHigh, so a hit that lands during skill 3 launches with no vertical
                    // speed.
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        // Heavy hit with the same 1 in 8 knockdown roll and knockback as the light hit.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // Heavy stun and knockdown with no velocity change.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            
            die = true;
           
        }
        // Fixed horizontal launch of 10 instead of speed, away from the other collider's x.
        if (col.tag == "bay1")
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
        // Reads the other collider's SpriteRenderer; triggers without one are skipped here. The
        // stone pose stays until a hurt timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);

        }
    }
    /// <summary>
    /// Runs on every physics step of overlap, so a stun that times out restarts at once and health
    /// keeps draining until the contact ends. cau1 rolls the knockdown again on each step.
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

            // Replaces the velocity on each step with a slow rise of 3 and no horizontal motion.
            mybody.velocity = new Vector2(0, 3);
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
       
    }
    
    /// <summary>
    /// Called for each touching collider. A grounded contact, or any non-wall contact in the same
    /// step, can clear dinh.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {


        if (col.gameObject.tag == "wall" && ground != true)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving any wall contact clears dinh, even while another wall is still touching.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
