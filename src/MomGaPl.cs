/*
 * Drives a fighter that acts on its own through random rolls, using the same flag-and-timer scheme
 * as Momgan. Update advances the timers, copies the flags to the Animator and turns to face the
 * object tagged ene. Once the start delay has passed and no hurt, knockdown, defeat or skill flag
 * is set, it lets Movve pick an action. Skill methods set an sk flag that Update clears after
 * about a second, while coroutines apply the dash or spawn a prefab after a short wind-up. Trigger
 * callbacks set hurt flags according to the touching object's tag, and Update's hurt timers clear
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MomGaPl : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;
    /// <summary>
    /// speed sets every horizontal move: full for walking and knockdowns, speed/4 for the attack
    /// nudge, speed/2 for a pushback and speed*5 for the Skill1 dash; jumpHigh is the upward speed
    /// for jumps and knockdown launches.
    /// </summary>
    public float speed, jumpHigh;
    bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform ban;
    public GameObject skil1, skil3;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1 to t3 count seconds since each skill last started; Skill1 to Skill3 reset them, and Movve
    /// tries a skill only once its counter reaches max1, max2 or max3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float Mau, mauMax;
    /// <summary>
    /// demm counts seconds from Start and holds Movve back until it exceeds 3.
    /// </summary>
    public float demm;

    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");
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
        // The opponent is looked up again every frame. If no object has the tag, plaa is null and
        // the facing check below is skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
        // The cap stops demm at the first value past 3, e.g. 2.99 plus a 0.02 frame gives 3.01,
        // after which it no longer grows.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (hurt == false && demm>3 && chet==false && die==false && sk1==false && sk2==false && sk3==false)
        {
            Movve();
        }    
        // ground is true when any collider on las overlaps a 0.1-radius circle at ce; Aniim
        // already ran this frame, so the Animator gets the previous frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame and each one sets the scale half a second later, so
        // facing follows the opponent with a 0.5 s lag; a negative x scale faces left, which
        // Movve, Attackk and the spawn coroutines read as direction.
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
        if (hurt==false && sk1==false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
       
        // att follows sightAtt frame by frame with no attTimer, so the attack lasts only while
        // something on mas stays on the line, and Attackk nudges the body forward on each of those
        // frames.
        if (sightAtt && hurt == false && sk1 == false && sk2 == false && sk3 == false && chet == false)
        {
            Attackk();
        }
        else { att = false; }
        // Each sk flag clears on the first frame its counter passes 1, e.g. at about 1.02 s at 60
        // fps; the else branch keeps the counter at 0 between uses.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else { demSkil2 = 0; }
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }
        if (hurt1)
        {
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            // Ending the heavy hurt timer also clears hurt, die and the stone animation, even if
            // the light one is still running. The light timer leaves them to a heavy stun that is
            // still running.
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
        // While hurt2 is set, HealthPla.TruNhiuMau is called every frame until ht2 passes hu2.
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

    /// <summary>
    /// XOOay1 and XOOay2 leave the scale unchanged while sk2 is set, so facing is frozen during
    /// that skill.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk2==false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
        } 
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk2 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
        }
    }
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
    /// <summary>
    /// rad is an integer from 1 to 149, since the int overload of Random.Range excludes its max.
    /// Each frame, 1 to 10 (10 in 149) walks in the facing direction, 11 to 14 stops if grounded,
    /// and 80, 20, 30 and 40 each have 1 in 149 to jump or to try Skill1, Skill2 or Skill3.
    /// Velocity set here persists, so a walk continues until another roll or a hit changes it.
    /// </summary>
    void Movve()
    {
        int rad = Random.Range(1, 150);
        if (hurt == false)
        {
            if (rad >= 1 && rad <=10)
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
            if (rad>10&&rad<15&&ground==true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }  
            if (rad==80)
            {
                Jumpp();
            }  
            if (rad==20&&t1>=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (rad == 30 && t2 >= max2)
            {
             
                Skill2();
            }
            if (rad == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
           
        }    
    }    
    /// <summary>
    /// On the ground both branches run in one call with the same jump speed and doubleJump gets
    /// set, but Update clears it again while ground holds, so only a jump begun in the air uses it
    /// up.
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
    /// Each skill starts only when grounded, not hurt and with no other skill active, and it resets
    /// its t counter, so Movve must wait for the max again.
    /// </summary>
    public void Skill1()
    {
        if (ground && hurt==false && sk3==false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After 0.3 s the dash sets horizontal speed to speed*5 in the facing direction and vertical
    /// speed to 0, e.g. speed 4 gives 20, without checking hurt, die or chet.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
    }
    public void Skill2()
    {
        if (ground && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
            sk2 = true;
            ce.gameObject.GetComponent<AudioSource>().Play();  
            StartCoroutine(SKK2());
        }
    }
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        // The prefab spawns at ban only if no hurt, knockdown or defeat began during the wind-up;
        // when facing left its x scale is negated, e.g. 2 becomes -2, with y kept and z set to 1.
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float a = BanClone.transform.localScale.x;
                a = -a;
                BanClone.transform.localScale = new Vector3(a, BanClone.transform.localScale.y, 1);
            }
        }    
    }
    public void Skill3()
    {
        if (ground && hurt == false && sk1 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// Same as SKK2 with a 0.4 s wind-up and the skil3 prefab.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.4f);
        if (hurt == false && die == false && chet == false)
        {
            GameObject BanClone = Instantiate(skil3, ban.transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                float a = BanClone.transform.localScale.x;
                a = -a;
                BanClone.transform.localScale = new Vector3(a, BanClone.transform.localScale.y, 1);
            }
        }         
    }
    /// <summary>
    /// Each tag is tested on its own: danh1 and bay1 start the hurt1 timer, cau1, box1 and kik1
    /// start the hurt2 timer, and each push is directed away from the touching object's x position.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {

            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) returns 1 to 8, so a hit knocks down in 1 case of 8 with a launch
            // at (speed, jumpHigh), and otherwise pushes back at speed/2 with vertical speed
            // zeroed.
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // box1 knocks down without changing velocity; bay1 and kik1 always knock down and launch
        // at a fixed horizontal 10.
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
        // Triggers without a SpriteRenderer are skipped here. The stone flag stays set until a
        // hurt timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// These run on every physics step while overlapping, so a stun restarts right after its timer
    /// clears it.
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
        // len1 keeps a knockdown and sets velocity to (0, 3) on each step, lifting the body
        // straight up while inside.
        if (col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }
        // cau1 rolls again on each step here, so staying inside gives a new 1 in 8 knockdown
        // chance per step, on top of the roll made on entry.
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
