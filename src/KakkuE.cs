/*
 * Drives a computer-controlled fighter with the same move set as Kakku. Each frame Update waits
 * out a three-second spawn delay, advances the skill cooldown timers and copies its flags into the
 * Animator. When the fighter is not hurt, knocked down, dead or in skill 1 or 2, Update lets Movve
 * roll a random action. Facing follows the object tagged "pla" through delayed coroutines, and a
 * linecast between stat and attt starts melee attacks. The skill methods and trigger callbacks
 * only raise flags such as sk1, sk2, sk3, hurt, hurt1, hurt2 and die, and Update counts them down,
 * clears them and drains health while a stun lasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakkuE : MonoBehaviour
{
    //khai bao. tuong tu kakkupla
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Found by the "pla" tag in Start and read every frame for facing, so an object with that tag
    /// must exist when this one starts.
    /// </summary>
    public GameObject plaa;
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
    public Transform ban;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public GameObject skil1;
    public GameObject skil2;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// t1 to t3 count seconds since each skill was last started; Movve only uses a skill once its
    /// timer has reached max1, max2 or max3.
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
    /// <summary>
    /// hu1 and hu2 are how many seconds a light (hurt1) or heavy (hurt2) stun lasts; ht1 and ht2
    /// count the elapsed part.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;
    /// <summary>
    /// Seconds since spawn; counting stops once it reaches 3, and Movve stays off until it is above
    /// 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// stat and attt are the two ends of the sight line tested against mas each frame.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    
    //-------------------
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");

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
        //dem luc spawn cho delay
        if(demm < 3)
        {
            demm = demm + Time.deltaTime;
        }

        //dem tg skill

        t1 += Time.deltaTime;

        t2 += Time.deltaTime;

        t3 += Time.deltaTime;

        // The Animator gets the flags as they stand at the start of this frame, before the changes
        // made below.
        Aniim();

        //cheto
        if(HealthEne.Mau <= 0) 
        {
            // chet is never cleared in this script, so once health reaches zero the death state
            // stays.
            chet = true;
        }
        
        //------------
        //cap nhat lai neu ko bi dinh, delay xong,,,, 
        //ko die chet yeu , chet,k5 spelll,skill2
        if(hurt == false && demm > 3 && chet == false && die == false && sk2 == false && sk1 == false)
        {
            //goi ham
            Movve();
        }

        // Ground is refreshed after Movve has run, so a jump or skill chosen this frame checks the
        // grounded state from the previous frame.
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f,las);

             //xoay
        if(transform.position.x > plaa.transform.position.x)
        {
            // A new coroutine starts every frame and turns half a second later, so facing follows
            // the side the player was on 0.5 s earlier; the turn is skipped if skill 1 or 2 is
            // running by then.
            StartCoroutine(XOOay1()); 
        }
        else
        {
            StartCoroutine(XOOay2());
        }


        if(ground == true)
        {
            doubleJump = false;
        }

        if(hurt == false && sk1 == false && sk2 == false)
        {
            // Sight is refreshed only when not stunned and no skill 1 or 2 runs; otherwise the
            // last result is kept, but attacking waits until hurt, chet, sk1 and sk2 are clear.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position,  attt.transform.position, mas);
        }

        //neu phat hien player thi danh no
        if(sightAtt && hurt == false && chet == false && sk1 == false && sk2 == false)
        {
            Attackk(); //neu gap player
        }
        else
        {
            att = false; //k tan cong
        }

        
         //Skill1
        if (sk1 == true)
        {
            //cho dung lai
            speed = 0;
            // While skill 1 runs, speed is held at 0 and after just over one second is set to 10,
            // not restored, so any speed set in the Inspector is replaced.
            demSkil1 += Time.deltaTime; //dem thoi sian

            //sau 1 s dung chay va reset thoi gian 
            if (demSkil1 > 1)
            {
                speed = 10;

                demSkil1 = 0;

                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        if(sk2 == true)
        {
            // Skill 2 freezes walking and jumping for just over 0.5 s, then writes speed 10 and
            // jumpHigh 12.
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;

            if(demSkil2 > 0.5f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        if(sk3 == true)
        {
            demSkil3 += Time.deltaTime;

            // Skill 3 is a seven-second window that can only close once neither skill 1 nor skill
            // 2 is running; while it is open, Skill1 and Skill2 take their combo paths.
            if(demSkil3 > 7 && sk1 == false && sk2 == false)
            {
                demSkil3 = 0;

                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        //dinh 


        if(hurt1 == true) //danh nhe
        {
            // A light stun drains 1 health per second, e.g. a 0.5 s stun costs 0.5, and also calls
            // the health bar drain every frame.
            Mau = Mau - 1 * Time.deltaTime; //tru mau danh nhe
            HealthEne.TruMau(); //ngoai ra con goi cai thanh mau
            
            ht1 += Time.deltaTime; 

            //khi else thoat anim va cho di lai
            if(ht1 > hu1)
            {
                // If a heavy stun overlaps, hurt and die stay set so the hurt2 branch below ends
                // the stun when its own timer runs out.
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

        if(hurt2 == true)
        {
            // A heavy stun drains 2 per second and, when it ends, clears hurt and die whatever
            // hurt1 is.
            Mau = Mau - 2 * Time.deltaTime; //tru mau danh mah
            HealthEne.TruNhiuMau(); //ngoai ram con goi cai thanh mau - mnh

            ht2 += Time.deltaTime;

            if(ht2 > hu2)
            {
                myanim.SetBool("stone", false);
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);

        if(sk1 == false && sk2 == false)
        {
            //xoay
            transform.localScale = new Vector3(-3.5f,3.6f,1f);
        }
        
    }

    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);

        if(sk1 == false && sk2 == false)
        {
            transform.localScale = new Vector3(3.5f,3.6f,1f);
        }
        
    }

    //anim
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att); 
        myanim.SetBool("skil1", sk1)     ;
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        
    }

    //chay
    void Movve()
    {
        //random viec se lam: di, dung di-> danh., skill1, skill2 ,danh, 
        int ram = Random.Range(1,100);

        //ktra neu ko bi dan thi di
        if(hurt == false)
        {
            //di
            if(ram >= 1 && ram <= 10)
            {
                // ram is an integer from 1 to 99, so walking (1 to 10) is picked about one frame
                // in ten, stopping (11 to 14) only on the ground, and 80, 20, 30 and 40 each about
                // once in 99; walking goes the way the sprite faces.
                if(transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    //nguoc lai
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }

            //dung
            if(ram > 10 && ram < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            //nhay
            if(ram == 80)
            {
                Jumpp(); //nhay
            }

            // A roll of 20 uses skill 1 only once t1 has reached max1, and horizontal motion stops
            // first.
            if(ram == 20 && t1 >= max1) //lan skill 1
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y); //dung chay// ram va t1 hon max
                Skill1();
            }

            if(ram == 30 && t2 >= max2) // lan skill 2
            {
                Skill2();
            }

            //danhthuong ..danh
            
            if(ram == 40 && t3 >= max3) //lan skill 3 hoac t3 max
            {
                
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    //nhay nhu kakkupla
    public void Jumpp()
    {
        if(ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        // This check ignores ground, so a grounded call also sets doubleJump; Update clears it on
        // any frame that still reads ground, and in the air it allows one extra jump.
        if(doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    //danh k giong kakku
    public void Attackk()
    {
        att = true; //ok enemy dang danh

        if(transform.localScale.x > 0) //ok
        {
            // Attacking creeps forward at a quarter of speed in the facing direction, e.g. 2.5
            // when speed is 10.
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else //ok
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }

    //skill k khac k ok
    public void Skill1()
    {
        // The plain dash needs the enemy grounded, unstunned and with no other skill running; the
        // combo path below needs skill 3 active, so only one of the two can run per call.
        if(ground == true && hurt == false && sk2 == false && sk3 == false)
        {
            ce.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }

        if(sk3 == true)
        {
            ce.GetComponent<AudioSource>().Play();
            t1 = 0; //tg t1 = 0
            sk1 = true; //sk1 = true
            StartCoroutine(SKK11());
        }
    }

    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(.1f);

        // After 0.1 s the dash sets horizontal velocity to 40 toward the facing side and keeps
        // vertical velocity.
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(40,mybody.velocity.y);
        }
        else
        {
            //nguoc lai
            mybody.velocity = new Vector2(-40,mybody.velocity.y);
        }
    }

     IEnumerator SKK11()
    {
        yield return new WaitForSeconds(.3f); // thoi gian bay (bu truc tiep) 
        // The combo projectile spawns at this enemy's x and z but keeps the prefab's own y.
        Instantiate(skil1, new Vector3(transform.position.x, skil1.transform.position.y,transform.position.z), Quaternion.identity);
    }

    //skill 2 kakku
    public void Skill2()
    {
        if(ground == true && hurt == false && sk1 == false && sk3 == false)
        {
            ce.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;

            StartCoroutine(SKK2());
        }

        if(sk3 == true)
        {
            ce.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;

            StartCoroutine(SKK22());
        }
    }

     IEnumerator SKK22()
    {
        yield return new WaitForSeconds(.1f);

        if(transform.localScale.x > 0)
        {
            //sj5 + speed
            mybody.velocity = new Vector2(40,mybody.velocity.y);
        }
        else
        {
            //nguoc lai
            mybody.velocity = new Vector2(-40,mybody.velocity.y);
        }
    }

     IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.3f); 
        // The projectile leaves from ban; when facing left its x scale is negated to mirror it and
        // it flies at -20, otherwise at +20.
        GameObject BanC =  Instantiate(skil2, ban.transform.position, Quaternion.identity);

        if(transform.localScale.x > 0)
        {
            
            BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(20f,0);
        }
        else
        {
            
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t,BanC.transform.localScale.y,1f);
            BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-20f,0);
        }
    }

    //skill 3 kakku
    public void Skill3()
    {
        // Skill 3 only raises sk3 and resets t3; its effect is that later Skill1 and Skill2 calls
        // take their combo paths.
        if(ground == true && hurt == false && sk1 == false && sk2 == false)
        {
           t3 = 0;
           sk3 = true;
        }
    }

    //va cham dung moi usnh

    //nhieu
    private void OnTriggerEnter2D(Collider2D col)
    {
        //dung yen bat anim dinh
        if(col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            
            // ramdom is 1 to 8, so a hit knocks down one time in eight, launching away from the
            // collider at speed and jumpHigh; otherwise it pushes away at half speed with no lift,
            // e.g. 5 when speed is 10, and with no horizontal push while skill 1 or 2 holds speed
            // at 0.
            int ramdom = Random.Range(1, 9);

            if(ramdom == 1)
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
            else if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0 );
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0 );
            }
        }
        //cau
        if(col.tag == "cau")
        {
            // cau works like danh without the sound, but starts a heavy stun.
            hurt = true;
            hurt2 = true;

            int ramdom = Random.Range(1,9);

            if(ramdom == 1)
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
            else if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0 );
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0 );
            }
        }

        // box starts a heavy stun and knockdown with no push.
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if(col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            // bay and kik always knock down and launch away from the collider; bay gives the light
            // stun, kik the heavy one.
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }

        if(col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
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


        // Triggers without a SpriteRenderer are skipped here.
        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            // The stone animation flag is set by any trigger on the stone sorting layer, whatever
            // its tag, and is cleared when the stun ends in Update.
            myanim.SetBool("stone", true);
        }
    }

    /// <summary>
    /// These repeat every physics step while overlapping, keeping the stun flags raised, so the
    /// stun goes on while the enemy stays inside.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col) {
        if(col.tag == "box")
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
        // len holds a light stun with knockdown and lifts straight up at a quarter of jumpHigh,
        // e.g. 3 when jumpHigh is 12.
        if(col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh/4);

        }

        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            // The roll is repeated every step, so staying in cau makes a knockdown more likely the
            // longer the overlap lasts.
            int ramdom = Random.Range(1,9);

            if(ramdom == 1)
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
            else if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0 );
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0 );
            }
        }

         
    }
}
