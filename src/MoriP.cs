/*
 * Runs an enemy on a 2D Rigidbody, driven each frame by Update. Update advances timers, looks up
 * the object tagged "ene" to face it, and updates the Animator. It also picks random moves and
 * skills through Movve, triggers a melee attack when a linecast finds something, and ends skills
 * and hurt states when their timers run out. The trigger callbacks set the hurt, hurt1, hurt2 and
 * die flags by collider tag and apply knockback. Update then drains Mau and clears those flags
 * after hu1 or hu2 seconds. The sk1, sk2 and sk3 flags block one another and block movement, and
 * each skill waits on its own cooldown timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoriP : MonoBehaviour
{
    /// <summary>
    /// Cached in Start, so Update and the coroutines need a Rigidbody2D and an Animator on the same
    /// object.
    /// </summary>
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Looked up again every frame; when nothing carries the "ene" tag it is null and the facing
    /// step is skipped.
    /// </summary>
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;

    /// <summary>
    /// Written each frame by an OverlapCircle of radius 0.1 at ce against layers las.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set by Jumpp and cleared on every frame the body is grounded.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public GameObject Giap;
    /// <summary>
    /// SKK1 reads indices 0 to 6, so this needs at least seven entries.
    /// </summary>
    public Transform[] ban;
    public GameObject skil1;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// demSkil1..3 time how long sk1..sk3 have run; t1..t3 count the time since each skill last
    /// started and are compared to max1..max3.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hu1 and hu2 set, in seconds, how long hurt1 and hurt2 last before Update clears them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die is set by some hits and cleared when the hurt timers expire; chet is set from
    /// HealthPla.Mau and is not cleared anywhere in this class.
    /// </summary>
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;
    /// <summary>
    /// Counts up to just past 3 and then stops; Movve is not called until it is over 3, so the
    /// enemy stands still for its first three seconds.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Cooldown timers start at 0, so each skill cannot fire until maxN seconds have passed.
    /// </summary>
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
        StartCoroutine(Cuoi());
    }
    /// <summary>
    /// Plays the AudioSource on ce's object one second after Start.
    /// </summary>
    IEnumerator Cuoi()
    {
        yield return new WaitForSeconds(1f);
        ce.gameObject.GetComponent<AudioSource>().Play();
    }
    void Update()
    {
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm < 3f)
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
        // Random movement only runs when no hurt, death, sk1 or sk2 state holds; sk3 does not
        // block it.
        if (hurt == false && demm > 3f && chet == false && die == false && sk1 == false && sk2 == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // A new half-second coroutine starts every frame, so the scale flip follows the target's
        // side with a 0.5 s lag.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }

        if (ground == true)
        {

            doubleJump = false;
        }

        // While hurt, firing the volley or armoured, sightAtt is not refreshed and keeps its last
        // value, but the melee attack waits until the boss is free again and chet is false.
        if (hurt == false && sk1 == false && sk3 == false)
        {

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt == true && hurt == false && chet == false && sk1 == false && sk3 == false)
        {
            Attackk();
        }
        else { att = false; }
        // sk1 ends by timer alone, 1.5 s after it starts; the SKK1 volley finishes earlier, at 0.2
        // + 6 × 0.1 = 0.8 s.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else { demSkil2 = 0; }
        // Random.Range(1, 10) returns 1..9, so each frame has a 1 in 9 chance to replay the
        // "attack" clip on Giap.
        if (sk3 == true)
        {
            int x = Random.Range(1, 10);
            if (x == 3)
            {
                Giap.GetComponent<Animator>().Play("attack");
            }
            // A jumpHigh of 0 makes Jumpp and every knockback that uses jumpHigh flat for the 7
            // seconds of sk3; afterwards it is set to 12, not back to its previous value.
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 7f)
            {
                demSkil3 = 0;
                jumpHigh = 12;
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }
        // Drains Mau at 1 per second. When hu1 runs out, hurt and die are only cleared if hurt2 is
        // no longer active, so the longer of the two states controls recovery.
        if (hurt1 == true)
        {
            Mau -= Time.deltaTime;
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
        if (hurt2 == true)
        {
            // Drains at twice the hurt1 rate, 2 per second.
            Mau -= ((float)2f*Time.deltaTime);
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            // Clears hurt and die even when hurt1 is still true; hurt1 then keeps draining until
            // its own timer runs out.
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
    /// The sign of localScale.x is the facing that Movve, Attackk, SKK1 and SKK2 read; negative
    /// means facing left.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-3.5f, 3.5f, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(3.5f, 3.5f, 1);
    }
    void Aniim()
    {
        // Copies the state flags into Animator parameters of the same meaning, and gives Giap's
        // Animator the same horizontal speed.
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
    /// <summary>
    /// Random.Range(1, 150) gives 1..149, so each call has a 10/149 chance to walk forward and a
    /// 4/149 chance to stop if grounded. Each of the values 80, 20, 30 and 40 has a 1/149 chance,
    /// for a jump or for one of the three skills when its cooldown has passed. Any other value
    /// leaves the velocity as it is, so earlier motion carries on.
    /// </summary>
    void Movve()
    {
        int x = Random.Range(1, 150);
        if (hurt == false)
        {
            if (x >= 1 && x <= 10)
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
            if (x > 10 && x < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (x == 80)
            {
                Jumpp();
            }
            if (x == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (x == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (x == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    /// <summary>
    /// When grounded, both branches run with the same velocity and doubleJump becomes true. Update
    /// clears it on the next grounded frame, so the one extra jump only remains available once in
    /// the air.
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
    /// Called every frame while the linecast hits, so the enemy creeps forward at a quarter of
    /// speed as long as att holds.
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
    /////////Skill1/////////
    public void Skill1()
    {
        // Only starts on the ground and when no other skill or hurt state is active; starting it
        // resets cooldown t1.
        if (ground == true && hurt == false && sk3 == false && sk2 == false)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns seven skil1 clones at ban[0..6], the first after 0.2 s and the rest 0.1 s apart. A
    /// spawn is skipped if the enemy is hurt or dead at that moment. When the enemy faces left,
    /// each clone's x scale is negated so the clone faces left too.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(.2f);
        if (hurt == false && die == false && chet == false)
        {
            var BanClone = Instantiate(skil1, ban[0].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                var t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(.1f);
        if (hurt == false && die == false && chet == false)
        {
            var BanClone = Instantiate(skil1, ban[1].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                var t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(.1f);
        if (hurt == false && die == false && chet == false)
        {
            var BanClone = Instantiate(skil1, ban[2].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                var t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }

        yield return new WaitForSeconds(.1f);
        if (hurt == false && die == false && chet == false)
        {
            var BanClone = Instantiate(skil1, ban[3].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                var t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(.1f);
        if (hurt == false && die == false && chet == false)
        {
            var BanClone = Instantiate(skil1, ban[4].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                var t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(.1f);
        if (hurt == false && die == false && chet == false)
        {
            var BanClone = Instantiate(skil1, ban[5].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                var t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(.1f);
        if (hurt == false && die == false && chet == false)
        {
            var BanClone = Instantiate(skil1, ban[6].transform.position, Quaternion.identity);
            if (transform.localScale.x < 0)
            {
                var t = BanClone.transform.localScale.x;
                t = -t;
                BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
            }
        }
    }
    ///skill 2////
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false && sk1 == false)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After a 0.9 s wind-up, dashes at five times speed in the facing direction with vertical
    /// velocity zeroed.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.9f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 5, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 5, 0);
        }
    }
    ///Skill3/////
    public void Skill3()
    {
        // Starts sk3 with a sound on ce's object; Update runs the state for 7 seconds.
        if (ground == true && hurt == false && sk1 == false && sk2 == false)
        {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Random.Range(1, 9) returns 1..8, so there is a 1 in 8 chance of die with a knock-up away
        // from the collider. Otherwise the enemy is pushed away horizontally at half speed. For
        // example, with speed 4 and the collider on the left, the push is (2, 0).
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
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
            int x = Random.Range(1, 9);
            if (x == 1)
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

        // Sets the harshest flags but applies no knockback.
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Uses a fixed horizontal push of 10 instead of speed.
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

        // The stone Animator flag is cleared only when a hurt timer expires in Update.
        SpriteRenderer colSprite = col.gameObject.GetComponent<SpriteRenderer>();
        if (colSprite != null && colSprite.sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    /// <summary>
    /// Runs on every physics step while the overlap lasts, so these flags are set again right after
    /// Update clears them. For "cau1", the 1 in 8 roll is repeated on each step.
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
            // Holds the body at an upward velocity of 3 for as long as it stays in the "len1"
            // collider.
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, 3);
        }

        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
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
