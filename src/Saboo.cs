/*
 * Runs a character that is steered by calls to its public methods. Update turns the L and R flags
 * into velocity unless the character is hurt, knocked down (die) or pinned against a wall (dinh).
 * Skills, the attack and the hurt states are time-limited flags that Update counts down each frame
 * and copies to the Animator through Aniim. Trigger callbacks set hurt states from tags ending in
 * 1, and Update then calls HealthPla once per frame until each state expires. Wall collisions
 * while airborne set dinh.
 */
using UnityEngine;
using System.Collections;

public class Saboo : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// da and lua are the two prefabs spawned by SKK3.
    /// </summary>
    public GameObject da;
    public GameObject lua;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// t1..t3 count seconds since each skill last started and are reset by the Skill methods.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;

    public float Mau;
    public float mauMax;
    /// <summary>
    /// dinh is true while touching a wall without ground, and it blocks L and R movement in Update.
    /// </summary>
    public bool dinh;
    // Use this for initialization
    void Start () {
        Mau = mauMax;

        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // chet follows the static HealthPla.Mau only when it is strictly below 0, so exactly 0
        // does not set it, and nothing here clears it.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Left and Right do not clear each other, so both flags can be set at once, and R is
        // applied last and wins. While hurt, pinned or knocked down, input is ignored and the
        // current velocity stays.
        if (!hurt && !dinh&&!die)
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
        if (ground)
        {
            doubleJump = false;
        }


        // att times out MaxAttTimer seconds after the first ATTACKK call, because further calls
        // during that time do not restart attTimer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if(attTimer>MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }




        // sk1 and sk2 set jumpHigh to 0 for just over 1 second, and sk3 sets both speed and
        // jumpHigh to 0 for just over 2 seconds. This makes JuMp set vertical velocity to 0, and
        // during sk3 it also stops walking and speed-based knockback. On ending they restore the
        // fixed values 12 and 10, so any other inspector values for jumpHigh and speed are
        // replaced after the first skill.
        if(sk1)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if(sk2)
        {
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if(demSkil2>1)
            {
                jumpHigh = 12;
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
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 >2)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }

        }
        else
        {
            demSkil3 = 0;
        }
        // HealthPla.TruMau runs once per frame for as long as hurt1 lasts, so the number of calls
        // follows the frame rate. Ending the heavy hurt state clears hurt and the "stone" animator
        // flag; ending the light one does so only if no heavy hurt is still running.
        if(hurt1)
        {
           
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1>hu1)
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
        // The heavy state ends on its own timer and clears hurt, die and stone regardless of
        // hurt1, which can keep running afterwards.
        if(hurt2)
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
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// Left and Right are ignored during sk2 so the dash keeps its direction. The sign of the x
    /// scale is the facing that ATTACKK and SKK2 read.
    /// </summary>
    public void Left()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(-3f, 3f, 1);
            L = true;
        }
    }
    public void Right()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(3f, 3f, 1);
            R = true;
        }

    }

    /// <summary>
    /// This is the only place where L and R are cleared.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// The air jump needs !ground, so a ground jump does not use it up. Update clears doubleJump
    /// again whenever ground is found.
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
    /// The lunge is a quarter of speed in the facing direction, and the next frame overwrites it if
    /// L or R is set.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }

    }

    /// <summary>
    /// Skill1 only plays the sound on ce's AudioSource and sets sk1. Its effect is the jump lock in
    /// Update and the Animator flag. The shared guard keeps the three skills exclusive and needs
    /// ground and no hurt state.
    /// </summary>
    public void Skill1()
    {
        if (ground&&!hurt&&!sk3&&!sk2)
        {
            ce.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {
        if (ground && !hurt && !sk3&&!sk1)
        {
            ce.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.1 seconds the character dashes at twice speed in its facing direction. A set L or R
    /// flag overwrites this velocity in the next Update.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.1f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed*2, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed*2, mybody.velocity.y);
        }
    }
    public void Skill3()
    {
        if (ground && !hurt && !sk1&&!sk2)
        {
            ce.GetComponent<AudioSource>().Play();
            t3 = 0;
            sk3 = true;

            StartCoroutine(SKK3());
           
        }
    }

    /// <summary>
    /// After 0.5 seconds spawns da and lua at ce's x, each keeping its prefab's own y and z.
    /// </summary>
    IEnumerator SKK3()
    {

        yield return new WaitForSeconds(0.5f);
        Instantiate(da, new Vector3(ce.transform.position.x, da.transform.position.y, da.transform.position.z), Quaternion.identity);
        Instantiate(lua, new Vector3(ce.transform.position.x, lua.transform.position.y, lua.transform.position.z), Quaternion.identity);
    }

    /// <summary>
    /// danh1 and bay1 set the light hurt1, and cau1, box1 and kik1 set the heavy hurt2.
    /// Random.Range(1, 9) returns 1 to 8, so danh1 and cau1 knock down with a 1 in 8 chance,
    /// throwing the character away from the collider at speed and jumpHigh. Otherwise it is pushed
    /// away at half speed with no vertical speed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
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
        if (col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }

        // bay1 and kik1 always knock down and throw at speed and jumpHigh. During sk3 both are 0,
        // so the throw leaves the character at rest instead.
        if (col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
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

        if (col.tag == "kik1")
        {
            hurt = true;
            hurt2 = true;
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
  
        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName=="stone")
        {
            myanim.SetBool("stone", true);
        }
    }

    /// <summary>
    /// Runs every physics step while overlapping, so box1, giu1 and len1 restart their hurt state
    /// as soon as Update ends it, and cau1 rolls its knockdown again each step.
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
            // The lift is a quarter of jumpHigh, which gives 3 with jumpHigh at 12 and 0 while a
            // skill holds jumpHigh at 0.
            mybody.velocity = new Vector2(0, jumpHigh / 4);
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
    }
    /// <summary>
    /// Every staying contact overwrites dinh, so with a wall and another collider touching at once,
    /// whichever callback runs last decides. Touching the wall while grounded clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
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

        // Leaving the wall clears dinh even while still airborne.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
