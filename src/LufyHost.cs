/*
 * Controls a networked character through Unity's legacy NetworkView, with flags, timed skill and
 * attack windows, hurt windows and tagged trigger hits. Each Update, the owning instance (isMine)
 * sends every Animator value through the Aniim RPC with RPCMode.All, which includes the sender.
 * The Animator's state parameters are written only through that call. Skill sounds, the hit sound
 * and Giap's "attack" animation also go to every peer by RPC. Damage during hurt windows goes to
 * HelPla each frame, and t1–t3 stay at 0 until an object tagged "ene" is found for Pla.
 */
using UnityEngine;


public class LufyHost : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Searched for by tag "ene" on every frame while it is null.
    /// </summary>
    public GameObject Pla;

    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject Giap;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2; public float demSkil3;
    public float t1;
    public float t2; public float t3;
    public float max1; public float max2; public float max3;
    public bool hurt;//bi trung skill
    public bool hurt1; public bool hurt2;
    public float hu1; public float hu2; float ht1; float ht2;
    /// <summary>
    /// Sent in the Aniim RPC. It is set by stone-layer triggers and cleared when a hurt window
    /// ends.
    /// </summary>
    public bool stone;
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;

    public bool dinh;
    // Use this for initialization
    void Start()
    {
        Mau = mauMax;
        t1 = 0; t2 = 0;t3 = 0; mybody = GetComponent<Rigidbody2D>();myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Pla == null)
        {
            // FindGameObjectWithTag runs each frame until it finds a match, and the skill timers
            // stay at 0 meanwhile.
            Pla = GameObject.FindGameObjectWithTag("ene"); t1 = 0; t2 = 0; t3 = 0;
        }
        else
        {
            t1 = t1 + Time.deltaTime; t2 = t2 + Time.deltaTime; t3 = t3 + Time.deltaTime;
        }
        // chet is never cleared here, so a negative HelPla.Mau marks death for good.
        if (HelPla.Mau < 0)
        {
            chet = true;
        }
        // Only the owner broadcasts. Copies of the object on other peers receive these values and
        // send none of their own. The call comes before the ground check, so it carries the
        // previous frame's ground.
        if (GetComponent<NetworkView>().isMine)
        {
            // The argument order must match Aniim's parameters exactly.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, chet, Mathf.Abs(mybody.velocity.x), stone);
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        
        // sk2 and sk3 do not block movement here, so the character keeps moving while casting.
        if (hurt == false && dinh == false&&die == false)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        //ATT
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        //chieu
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            // Windows last 3, 3 and 7 seconds, counted from 0 each time a skill starts. Skill 3
            // does not change speed or jumpHigh.
            if (demSkil1 > 3)
            {
                demSkil1 = 0; sk1 = false;
            }
        }
        else { demSkil1 = 0; }
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 3)
            {
                demSkil2 = 0; sk2 = false;
            }
        }
        else { demSkil2 = 0; }
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            
            if (demSkil3 > 7)
            {
                demSkil3 = 0; 
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }
        //bi hurt
        if (hurt1 == true)
        {
            // HelPla.TruMau runs once per frame while hurt1 is open, so the call count scales with
            // frame rate.
            HelPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // If hurt2 is still open, its end clears stone, die and hurt instead.
                if (!hurt2) { stone = false; die = false; hurt = false; }
                ht1 = 0; hurt1 = false;
            }
        }
        if (hurt2 == true)
        {
            HelPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                stone = false;
                die = false; ht2 = 0; hurt = false; hurt2 = false;
            }
        }
    }
    /// <summary>
    /// Receives the owner's per-frame broadcast on every peer and writes each value to the Animator
    /// parameter of the matching name.
    /// </summary>
    [RPC]
    void Aniim(bool gr,bool at,bool s1s, bool s2s,bool s3s,bool hurtt,bool diee,bool chett,float sp,bool st)
    {
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die", diee);
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
        myanim.SetBool("stone", st);
    }
    public void Left()
    {

        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
    }
    public void Right()
    {

        transform.localScale = new Vector3(3, 3, 1);
        R = true;
    }
    /// <summary>
    /// On an instance other than the owner, this does nothing, so R, L and velocity stay as they
    /// were.
    /// </summary>
    public void Thooi(){
        if (GetComponent<NetworkView>().isMine)
        {
            R = false;
            L = false;
            mybody.velocity = new Vector2(0, mybody.velocity.y);
        }
    }
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges at a quarter of speed toward the facing side. During skill 3 it also has every peer
    /// play Giap's attack.
    /// </summary>
    public void ATTACKK()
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
        if (sk3 == true)
        {
            GetComponent<NetworkView>().RPC("GiapTan", RPCMode.All);
        }
    }
    /// <summary>
    /// Runs on every peer and plays the "attack" state on Giap's Animator.
    /// </summary>
    [RPC]
    void GiapTan()
    {
        Giap.GetComponent<Animator>().Play("attack");
    }
    //chieu
    public void Skill1()
    {
        // All three skills share the same gate style and all send the same AudiSk1 sound.
        if (ground == true && hurt == false && sk3 == false&&sk2==false) {
            GetComponent<NetworkView>().RPC("AudiSk1", RPCMode.All);
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (ground == true && hurt == false && sk3 == false&&sk1==false)
        {
            GetComponent<NetworkView>().RPC("AudiSk1", RPCMode.All);
            t2 = 0; sk2 = true;
        }
    }
    public void Skill3()
    {
        if (ground == true && hurt == false && sk1 == false && sk2 == false) { GetComponent<NetworkView>().RPC("AudiSk1", RPCMode.All); t3 = 0; sk3 = true; }
    }
    /// <summary>
    /// Plays the AudioSource on ce's object on every peer.
    /// </summary>
    [RPC]
    void AudiSk1()
    {
        ce.gameObject.GetComponent<AudioSource>().Play();
       
    }
    /// <summary>
    /// Plays this object's own AudioSource on every peer; it is sent on a "danh" hit.
    /// </summary>
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
        
    }

    /// <summary>
    /// Has no isMine check, so each peer's copy applies its own hits and rolls its own 1-in-8 die
    /// chance. danh and bay open hurt1, while cau, giu, box and kik open hurt2. giu adds no die
    /// flag or knockback.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
            hurt1 = true;
            int random = Random.Range(1, 9);
            if (random == 1)
            {

                die = true;
                // Pushes away from the collider. On a die roll it launches at (speed, jumpHigh),
                // otherwise it pushes flat at half speed.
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
        if ( col.tag == "cau")
        {
            
            hurt = true;
            hurt2 = true;
            int random = Random.Range(1, 9);
            if (random == 1)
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
        if (col.tag == "giu")
        {
            hurt = true;
            hurt2 = true;
        }
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // bay and kik push with a fixed 10 rather than speed.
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
        //da bac
        SpriteRenderer colSr = col.gameObject.GetComponent<SpriteRenderer>();
        if (colSr != null && colSr.sortingLayerName == "stone")
        {
            // Reached only when the entering object's SpriteRenderer is on the "stone" sorting
            // layer. An entering object with no SpriteRenderer is skipped.
            stone = true;
        }
        

    }

    /// <summary>
    /// Only the owner applies stay effects. They are set again every physics step while
    /// overlapping, and cau rolls its die chance on each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (GetComponent<NetworkView>().isMine)
        {
            if (col.tag == "box")
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
            if (col.tag == "giu")
            {
                hurt = true;
                hurt2 = true;
            }
            if (col.tag == "len")
            {
                hurt = true;
                hurt1 = true;
                die = true;
                // len lifts the character straight up at 3 on each step it stays inside.
                mybody.velocity = new Vector2(0, 3);
            }
            if (col.tag == "cau")
            {
                hurt = true;
                hurt2 = true;
                int random = Random.Range(1, 9);
                if (random == 1)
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

    

    /// <summary>
    /// Any stay contact that is not a wall, or a wall while grounded, clears dinh.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground==false)
        {
            dinh = true;

        }
        else { dinh = false; }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" )
        {
            dinh = false;
            
        }
    }
}
