/*
 * Drives one enemy that walks in short bursts, plays an attack animation on a timer and reacts to
 * tagged triggers. Update turns it toward the object tagged "pla" by flipping the sign of its x
 * scale. While hurt it drains Mau and clears the hurt state after hu seconds. It walks only while
 * di is set and none of die, hurt or chet is up. Movee and Attackk run from InvokeRepeating, and
 * the trigger handlers set the flags and a knockback velocity. When Mau reaches zero it adds gol
 * and bounty to the static counters on Kiemvang and destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HaiQuan : MonoBehaviour
{
    public int k;
    public float speed;
    /// <summary>
    /// Set by Movee and cleared one second later by thoi; Update pushes the body only while this is
    /// true.
    /// </summary>
    public bool di;
    /// <summary>
    /// gol and bounty are added to Kiemvang.va and Kiemvang.wan when Mau drops to zero or below.
    /// </summary>
    public int gol;
    public int bounty;
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// These are magnitudes; the sign that XOay and XOay1 give localScale.x is what Update reads as
    /// the walking direction.
    /// </summary>
    public float ScaleX, ScaleY;
    public GameObject plaa;
    /// <summary>
    /// Update copies all three flags to the animator every frame, and any of them blocks walking
    /// and Attackk.
    /// </summary>
    public bool die, hurt, chet;
    public float Mau, maumax;
    /// <summary>
    /// Seconds a hurt state lasts; ht1 counts up toward it.
    /// </summary>
    public float hu;
    float ht1;
    void Start()
    {
        Mau = maumax;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Found once here and read in every Update, so an object tagged "pla" must exist when
        // Start runs.
        plaa = GameObject.FindGameObjectWithTag("pla");
        // Each repeat interval is drawn once, so each enemy keeps its own fixed rhythm. For
        // example, a draw of 1.5 calls Movee at 1 s, 2.5 s, 4 s and so on.
        InvokeRepeating("Movee", 1, Random.Range(0f, 2f) );
        InvokeRepeating("Attackk", 1,Random.Range(1f, 5f));
    }
    void Update()
    {
        Aniim();
        // Every frame starts a new coroutine that sets the facing half a second later, so the turn
        // lags behind the player crossing over.
        if (plaa.transform.position.x > transform.position.x)
        {
            StartCoroutine(XOay1());
        }
        else
        {
            StartCoroutine(XOay());
        }
        // Destroy removes the object after this frame, so Update does not run again and the reward
        // is added in this frame only.
        if (Mau <= 0)
        {
            chet = true;
            Kiemvang.va += gol;
            Kiemvang.wan += bounty;
            Destroy(gameObject);
        }
        // Health drains at 2 per second while hurt. With hu = 1.5, one hit costs about 3 Mau
        // before hurt, die and the stone flag clear together.
        if (hurt)
        {
            Mau -= 2 * Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu)
            {
                myanim.SetBool("stone", false);
                die = false;
                ht1 = 0;
                hurt = false;
            }
        }
        if (!die && !chet && !hurt && di)
        {
            // Keeping the current y velocity leaves gravity and knockback height untouched.
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }
    }
    void Aniim()
    {
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
    }
    /// <summary>
    /// Opens a one-second walk window. If the repeat interval is under one second, the thoi started
    /// by an earlier call can clear di set by a later one.
    /// </summary>
    void Movee()
    {
     
        di = true;
     
        StartCoroutine(thoi());
    }
    IEnumerator thoi()
    {
      
            yield return new WaitForSeconds(1f);
             di = false;
    }
    void Attackk()
    {
        if (!die && !chet && !hurt)   {
            myanim.SetTrigger("att");
        }
    }
    IEnumerator XOay()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-ScaleX, ScaleY, 1);
    }
    IEnumerator XOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(ScaleX, ScaleY, 1);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            // An integer Random.Range excludes the upper bound, so aa is 1 to 8. One hit in eight
            // sets die and launches the body upward; the rest push it only sideways.
            var aa = Random.Range(1, 9);
          
            if (aa == 1)
            {
                die = true;
                // Comparing x positions sends the knockback away from the collider: rightward when
                // the enemy is to its right, otherwise leftward.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 12);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 12);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 0);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            var mau = Random.Range(1, 9);
            if (mau == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 12);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 12);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 0);
                }
            }
        }
        // A box sets both flags without changing velocity.
        if (col.tag == "box")
        {
            die = true;
            hurt = true;
        }
        // "bay" and "kik" always set die and launch the body up and away, with no random roll.
        if (col.tag == "bay")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, 12);
            }
            else
            {
                mybody.velocity = new Vector2(-10, 12);
            }
        }
        if (col.tag == "kik")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, 12);
            }
            else
            {
                mybody.velocity = new Vector2(-10, 12);
            }
        }
        // Triggers without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            // Update resets this animator flag when the hurt time runs out.
            myanim.SetBool("stone", true);
        }

    }
    /// <summary>
    /// Runs every physics step while the overlap lasts, so these tags keep re-setting hurt. Hurt
    /// may clear after hu seconds and come back on the next step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            die = true;
            hurt = true;
        }
   // Holding hurt on also stops walking and attacks for as long as the overlap lasts.
   if (col.tag == "giu")
        {
            hurt = true; }   
        if (col.tag == "len")
        {
            hurt = true;
            // Replacing the whole velocity each step lifts the enemy at a steady 3 units per
            // second with no sideways motion.
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            // The one-in-eight roll is repeated every step of the overlap, so a long contact makes
            // the upward launch likely.
            var mau = Random.Range(1, 9);
            if (mau == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 12);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 12);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 0);
                }
            }
        }
    }
}
