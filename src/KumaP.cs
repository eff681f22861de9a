/*
 * Drives a physics-based 2D character that, after a three-second start delay, picks random moves
 * each frame: walk, stop, jump, or one of three cooldown-gated skills that spawn projectile
 * prefabs. It turns to face the object tagged "ene" with a half-second lag, and it lunges in an
 * attack whenever a linecast between two child points hits the mas layers. Trigger tags on
 * incoming colliders set the shared hurt, hurt1, hurt2 and die flags, and Update turns these into
 * health drain and timed recovery. Aniim copies all of these flags into the Animator once per
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KumaP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Looked up again by tag every frame; when no such object exists it is null and the facing is
    /// left as it was.
    /// </summary>
    public GameObject plaa;
    public float speed;
    public float jumpHigh;

    private bool R;
    private bool L;
    /// <summary>
    /// Set each frame by a 0.1-radius circle overlap at ce against the las layers.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    //danh
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    //skil
    public Transform ban;
    public Transform mie;
    public Transform s3;
    public GameObject skil1;
    public GameObject skil2;
    public GameObject skil3;
    /// <summary>
    /// The SkillN methods start a skill only while the other two flags are false, so through them
    /// at most one skill runs at a time.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds the current skill has run; set back to 0 on every frame its flag is false.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    //CD
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    //hurt
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die is a knockdown that clears along with the stun; chet is set when HealthPla.Mau reaches
    /// zero, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;
    //mau
    public float Mau;
    public float mauMax;
    //delay
    public float demm;
    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Refreshed only while not hurt and no skill is running, so at other times it keeps its last
    /// value.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;
    void Start()
    {
        demm = 0f;
        plaa = GameObject.FindGameObjectWithTag("ene");
        Mau = mauMax;
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // Death follows the static HealthPla.Mau, not this object's own Mau field.
        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Skill 1 does not block random movement here, but skills 2 and 3 do.
        if (hurt == false && demm > 3 && !chet && !die && !sk3 && !sk2)
        {
            Movve();
        }
        // This runs after Movve and Aniim, so both of them use the previous frame's ground value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts on every frame, and each one sets the scale 0.5 s later, so the
        // facing follows the target's side with a half-second lag. Equal x positions count as
        // facing right.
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
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attackk runs after Movve in the same frame, so its quarter-speed lunge overwrites any
        // walk velocity Movve just set.
        if (sightAtt && hurt == false && !chet && !die && !sk1 && !sk2 && !sk3)
        {
            Attackk();
        }
        else
        {
            att = false;
           
        }
        // Skill 1 lasts just over 2 s, with jumping disabled; SKK1's last spawn at 1.6 s falls
        // inside this window.
        if (sk1)
        {
            jumpHigh = 0f;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
                jumpHigh = 12f;
                demSkil1 = 0f;
                sk1 = false;
            }
        }
        else { demSkil1 = 0f; }
        // Skill 2 lasts just over 1 s, and its three spawns end at 0.5 s.
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                demSkil2 = 0f;
                sk2 = false;
            }
        }
        else { demSkil2 = 0f; }
        // jumpHigh is 0 while skill 1 or 3 runs and is reset to 12 on every other frame. A hit
        // during skill 3 therefore launches with no vertical speed.
        if (sk3)
        {
            jumpHigh = 0f;
            // Skill 3 lasts just over 1.5 s. This timer is separate from the t3 cooldown.
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                demSkil3 = 0f;
                sk3 = false;
            }
        }
        else { if (!sk1) jumpHigh = 12f; demSkil3 = 0f; }

        // HealthPla.TruMau is called on every frame of the light stun. For example, with hu1 = 1
        // at 60 fps it is called about 60 times, and Mau drops by about 1.
        if (hurt1)
        {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            // A new hit during a light stun does not reset ht1, so repeated hits do not extend the
            // stun.
            ht1 += Time.deltaTime;
            // Ending the light timer clears the shared hurt flag, die and the "stone" pose only if
            // no heavy stun is still running; ending the heavy timer clears them even while the
            // light one runs.
            if (ht1 > hu1)
            {
                if (!hurt2)
                {
                    myanim.SetBool("stone", false);
                    die = false;
                    hurt = false;
                }
                ht1 = 0f;
                hurt1 = false;
            }
        }
        if (hurt2)
        {
            // The heavy stun drains twice as fast and calls HealthPla.TruNhiuMau once per frame
            // until ht2 passes hu2.
            Mau -= 2 * Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                myanim.SetBool("stone", false);
                die = false;
                ht2 = 0f;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        // A negative x scale faces left and sets the size to a fixed 3.4, replacing any other
        // scale.
        gameObject.transform.localScale = new Vector3(-3.4f, 3.4f, 1f);
    }
    IEnumerator XOOay2()
    {

        yield return new WaitForSeconds(0.5f);
        gameObject.transform.localScale = new Vector3(3.4f, 3.4f, 1f);
    }
    /// <summary>
    /// Runs before this frame's flag updates, so the Animator sees the values left by the previous
    /// frame.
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
        // The integer Random.Range excludes its upper bound, so a is 1..149. Walking gets 10/149,
        // stopping 4/149 (only when grounded), jumping 1/149, and each skill 1/149 once its
        // cooldown has passed. Any other value leaves the velocity unchanged.
        int a = Random.Range(1, 150);
        if (hurt == false)
        {
            if (a >= 1 && a <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    // The direction comes from the sign of localScale.x, which XOOay1/XOOay2 set.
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
            if (a == 20 && t1 >= max1)
            {
                // The horizontal velocity is zeroed even when Skill1 then refuses, for example
                // while airborne.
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
    /// From the ground with doubleJump false, both branches apply the same jump and mark the double
    /// jump as used; Update clears it again on landing. In the air, a jump happens only while
    /// doubleJump is still false.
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
    /// Resetting t1 here starts the cooldown at the moment of casting.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0f;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns 12 copies of skil1 at ban: the first after 0.5 s, then one every 0.1 s, the last at
    /// 1.6 s. This coroutine never checks chet or hurt, so it keeps firing through hits.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject BanClone1 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            // Facing is read at each spawn, so turning mid-burst mirrors the later copies by
            // negating the prefab's x scale.
            float p = BanClone1.transform.localScale.x;
            p = -p;
            BanClone1.transform.localScale = new Vector3(p, BanClone1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone2 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone2.transform.localScale.x;
            p = -p;
            BanClone2.transform.localScale = new Vector3(p, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone3 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone3.transform.localScale.x;
            p = -p;
            BanClone3.transform.localScale = new Vector3(p, BanClone3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone4 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone4.transform.localScale.x;
            p = -p;
            BanClone4.transform.localScale = new Vector3(p, BanClone4.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone5 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone5.transform.localScale.x;
            p = -p;
            BanClone5.transform.localScale = new Vector3(p, BanClone5.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone6 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone6.transform.localScale.x;
            p = -p;
            BanClone6.transform.localScale = new Vector3(p, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone7 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone7.transform.localScale.x;
            p = -p;
            BanClone7.transform.localScale = new Vector3(p, BanClone7.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone8 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone8.transform.localScale.x;
            p = -p;
            BanClone8.transform.localScale = new Vector3(p, BanClone8.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone17 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone17.transform.localScale.x;
            p = -p;
            BanClone17.transform.localScale = new Vector3(p, BanClone17.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone9 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone9.transform.localScale.x;
            p = -p;
            BanClone9.transform.localScale = new Vector3(p, BanClone9.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone10 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone10.transform.localScale.x;
            p = -p;
            BanClone10.transform.localScale = new Vector3(p, BanClone10.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone11 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float p = BanClone11.transform.localScale.x;
            p = -p;
            BanClone11.transform.localScale = new Vector3(p, BanClone11.transform.localScale.y, 1);
        }
    }
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0f;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Spawns at 0.1, 0.3 and 0.5 s. Each spawn is skipped if the character is dead or stunned at
    /// that moment.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.1f);
        if (!chet && !hurt)
        {
            Instantiate(skil2, mie.transform.position, Quaternion.identity);
        }
        yield return new WaitForSeconds(0.2f); 
        if (!chet && !hurt)
        {
            Instantiate(skil2, mie.transform.position, Quaternion.identity);
        }
        yield return new WaitForSeconds(0.2f);
        if (!chet && !hurt)
        {
            Instantiate(skil2, mie.transform.position, Quaternion.identity);
        }
    }
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            t3 = 0f;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// The one skill 3 projectile appears after 0.5 s and travels at 8 units/s in the facing
    /// direction, so the skil3 prefab needs a Rigidbody2D.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.5f);
        if (!chet)
        {
            GameObject BanC = Instantiate(skil3, s3.transform.position, Quaternion.identity);
            if (transform.localScale.x > 0)
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(8f, 0f);
            }
            else
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-8f, 0f);
            }
        }
        
       
       
    }
    /// <summary>
    /// Each tag check is independent. danh1 and cau1 cause a light or heavy stun with a 1-in-8
    /// knockdown launch. box1 knocks down without moving. bay1 and kik1 always launch sideways at
    /// 10. All pushes point away from the hitter.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) gives 1..8, so a == 1 has a 1-in-8 chance.
            int a = Random.Range(1, 9);
            if(a == 1)
            {
                die = true;
                if(transform.position.x > col.transform.position.x)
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
                    // The usual half-speed push-back also zeroes the vertical velocity.
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }
        }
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
                // The vertical launch uses the current jumpHigh, which is 0 while skill 1 or 3
                // runs.
                mybody.velocity = new Vector2(10f, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10f, jumpHigh);
            }
        }
        if (col.tag == "kik1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10f, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10f, jumpHigh);
            }
        }
        // The stone pose depends on the hitter's sorting layer, whatever its tag. The stun timers
        // clear it later.
        SpriteRenderer colSprite = col.gameObject.GetComponent<SpriteRenderer>();
        if (colSprite != null && colSprite.sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step while the colliders overlap, so the flags are set again right
    /// after a stun timer clears them. cau1 also re-rolls its 1-in-8 chance each step: over 50
    /// steps the chance of no knockdown is (7/8)^50, about 0.13%.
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
            // len1 sets a fixed upward speed of 3 on every step, holding the character in the air
            // while it overlaps.
            mybody.velocity = new Vector2(0f, 3f);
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
                    mybody.velocity = new Vector2(speed / 2, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0f);
                }
            }
        }
    }
}
