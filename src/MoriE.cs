/*
 * Runs a 2D enemy from Unity's per-frame Update. Each frame it advances timers, checks for ground
 * and for a linecast hit, then picks random moves, jumps, attacks and three timed skills, and
 * copies its flags into the Animator. Trigger callbacks set hurt, hurt1, hurt2 and die and push
 * the body away from the collider. Update then drains Mau and clears those flags after hu1 or hu2
 * seconds. Movement waits until demm passes 3 seconds after Start and stops once chet is set.
 * Facing is the sign of localScale.x, which sets the direction of every directional velocity and
 * of spawned projectiles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoriE : MonoBehaviour
{
    /// <summary>
    /// Found by the "pla" tag in Start. Update compares its x position with this object's to choose
    /// a facing.
    /// </summary>
    public GameObject plaa;
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    /// <summary>
    /// Written every frame from a 0.1-radius OverlapCircle at ce's position, tested against the las
    /// layers.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Serves as the ground-check point, and its AudioSource is played by Cuoi and by Skill3.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    private void Start()

    {
        // Update counts demm up to just past 3, and Movve stays blocked until then, so random
        // movement starts about three seconds after Start.
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");
        // t1 to t3 start at zero, so each skill must wait its own max1, max2 or max3 before Movve
        // can fire it for the first time.
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        StartCoroutine(Cuoi());
    }
    /// <summary>
    /// Plays ce's AudioSource once, one second after Start.
    /// </summary>
    IEnumerator Cuoi()
    {
        yield return new WaitForSeconds(1);
        ce.gameObject.GetComponent<AudioSource>().Play();
    }
    private void Update()
    {
        // demm stops growing once it reaches 3. The gate below needs strictly more than 3, which
        // the last addition supplies: 2.99 plus 0.02 gives 3.01, which passes.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        // These timers grow without limit. A skill sets its own timer back to 0 only when it
        // actually starts.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Aniim runs before this frame's flag changes, so the Animator receives the values left by
        // the previous frame.
        Aniim();
        // chet is read from HealthEne.Mau, not from this object's Mau, and nothing in this class
        // sets it back to false.
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // sk3 is not part of this gate, so random moves can go on during skill 3, although
        // jumpHigh is 0 then.
        if (hurt == false && demm > 3)
        {
            if (chet == false)
            {
                if (die == false)
                {
                    if (sk1 == false)
                    {
                        if(sk2 == false)
                        {
                            Movve();
                        }
                    }
                }
            }
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // Facing follows plaa with a half-second delay. When this object is right of plaa, the x
        // scale becomes -3.5, which makes the directional code move it left. A new coroutine is
        // started on every frame.
        if (transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }
       
        // This gives one extra jump in the air; Jumpp sets the flag, and it stays set until the
        // body lands.
        if (ground)
        {
            doubleJump = false;
        }
        if (hurt == false)
        {
            if (sk1 == false)
            {
                if (sk3 == false)
                {
                    // DrawLine shows the sight line only in the editor's Scene view.
                    Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
                    // sightAtt is refreshed only outside hurt, sk1 and sk3. In those states it
                    // keeps its last value; Attackk may still run during sk1, but not while hurt,
                    // in sk3 or with chet set.
                    sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
                }
            }
        }

        // The demm start delay and die are not checked here, so attacks can happen before movement
        // is allowed. Otherwise att is set to false, which lowers the Animator's "att" parameter
        // on the next frame.
        if (sightAtt == true && hurt == false && chet == false && sk3 == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }
        // Skill 1 ends after just over 1.5 seconds of Update time. demSkil1 is zeroed while the
        // skill is inactive, so each use starts counting from zero.
        if (sk1)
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
        if (sk2)
        {
            // Skill 2 uses the same 1.5-second window and reset as skill 1.
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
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
            // Random.Range with int arguments excludes the upper bound, so a is 1 to 9. Giap's
            // "attack" state therefore starts on about one frame in nine.
            int a = Random.Range(1, 10);
            if(a == 3)
            {
                Giap.GetComponent<Animator>().Play("attack");
            }
            // Holding jumpHigh at 0 means Jumpp and the die knockbacks give no lift during skill
            // 3.
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 7f)
            {
                demSkil3 = 0;
                // After more than 7 seconds, jumpHigh is set to 12 whatever value it had before
                // skill 3.
                jumpHigh = 12;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // hurt1 drains Mau at 1 per second and hurt2 at 2 per second. Each ends after hu1 or hu2
        // seconds. If both are active, hurt2 finishing clears hurt and die for both, while hurt1
        // finishing leaves them to the still-running hurt2.
        if (hurt1)
        {
            Mau -= Time.deltaTime;

            // Called on every frame that hurt1 is active, alongside the local drain of Mau.
            HealthEne.TruMau();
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
            Mau -= 2*Time.deltaTime;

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
    /// <summary>
    /// After 0.5 seconds, sets the x scale to -3.5 and keeps y at 3.5. XOOay2 does the same with
    /// +3.5.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-3.5f, 3.5f, 1f);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(3.5f, 3.5f, 1f);
    }
    /// <summary>
    /// Feeds every state flag to the Animator under matching parameter names. "speed" uses the
    /// absolute horizontal velocity, so moving left and moving right give the same value. Giap's
    /// Animator receives the same speed.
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
        Giap.GetComponent<Animator>().SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    void Movve()
    {

        // k is 1 to 149. Values 1 to 10 walk in the facing direction, 11 to 14 stop if grounded,
        // 80 jumps, and 20, 30 and 40 try skills 1 to 3. Every other value leaves the velocity as
        // it was, so a walk carries on until physics or another roll changes it.
        int k = Random.Range(1, 150);
        if (hurt == false)
        {
            if (k >= 1 && k <= 10)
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

            if (k > 10 && k < 15)
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }
            if (k == 80)
            {
                Jumpp();
            }
            if (k == 20)
            {
                // The horizontal stop happens even if Skill1 then refuses to start because the
                // body is off the ground or another skill is running.
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if (k == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if (k == 40)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }
            }
        }

    }
    /// <summary>
    /// On the ground both branches can run and doubleJump is set, but Update clears it again while
    /// ground stays true. In the air, one more jump is allowed until the body lands. The lift is
    /// jumpHigh, which is 0 during skill 3.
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
    /// Called on every frame that sightAtt holds. It creeps forward at a quarter of speed, so a
    /// speed of 8 gives 2 units per second toward the facing side.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Starts only when grounded, not hurt, and neither sk3 nor sk2 is active. Resetting t1
    /// restarts the max1 cooldown.
    /// </summary>
    public void Skill1()
    {
        if (ground)
        {
            if (hurt == false)
            {
                if (sk3 == false)
                {
                    if(sk2 == false)
                    {
                        t1 = 0;
                        sk1 = true;
                        
                        StartCoroutine(SKK1());
                    }
                }
            }
          
        }
    }
    /// <summary>
    /// Spawns skil1 at ban[0] through ban[6] at 0.2, 0.3, up to 0.8 seconds, so ban needs at least
    /// seven entries. Each spawn is skipped if hurt, die or chet is set at that moment, but the
    /// coroutine keeps going, so later shots can still appear.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(.2f);
        if (hurt == false)
        {
            if (die == false)
            {
                if (chet == false)
                {
                    GameObject BanClone = (GameObject)Instantiate(skil1, ban[0].transform.position, Quaternion.identity);
                    // When facing left, the clone's x scale is negated so that it points the same
                    // way as this object.
                    if (transform.localScale.x < 0)
                    {
                        float k = BanClone.transform.localScale.x;
                        k = -k;
                        BanClone.transform.localScale = new Vector3(k, BanClone.transform.localScale.y, 1);
                    }
                }
            }
        }

        yield return new WaitForSeconds(.1f);
        if (hurt == false)
        {
            if (die == false)
            {
                if (chet == false)
                {
                    GameObject BanClone = (GameObject)Instantiate(skil1, ban[1].transform.position, Quaternion.identity);
                    if (transform.localScale.x < 0)
                    {
                        float k = BanClone.transform.localScale.x;
                        k = -k;
                        BanClone.transform.localScale = new Vector3(k, BanClone.transform.localScale.y, 1);
                    }
                }
            }
        }
        yield return new WaitForSeconds(.1f);
        if (hurt == false)
        {
            if (die == false)
            {
                if (chet == false)
                {
                    GameObject BanClone = (GameObject)Instantiate(skil1, ban[2].transform.position, Quaternion.identity);
                    if (transform.localScale.x < 0)
                    {
                        float k = BanClone.transform.localScale.x;
                        k = -k;
                        BanClone.transform.localScale = new Vector3(k, BanClone.transform.localScale.y, 1);
                    }
                }
            }
        }

        yield return new WaitForSeconds(.1f);
        if (hurt == false)
        {
            if (die == false)
            {
                if (chet == false)
                {
                    GameObject BanClone = (GameObject)Instantiate(skil1, ban[3].transform.position, Quaternion.identity);
                    if (transform.localScale.x < 0)
                    {
                        float k = BanClone.transform.localScale.x;
                        k = -k;
                        BanClone.transform.localScale = new Vector3(k, BanClone.transform.localScale.y, 1);
                    }
                }
            }
        }
        yield return new WaitForSeconds(.1f);
        if (hurt == false)
        {
            if (die == false)
            {
                if (chet == false)
                {
                    GameObject BanClone = (GameObject)Instantiate(skil1, ban[4].transform.position, Quaternion.identity);
                    if (transform.localScale.x < 0)
                    {
                        float k = BanClone.transform.localScale.x;
                        k = -k;
                        BanClone.transform.localScale = new Vector3(k, BanClone.transform.localScale.y, 1);
                    }
                }
            }
        }
        yield return new WaitForSeconds(.1f);
        if (hurt == false)
        {
            if (die == false)
            {
                if (chet == false)
                {
                    GameObject BanClone = (GameObject)Instantiate(skil1, ban[5].transform.position, Quaternion.identity);
                    if (transform.localScale.x < 0)
                    {
                        float k = BanClone.transform.localScale.x;
                        k = -k;
                        BanClone.transform.localScale = new Vector3(k, BanClone.transform.localScale.y, 1);
                    }
                }
            }
        }
        yield return new WaitForSeconds(.1f);
        if (hurt == false)
        {
            if (die == false)
            {
                if (chet == false)
                {
                    GameObject BanClone = (GameObject)Instantiate(skil1, ban[6].transform.position, Quaternion.identity);
                    if (transform.localScale.x < 0)
                    {
                        float k = BanClone.transform.localScale.x;
                        k = -k;
                        BanClone.transform.localScale = new Vector3(k, BanClone.transform.localScale.y, 1);
                    }
                }
            }
        }

    }
    /// <summary>
    /// Uses the same gating as Skill1, with sk1 checked in place of sk2. Resetting t2 restarts the
    /// max2 cooldown.
    /// </summary>
    public void Skill2()
    {
        if (ground)
        {
            if (hurt == false)
            {
                if(sk3 == false)
                {
                    if (sk1 == false)
                    {
                        t2 = 0;
                        sk2 = true;
                        StartCoroutine(SKK2());
                    }
                }
               
            }
        }
        
    }
    /// <summary>
    /// After 0.9 seconds, which is inside sk2's 1.5-second window, it dashes at five times speed in
    /// the facing direction and zeroes vertical velocity. A speed of 4 gives 20. It does not check
    /// hurt, die or chet before dashing.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.9f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed*5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed*5, 0);
        }
    }
    /// <summary>
    /// Only plays the sound and raises sk3. Its ongoing effects run in Update's sk3 block.
    /// </summary>
    public void Skill3()
    {
        if (ground)
        {
            if (hurt == false)
            {
                if(sk1 == false)
                {
                    if(sk2 == false)
                    {
                        ce.gameObject.GetComponent<AudioSource>().Play();
                        
                        t3 = 0;
                        sk3 = true;
                    }
                }
                
            }
        }
        
    }
    /// <summary>
    /// Set by the triggers. It blocks Movve, the sight refresh and Attackk until a hurt timer
    /// clears it.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hu1 and hu2 are the lengths in seconds of the hurt1 and hurt2 drains. ht1 and ht2 count up
    /// toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// Each tag is tested separately, and the push is always directed away from the collider. For
    /// example, if this object is right of col, x is positive.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        // "danh" plays the sound and starts hurt1. Random.Range(1, 9) gives 1 to 8, so there is a
        // one-in-eight chance of die with a launch of speed and jumpHigh. Otherwise the body
        // slides away at half speed with no lift.
        if (col.tag == "danh")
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
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
                }
            }
        }
        // "cau" works like "danh" but starts hurt2 and plays no sound.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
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
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
                }
            }
        }
        // "box" sets die and hurt2 without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" (hurt1) and "kik" (hurt2) always set die and launch the body with a fixed 10
        // horizontally and jumpHigh vertically.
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
        
        // Colliders entering this trigger without a SpriteRenderer are skipped here. The "stone"
        // layer is switched off again only when a hurt timer ends.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);

            
        }
    }
    /// <summary>
    /// Runs on every physics step while the overlap lasts. These tags keep re-raising the hurt
    /// flags, so if a hurt timer ends mid-contact, the flags come back on the next step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag == "giu")
        {
            hurt = true;
            hurt2 = true;
        }
        if(col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // Setting velocity to (0, 3) on every step holds the body rising slowly against
            // gravity while it overlaps "len".
            mybody.velocity = new Vector2(0, 3);
        }
        // The one-in-eight die roll repeats on every step of contact, so a long stay inside "cau"
        // makes die very likely.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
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
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
                }
            }
        }
    }
    /// <summary>
    /// Receives the speed parameter in Aniim and the random "attack" plays during skill 3.
    /// </summary>
    public GameObject Giap;
    public Transform[] ban;
    public GameObject skil1;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public bool die;
    public bool chet;
    /// <summary>
    /// Skill cooldown timers, compared with max1 to max3 in Movve and zeroed when the matching
    /// skill starts.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// Set from mauMax in Start and drained by hurt1 and hurt2. Death is decided from
    /// HealthEne.Mau, not from this field.
    /// </summary>
    public float Mau;
    public float mauMax;
    public float demm;

    /// <summary>
    /// stat and attt are the start and end of the sight linecast, which is tested against the mas
    /// layers to set sightAtt.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
}
