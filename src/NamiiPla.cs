/*
 * Runs a computer-controlled fighter. Each Update advances the cooldown counters t1 to t3 and the
 * start-up counter demm, and mirrors its flags into the Animator. Once demm passes 3 seconds and
 * no hurt, die, chet or sk1 flag blocks it, Movve rolls at most one random action. The fighter
 * turns toward the object tagged "ene", attacks while a linecast from stat to attt hits the mas
 * layers, and fires skill prefabs from ban through delayed coroutines. Trigger hits set hurt
 * together with hurt1 or hurt2, whose timers drain the static HealthPla health until they run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class NamiiPla : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;
    public float speed, jumpHigh;
    private bool R, L;
    /// <summary>
    /// Set each Update by a circle of radius 0.1 at ce against las; a true value also clears
    /// doubleJump.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Cleared on every grounded frame and set by Jumpp; Jumpp's airborne jump only fires while it
    /// is false.
    /// </summary>
    public bool doubleJump;
    /// <summary>
    /// Ground probe point; its AudioSource is also what Skill2 and Skill3 play.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform ban;
    public GameObject skil1, skil2;
    /// <summary>
    /// True during the Skill1 cast. It blocks Movve, Skill2, Skill3 and sight-line updates, and
    /// Update clears it once demSkil1 passes 1.5 seconds.
    /// </summary>
    public bool sk1;
    public float demSkil1;
    /// <summary>
    /// Seconds since each skill last fired, counted up every frame and reset to 0 by that skill;
    /// Movve picks a skill only once its t has reached the matching max.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    /// <summary>
    /// hurt is the shared stun flag; hurt1 and hurt2 choose which drain timer runs, and both may
    /// run together.
    /// </summary>
    public bool hurt, hurt1, hurt2;

    /// <summary>
    /// Stun lengths in seconds; ht1 and ht2 count the elapsed part of each.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;

    /// <summary>
    /// die holds the knocked-down pose until a stun ends; chet is set once HealthPla.Mau reaches 0,
    /// and nothing in this class clears it.
    /// </summary>
    public bool die, chet;
    public float Mau, mauMax;
    /// <summary>
    /// Start-up delay: it counts up until it first reaches 3 and then stops, and Movve waits until
    /// it is above 3.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    void Start()
    {
        // All counters start at 0, so every skill waits its full max before Movve can choose it,
        // and movement waits 3 seconds.
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        // Looked up again every frame so a replaced or respawned "ene" object is picked up; if
        // none exists, plaa is null and the facing check below is skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        // Reads the shared static health rather than the Mau field.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (hurt == false && demm > 3 && chet == false && die == false && sk1 == false)
        {
            Movve();        
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new 0.5-second coroutine starts every frame, so facing follows the target's side with
        // half a second of lag.
        if(plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }
        if(ground == true)
        {
            doubleJump = false;
        }
        // The sight line is frozen while hurt or casting Skill1, so sightAtt keeps its last value
        // and Attackk can keep firing while casting Skill1, but not while hurt or once chet is set.
        if(hurt == false && sk1 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt == true && chet == false && hurt == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // For example, at 60 fps demSkil1 passes 1.5 after about 90 frames and sk1 clears; outside
        // a cast it is held at 0.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // HealthPla.TruMau is called every frame for the whole stun, so total damage grows with
        // frame count and hu1, not with a single hit. The stun ends once ht1 passes hu1 and then
        // clears hurt, die and the "stone" pose, unless a hurt2 stun is still running.
        if(hurt1 == true)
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
        // Same stun cycle as hurt1 but with the heavier HealthPla.TruNhiuMau drain, ending once ht2
        // passes hu2. Both can run at once; hurt2 clears the shared hurt flag when it ends, while
        // hurt1 leaves it to a hurt2 that is still running.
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
    /// <summary>
    /// Faces left by setting a negative x scale. Movve, Attackk and the skill coroutines all read
    /// the sign of localScale.x as the facing.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-1.6f, 1.47f, 1f);
    }
    /// <summary>
    /// Faces right, with the same magnitudes as XOOay1.
    /// </summary>
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(1.6f, 1.47f, 1f);
    }

    /// <summary>
    /// Runs before this frame's ground check and flag changes, so the Animator receives the
    /// previous frame's values.
    /// </summary>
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

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so p runs from 1 to 149. Values 1-10 (10 in
    /// 149) walk at speed in the facing direction, and 11-14 stop on ground. The values 20, 30, 40
    /// and 80 each have a 1-in-149 chance per frame of Skill1, Skill2, Skill3 or a jump, and the
    /// skills fire only once off cooldown.
    /// </summary>
    void Movve()
    {
        int p = Random.Range(1, 150);
        if (hurt == false)
        {
            if (p >= 1 && p <= 10)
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
            if (p > 10 && p < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (p == 80)
            {
                Jumpp();
            }
            // Horizontal speed is zeroed before the call, even if Skill1's own ground check then
            // refuses.
            if (p == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (p == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (p == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// On ground both branches run and set the same upward velocity. In the air, only an unused
    /// double jump lifts the fighter, and doubleJump stays set until a later grounded frame clears
    /// it.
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
    /// Called every frame while the sight line hits and neither hurt nor chet is set, so the
    /// fighter keeps creeping forward at a quarter of its speed while the attack animation plays.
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
    /// Needs ground and no hurt. It resets t1, starts the 1.5 s sk1 cast and plays ban's sound,
    /// leaving the projectile to SKK1.
    /// </summary>
    public void Skill1()
    {
        if (ground == true && hurt == false)
        {
            t1 = 0;
            sk1 = true;
            ban.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK1());
        }
        
    }
    /// <summary>
    /// After 0.5 s the projectile spawns only if no hurt, die or chet arrived meanwhile; when
    /// facing left, its x scale is negated to mirror it.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(.5f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float BanZ = BanClone.transform.localScale.x;
                BanZ = -BanZ;
                BanClone.transform.localScale = new Vector3(BanZ, BanClone.transform.localScale.y, 1f);
            }
        }
    }

    /// <summary>
    /// Has no ground check and sets no cast flag, so Movve keeps running; the "skil2" trigger
    /// starts the animation.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk1 == false)
        {
            t2 = 0;
            myanim.SetTrigger("skil2");
            ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());        
        }
    }
    /// <summary>
    /// Spawns skil2 at ban after 0.2 s without checking hurt, die or chet again, mirrored when
    /// facing left.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.2f);
        GameObject BanClone = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float BanZ = BanClone.transform.localScale.x;
            BanZ = -BanZ;
            BanClone.transform.localScale = new Vector3(BanZ, BanClone.transform.localScale.y, 1f);
        }
    }
    /// <summary>
    /// Needs ground, no hurt and no Skill1 cast; it resets t3 and starts the three-shot SKK3
    /// volley.
    /// </summary>
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            myanim.SetTrigger("skil3");
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Three skil2 projectiles 0.2 s apart. Each takes ban's position and the facing at its own
    /// moment, so a turn mid-volley changes the later shots.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(.2f);
        GameObject BanClone = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float BanZ = BanClone.transform.localScale.x;
            BanZ = -BanZ;
            BanClone.transform.localScale = new Vector3(BanZ, BanClone.transform.localScale.y, 1f);
        }
        yield return new WaitForSeconds(.2f);
        GameObject BanClone1 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float BanZ = BanClone1.transform.localScale.x;
            BanZ = -BanZ;
            BanClone1.transform.localScale = new Vector3(BanZ, BanClone1.transform.localScale.y, 1f);
        }
        yield return new WaitForSeconds(.2f);
        GameObject BanClone2 = (GameObject)Instantiate(skil2, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float BanZ = BanClone2.transform.localScale.x;
            BanZ = -BanZ;
            BanClone2.transform.localScale = new Vector3(BanZ, BanClone2.transform.localScale.y, 1f);
        }

    }
    /// <summary>
    /// Each tag sets hurt with hurt1 or hurt2. "danh1" and "cau1" roll Random.Range(1, 9), giving 1
    /// to 8, so 1 hit in 8 also sets die and launches the fighter away from the hitter at speed and
    /// jumpHigh. Otherwise the fighter is pushed away at half speed with its vertical speed zeroed.
    /// Only "danh1" plays this object's own sound.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int k = Random.Range(1, 9);
            if (k == 1)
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
        // Always knocks down, with no push.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always knocks down and launches away at a fixed horizontal 10 rather than speed; "kik1"
        // below does the same but with the hurt2 drain.
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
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
        // Hitting colliders without a SpriteRenderer are skipped here, even for the tags above;
        // the "stone" pose is cleared when a stun timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step while overlapping. These tags set their flags again right after a
    /// stun timer ends, so a new stun starts for as long as contact lasts, and "cau1" rolls its
    /// 1-in-8 knockdown again on each step.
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
            // Stuns without die, so no knockdown pose.
            hurt = true;
            hurt2 = true;
        }
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // Holds a constant upward velocity of 3 while overlapping.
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
}
