/*
 * Drives a computer-controlled 2D fighter. Each frame it tracks the object tagged "ene", counts
 * skill cooldowns, picks random moves, attacks when a sight line hits, and runs timed skill and
 * hurt states. Update is the hub: it feeds the Animator through Aniim, and it lets Movve run only
 * after a three-second warm-up and while no hurt, chet, die or blocking skill flag is set. Update
 * also ends each skill and hurt state by timer. Movve calls Jumpp, Skill1, Skill2 and Skill3,
 * whose coroutines move the body and spawn prefabs. The trigger callbacks set the hurt flags and
 * knock-back, and Update then drains Mau from those flags and clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoaP: MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    private bool R = false;
    private bool L = false;
    /// <summary>
    /// Set every frame in Update from a 0.1-radius circle at ce against layers las. It gates all
    /// three skills and clears doubleJump.
    /// </summary>
    public bool ground;
    /// <summary>
    /// True once Jumpp has used its lift. It is cleared on every frame the fighter is grounded.
    /// </summary>
    public bool doubleJump;
    /// <summary>
    /// Ground-check point. Its AudioSource is also the one played when any skill starts.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Spawn point and sound source for the ten skil2 copies made by SKK2.
    /// </summary>
    public Transform ban;
    /// <summary>
    /// Spawn points for skil3. SKK3 reads elements 0 to 2 of both us and skil3, so each needs at
    /// least three.
    /// </summary>
    public Transform[] us;
    public GameObject[] skil3;
    public GameObject skil2;
    /// <summary>
    /// Skill flags are set by Skill1, Skill2 and Skill3 and cleared by Update after 2, 1.5 and 3
    /// seconds. The checks in those methods keep any two from starting together.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Elapsed time of the running skill, held at zero while its flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown counters grow every frame without limit and are reset to zero when the matching
    /// skill starts. A skill may start only once its counter reaches max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt blocks moves, attacks and skills. hurt1 and hurt2 mark light and heavy damage, each
    /// lasting hu1 or hu2 seconds, counted in ht1 or ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die is the knock-down pose, cleared when a hurt timer ends. chet is set once HealthPla.Mau
    /// falls to zero and is not cleared in this class.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Starts at mauMax and is drained by the hurt timers. The chet check in Update reads
    /// HealthPla.Mau, not this field.
    /// </summary>
    public float Mau;
    public float mauMax;
    /// <summary>
    /// Warm-up clock that counts up to about three seconds and then stops. Movve runs only after it
    /// passes 3.
    /// </summary>
    public float demm;
    
    /// <summary>
    /// stat and attt are the ends of the sight line cast against layers mas. sightAtt holds whether
    /// that line hit anything.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// All timers start at zero. Each skill therefore waits its full max cooldown after spawning,
    /// and random moves wait for demm.
    /// </summary>
    void Start() {
        demm = 0;
        this.plaa = GameObject.FindGameObjectWithTag("ene");
        this.Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update() {
        // The target is looked up again every frame, so a replaced target is picked up. plaa is
        // null while no object has the tag.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm< 3) {
            demm+= Time.deltaTime;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Aniim runs before this frame's ground check and attack test, so the Animator sees the
        // previous frame's ground and att values.
        Aniim();
        if (HealthPla.Mau <= 0) {
            chet = true;
        }
        // Random moves need the warm-up past 3 and no hurt, chet, knock-down, sk2 or sk3. sk1 does
        // not block them, but Skill2 and Skill3 refuse to start while it runs.
        if (!hurt && demm>3 && !chet && !die && !sk3 && !sk2) {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Every frame starts a coroutine that sets facing half a second later, so the fighter
        // turns toward the target with a 0.5 s lag. When the target is to the left, scale x
        // becomes -3.1, so a positive scale x means facing right.
        if (plaa != null && transform.position.x > plaa.transform.position.x){
            StartCoroutine(XOOay1());
        }
        else if (plaa != null) {
            StartCoroutine(XOOay2());
        }
        // This runs after this frame's ground check, so landing re-arms the jump on the same
        // frame.
        if (ground) {
            doubleJump = false;
        }
        // The sight line is cast again only when not hurt and no skill runs. Otherwise sightAtt
        // keeps its last value, but Attackk waits until the fighter is free again (not hurt, chet
        // or in a skill).
        if (!hurt && !sk1 && !sk2 && !sk3) {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // Linecast returns the first hit on layers mas, and the result converts to false when
            // nothing is hit.
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While the line hits, Attackk sets velocity every frame. Otherwise att is cleared so the
        // attack animation stops.
        if (sightAtt && !hurt && !chet && !sk1 && !sk2 && !sk3) {
            Attackk();
        }
        else {
            att = false;
        }
        
        // Each skill's duration is measured from the first frame Update sees its flag, not from
        // when its coroutine acts.
        if (sk1) {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2f) {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else {
            demSkil1 = 0;
        }
        if (sk2) {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f) {
                demSkil2 = 0;
                sk2 = false;

            }
        }
        else {
            demSkil2 = 0;
        }
        if (sk3) {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3f) {
                // Ending skill 3 undoes the freeze applied by SKK3. The body becomes dynamic
                // again, and speed and jumpHigh are set to 10 and 12 whatever they held before the
                // skill.
                mybody.isKinematic = false;
                this.speed = 10f;
                this.jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else {
            demSkil3 = 0;
        }
        // Light hurt drains Mau at 1 per second for hu1 seconds; for example, hu1 = 0.5 takes
        // about 0.5. When it ends it also clears the knock-down, the stone pose and hurt, unless
        // heavy hurt is still running.
        if (hurt1) {
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1) {
                if (!hurt2) {
                    myanim.SetBool("stone", false);
                    die = false;
                    hurt = false;
                }
                ht1 = 0;
                hurt1 = false;
            }
        }
        // Heavy hurt drains 2 per second for hu2 seconds. Its end clears hurt even while light
        // hurt still runs; a light timer that ends first leaves hurt set.
        if (hurt2) {
            Mau -= 2 * Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2) {
                myanim.SetBool("stone", false);
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }

    /// <summary>
    /// Turns to face left after 0.5 s by making scale x negative. The size 3.1 is written as a
    /// fixed value each time.
    /// </summary>
    IEnumerator XOOay1() {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3.1f, 3.1f, 1);
    }
    /// <summary>
    /// Turns to face right after 0.5 s with scale x set to positive 3.1.
    /// </summary>
    IEnumerator XOOay2() {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.1f, 3.1f, 1);
    }

    /// <summary>
    /// Copies the state flags and horizontal speed into Animator parameters. The stone parameter is
    /// set separately, on a stone hit and at the end of hurt.
    /// </summary>
    private void Aniim() {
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
    /// Rolls one integer from 1 to 149 per call and maps a few values to actions: 1 to 10 walk
    /// forward (10/149, about 6.7% per frame), 11 to 14 stop if grounded, 80 jumps, and 20, 30 and
    /// 40 try skills 1, 2 and 3 when their cooldowns are ready. Every other roll leaves velocity as
    /// it is.
    /// </summary>
    private void Movve() {
        int a = Random.Range(1, 150);
        if(!hurt){
            if (a>= 1 && a <= 10) {
                // Walks in the facing direction, taken from the sign of localScale.x. Vertical
                // velocity is kept.
                if (transform.localScale.x > 0) {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (a> 10 && a < 15 && ground) {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80) {
                Jumpp();
            }
            if (a == 20 && t1>=max1) {
                // Velocity is zeroed even when Skill1 then refuses to start, for example while in
                // the air.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (a == 30 && t2 >= max2) {
                Skill2();
            }
            if (a == 40 && t3 >= max3) {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
        
    }

    /// <summary>
    /// On the ground both branches run and doubleJump becomes true. Update clears it on each
    /// grounded frame, so a lift in the air happens only while doubleJump is still false, such as
    /// after walking off a ledge.
    /// </summary>
    public void Jumpp() {
        if(ground){
            mybody.velocity = new Vector2(mybody.velocity.x, this.jumpHigh);
        }
        if (!doubleJump) {
            mybody.velocity = new Vector2(mybody.velocity.x, this.jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Sets att for the Animator and creeps forward at a quarter of speed. With speed 10, that is
    /// 2.5 units per second in the facing direction.
    /// </summary>
    public void Attackk() {
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(this.speed / 4, mybody.velocity.y);
        }
        else {
            mybody.velocity = new Vector2(-this.speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Starts only on the ground, unhurt and with no other skill running. It resets t1, so the next
    /// use waits max1 seconds, plays the sound on ce and leaps after 0.1 s.
    /// </summary>
    public void Skill1() {
        if ( ground && !hurt && !sk3 && !sk2) {
            t1 = 0;
            sk1 = true;
            this.ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// Leaps forward at half speed with full jump height. Facing is read after the delay, so a turn
    /// in that 0.1 s changes the direction.
    /// </summary>
    IEnumerator SKK1() {
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(this.speed / 2, this.jumpHigh);
        }
        else {
            mybody.velocity = new Vector2(-this.speed / 2, this.jumpHigh);
        }
    }
    /// <summary>
    /// Uses the same gating as Skill1, with sk1 checked in place of sk2. It resets t2 and starts
    /// SKK2.
    /// </summary>
    public void Skill2() {
        if (ground && !hurt && !sk3 && !sk1) {
            t2  = 0;
            sk2 = true;
            this.ce.gameObject.GetComponent<AudioSource>().Play();
            StartCoroutine(SKK2());
        }
    }

    /// <summary>
    /// After 0.4 s, plays the sound at ban and spawns ten skil2 copies at ban, 0.1 s apart. The
    /// last copy appears about 1.3 s after the start, inside the 1.5 s that Update allows sk2.
    /// </summary>
    IEnumerator SKK2() {
        yield return new WaitForSeconds(0.4f);
        this.ban.gameObject.GetComponent<AudioSource>().Play();
        GameObject BanClone = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        // A copy is mirrored on x when the fighter faces left, with the prefab's y scale kept and
        // z set to 1. Facing is read again before each copy, so a turn partway through flips only
        // the later copies.
        if (transform.localScale.x < 0) {
            float val = BanClone.transform.localScale.x;
            val = -val;
            BanClone.transform.localScale = new Vector3(val, BanClone.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone1 = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone1.transform.localScale.x;
            val = -val;
            BanClone1.transform.localScale = new Vector3(val, BanClone1.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone2 = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone2.transform.localScale.x;
            val = -val;
            BanClone2.transform.localScale = new Vector3(val, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone3 = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone3.transform.localScale.x;
            val = -val;
            BanClone3.transform.localScale = new Vector3(val, BanClone3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone4 = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone4.transform.localScale.x;
            val = -val;
            BanClone4.transform.localScale = new Vector3(val, BanClone4.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone5 = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone5.transform.localScale.x;
            val = -val;
            BanClone5.transform.localScale = new Vector3(val, BanClone5.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone6 = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone6.transform.localScale.x;
            val = -val;
            BanClone6.transform.localScale = new Vector3(val, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone7 = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone7.transform.localScale.x;
            val = -val;
            BanClone7.transform.localScale = new Vector3(val, BanClone7.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone8 = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone8.transform.localScale.x;
            val = -val;
            BanClone8.transform.localScale = new Vector3(val, BanClone8.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);
        GameObject BanClone9 = Instantiate(skil2, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone9.transform.localScale.x;
            val = -val;
            BanClone9.transform.localScale = new Vector3(val, BanClone9.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Uses the same gating as the other skills. It resets t3 and starts SKK3, which runs about 1.5
    /// s of the 3 s that Update allows sk3.
    /// </summary>
    public void Skill3() {
        if (ground && !hurt && !sk1 && !sk2) {
            this.ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }

    /// <summary>
    /// Leaps after 0.1 s, then 0.6 s later pins the body in place until Update ends sk3 and
    /// restores it.
    /// </summary>
    IEnumerator SKK3() {
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(this.speed / 2, this.jumpHigh);
        }
        else {
            mybody.velocity = new Vector2(-this.speed / 2, this.jumpHigh);
        }
        yield return new WaitForSeconds(0.6f);
        mybody.isKinematic = true;
        mybody.velocity = Vector2.zero;
        // While speed and jumpHigh are zero, the knock-back set by the trigger handlers also comes
        // out as zero.
        speed = 0f;
        jumpHigh = 0f;
        // Five waves, 0.2 s apart, each spawn skil3[0], skil3[1] and skil3[2] at us[0], us[1] and
        // us[2], mirrored on x when facing left. That makes fifteen objects in all.
        GameObject BanClone = Instantiate(skil3[0], us[0].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone.transform.localScale.x;
            val = -val;
            BanClone.transform.localScale = new Vector3(val, BanClone.transform.localScale.y, 1);
        }
        GameObject BanClone1 = Instantiate(skil3[1], us[1].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone1.transform.localScale.x;
            val = -val;
            BanClone1.transform.localScale = new Vector3(val, BanClone1.transform.localScale.y, 1);
        }
        GameObject BanClone2 = Instantiate(skil3[2], us[2].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone2.transform.localScale.x;
            val = -val;
            BanClone2.transform.localScale = new Vector3(val, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone3 = Instantiate(skil3[0], us[0].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone3.transform.localScale.x;
            val = -val;
            BanClone3.transform.localScale = new Vector3(val, BanClone3.transform.localScale.y, 1);
        }
        GameObject BanClone4 = Instantiate(skil3[1], us[1].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone4.transform.localScale.x;
            val = -val;
            BanClone4.transform.localScale = new Vector3(val, BanClone4.transform.localScale.y, 1);
        }
        GameObject BanClone5 = Instantiate(skil3[2], us[2].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone5.transform.localScale.x;
            val = -val;
            BanClone5.transform.localScale = new Vector3(val, BanClone5.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone6 = Instantiate(skil3[0], us[0].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone6.transform.localScale.x;
            val = -val;
            BanClone6.transform.localScale = new Vector3(val, BanClone6.transform.localScale.y, 1);
        }
        GameObject BanClone7 = Instantiate(skil3[1], us[1].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone7.transform.localScale.x;
            val = -val;
            BanClone7.transform.localScale = new Vector3(val, BanClone7.transform.localScale.y, 1);
        }
        GameObject BanClone8 = Instantiate(skil3[2], us[2].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone8.transform.localScale.x;
            val = -val;
            BanClone8.transform.localScale = new Vector3(val, BanClone8.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone9 = Instantiate(skil3[0], us[0].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone9.transform.localScale.x;
            val = -val;
            BanClone9.transform.localScale = new Vector3(val, BanClone9.transform.localScale.y, 1);
        }
        GameObject BanClone10 = Instantiate(skil3[1], us[1].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone10.transform.localScale.x;
            val = -val;
            BanClone10.transform.localScale = new Vector3(val, BanClone10.transform.localScale.y, 1);
        }
        GameObject BanClone11 = Instantiate(skil3[2], us[2].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone11.transform.localScale.x;
            val = -val;
            BanClone11.transform.localScale = new Vector3(val, BanClone11.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject BanClone12 = Instantiate(skil3[0], us[0].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone12.transform.localScale.x;
            val = -val;
            BanClone12.transform.localScale = new Vector3(val, BanClone12.transform.localScale.y, 1);
        }
        GameObject BanClone13 = Instantiate(skil3[1], us[1].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone13.transform.localScale.x;
            val = -val;
            BanClone13.transform.localScale = new Vector3(val, BanClone13.transform.localScale.y, 1);
        }
        GameObject BanClone14 = Instantiate(skil3[2], us[2].transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float val = BanClone14.transform.localScale.x;
            val = -val;
            BanClone14.transform.localScale = new Vector3(val, BanClone14.transform.localScale.y, 1);
        }
    }


    /// <summary>
    /// Reacts to the tag of what enters: danh1 and bay1 start light hurt, while cau1, box1 and kik1
    /// start heavy hurt. Knock-back points away from the collider along x; for example, standing at
    /// x 5 and hit from x 3 gives a positive push.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "danh1") {
            // Only the danh1 case plays this object's own AudioSource.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Range(1, 9) on integers gives 1 to 8, so a knock-down launch at speed and jumpHigh
            // happens one time in eight. Otherwise the fighter slides back at half speed with no
            // lift.
            int a = Random.Range(1, 9);
            if (a == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else {
                mybody.velocity = new Vector2(-speed / 2, 0f);
            }
        }
        if (col.tag == "cau1") {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else {
                mybody.velocity = new Vector2(-speed / 2, 0f);
            }
        }
        // box1 knocks the fighter down without changing its velocity.
        if (col.tag == "box1") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay1 and kik1 always knock down with a launch. They differ only in whether the light or
        // the heavy timer starts.
        if (col.tag == "bay1") {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "kik1") {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        // Any collider whose sprite is on the stone sorting layer turns on the stone pose,
        // whatever its tag. The hurt timers turn the pose off when they end.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone") {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step of contact, so these tags keep setting the hurt flags again. A
    /// timer that ends resets its counter to zero, and the next step restarts it, so Mau drains for
    /// the whole contact.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col) {
        if (col.tag == "box1") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // giu1 keeps heavy hurt active without a knock-down or knock-back.
        if (col.tag == "giu1") {
            hurt = true;
            hurt2 = true;
        }
        // len1 holds a knock-down and lifts the body straight up at 3 units per second on each
        // step.
        if (col.tag == "len1") {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3f);
        }
        // cau1 re-rolls the one-in-eight launch on each physics step of contact.
        if (col.tag == "cau1") {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else {
                mybody.velocity = new Vector2(-speed / 2, 0f);
            }
        }


    }

}
