/*
 * Drives an enemy that walks toward the player in short bursts and attacks only when a linecast
 * from sta to en hits a layer in mas. Update faces the player and casts the line unless hurt or
 * chet. Each time timer at passes atMa, Update calls ATTACKK, which sets att and stops horizontal
 * motion until att clears after MaxAttTimer seconds. Movee starts a one-second walk only while att
 * is false. Hits, knockback, the hurt timer and the reward on death work as in HaiQuan, with gol
 * and bounty added to Kiemvang's static counters.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HqBan : MonoBehaviour
{
    public int k;
    public float speed;
    public bool di;
    public int gol;
    public int bounty;
    /// <summary>
    /// att marks an attack in progress; attTimer counts up to MaxAttTimer and then clears it.
    /// </summary>
    public bool att;
    public float attTimer, MaxAttTimer;
    private Rigidbody2D mybody;
    private Animator myanim;
    public float ScaleX, ScaleY;
    public GameObject plaa;
    /// <summary>
    /// Endpoints of the detection line; Atak holds whether that line hit anything in mas.
    /// </summary>
    public Transform sta, en;
    public bool Atak;
    public LayerMask mas;
    public bool die, hurt, chet;
    public float Mau, maumax;
    /// <summary>
    /// at counts seconds since the last attack check; atMa is the threshold it is compared with.
    /// </summary>
    public float at;
    public float atMa;
    public float hu;
    float ht1;
    void Start()
    {
        Mau = maumax;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        plaa = GameObject.FindGameObjectWithTag("pla");
        // The walk interval is drawn once per enemy, so each keeps its own fixed walking rhythm.
        InvokeRepeating("Movee", 1, Random.Range(0f, 2f) );
      
    }
    void Update()
    {
        // atMa is redrawn every frame from 2 to 5, so a check fires in the first frame where at
        // exceeds that frame's draw. For example, at = 3.2 fires if the draw is 3.1 but waits if
        // it is 4.0.
        atMa = Random.Range(2f, 5f);
        Aniim();
        if (plaa.transform.position.x > transform.position.x)
        {
            StartCoroutine(XOay1());
        }
        else
        {
            StartCoroutine(XOay());
        }
        if (Mau <= 0)
        {
            chet = true;
            Kiemvang.va += gol;
            Kiemvang.wan += bounty;
            Destroy(gameObject);
        }
        // While hurt or chet the cast is skipped, so Atak keeps its last value until the state
        // clears.
        if (!hurt&&!chet) {
            Debug.DrawLine(sta.transform.position, en.transform.position, Color.red);
            Atak = Physics2D.Linecast(sta.transform.position, en.transform.position, mas);
        }
        at += Time.deltaTime;
        if (at > atMa) {
            // at resets even when no attack happens, so a check with nothing on the line waits a
            // full new interval.
            at = 0;
            if (Atak && !chet && !hurt)
            {
                ATTACKK();
            }
        }
        // att stays true for MaxAttTimer seconds. It keeps the animator's att bool set and stops
        // Movee from starting walks.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        if (hurt)
        {
            // With hu = 2, one hit drains about 4 Mau before hurt, die and the stone flag clear
            // together.
            Mau -= 2 * Time.deltaTime;
            ht1 += Time.deltaTime;
            if(ht1 > hu)
            {
                myanim.SetBool("stone", false);
                die = false;
                ht1 = 0;
                hurt = false;
            }
        }
        // att is not tested here. An attack holds the body through ATTACKK zeroing x velocity and
        // through Movee starting no new walk.
        if (!die&&!chet&&!hurt&&di) {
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
        myanim.SetBool("att", att);
        myanim.SetBool("chet", chet);
    }
    void Movee()
    {
        // Skipping while att is true keeps di from being set again during an attack.
        if (!att)
        {
          
              di = true;
          
            // thoi clears di one second later, which bounds each walk burst.
            StartCoroutine(thoi());
        }
      
    }
    IEnumerator thoi()
    {
      
            yield return new WaitForSeconds(1f);
             di = false;
    }
    /// <summary>
    /// Public, so other components can also trigger an attack. The guard keeps a running attack
    /// from restarting and blocks attacks while hit or dead.
    /// </summary>
    public void ATTACKK()
    {
        if (!hurt && !die && !chet && !att) {
            att = true;
            // Only x is zeroed, so falling or knockback height carries on.
            mybody.velocity = new Vector2(0, mybody.velocity.y);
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
            // aa is 1 to 8, so one hit in eight sets die and launches the body up and away;
            // otherwise the push is 10 units sideways only.
            var aa = Random.Range(1, 9);
          
            if (aa == 1)
            {
                die = true;
                // The launch direction is away from the collider: rightward when this enemy is to
                // its right.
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
        // A box sets both flags with no knockback.
        if (col.tag == "box")
        {
            die = true;
            hurt = true;
        }
        // "bay" and "kik" always set die and launch, with no random roll.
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
        // Colliders without a SpriteRenderer are skipped here.
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            // Update resets this flag when the hurt time runs out.
            myanim.SetBool("stone", true);
        }
      
    }
    /// <summary>
    /// Runs every physics step while the overlap lasts, so hurt keeps being re-set even after the
    /// hurt timer clears it.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            die = true;
            hurt = true;
        }
   if (col.tag == "giu")
        {
            hurt = true; }   
        if (col.tag == "len")
        {
            hurt = true;
            // Replacing the velocity each step lifts the enemy at a steady 3 units per second.
            mybody.velocity = new Vector2(0, 3);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            // The one-in-eight launch roll repeats every step of the overlap.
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
