using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kakku : MonoBehaviour
{
    //khai dao kakku chinh
    Rigidbody2D mybody;
    Animator myanim;
    public float speed; //toc do
    public float jumpHigh; //de nhay
    bool R;  
    bool L;
    public bool ground; //kiem tra cham dat
    public bool doubleJump; //kiem tra nahy 2 lan
    public Transform ce; //tam diem vi tri cham
    public LayerMask las; //noi duoc cham de kakku
    public bool att; //kiem tra danh
    public float attTimer; //dem tg
    public float MaxAttTimer; //tgian danh
    public Transform ban; //tam xuat chieu
    public bool sk1; //kiem tra skill 1
    public bool sk2; //kiem tra skill 2
    public bool sk3; //kiem tra skill 3
    public GameObject skil1; //skill 1 game obj
    public GameObject skil2; //skill 2 gameobj
    public float demSkil1; //dem skill 1
    public float demSkil2; //dem skill 2
    public float demSkil3; //dem skill 3
    public float t1; //tg skill 1
    public float t2; //tg skill 2
    public float t3; //tg skill 3
    public float max1; //max tg skill 1
    public float max2; //max tg skill 2
    public float max3; //max tg skill 3
    public bool hurt; //kiem tra bi dinh don
    public bool hurt1; // bi dinh rat nhieu
    public bool hurt2; //bi dinh nhe
    public float hu1; //hu1 tg
    public float hu2; //hu2 tg
    float ht1; //ht cua hu1
    float ht2; //ht cua hu2
    public bool die; //kiem tra chet yeu
    public bool chet; //ktra chet
    public float Mau; //mau hien tai
    public float mauMax; //mau toi da
    public bool dinh; //kiem tra dinh tuong
    
    //---------------------------------
    // Start is called before the first frame update
    void Start()
    {
        Mau = mauMax; //mau bang mau toi da

        //tat ca t tg skill = 0
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>(); //lay rigi
        myanim = GetComponent<Animator>(); // lay anim
    }

    // Update is called once per frame
    void Update()
    {
        //t1-t3 += deltatime
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        //kiem tra mau
        if(HealthPla.Mau < 0)
        {
            // Set only once health is below zero, exactly zero does not count; nothing in this
            // class clears it.
            chet = true; //chet bang true
        }

        // Animator values are sent before the ground check below, so "ground" in the animator is
        // one frame behind.
        Aniim(); //goi lay thuoc tinh anim
        //ktra cham dat
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f,las);

        //neu ko dung yen bi dinh, ko dung yen khi chet, lang or die chet yeu, ko danh
        if(!hurt && !dinh && !die)
        {
            //am duong++++++++
            if(L)
            {
                // Held flags rewrite x velocity every frame while not stunned, launched or pinned
                // on a wall; if both L and R are set, R runs second and wins.
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }

            if(R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

        //neu cham dat thi nhay 2 lan = false
        if(ground == true)
        {
            doubleJump = false;
        }

       // lan danh

       if(att == true)
       {
           attTimer += Time.deltaTime; //dem tg
            //neu tg hien tai vuot qua tg gioi han thi as
           if(attTimer > MaxAttTimer)
           {
               // att lasts just over MaxAttTimer seconds from the first ATTACKK; calling it again
               // while active does not restart the count.
               attTimer = 0;
               att = false; 
           }
       }

       //skill 1 lan 1 = 0 neu ko bi other skill dag xay ra chan

        if(sk1 == true)
        {
            demSkil1 += Time.deltaTime; //dem tg

            //neu demSkil cham 1 thi reset ve sk = false
            if(demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            // Keeps the counter at zero while idle so each cast gets its full time.
            demSkil1 = 0;
        }

        //skill 2
        if(sk2 == true)
        {
            // Movement and jump power are zeroed every frame of skill 2, then set to fixed 10 and
            // 12, not back to the inspector values.
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime; //dem tg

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

            // Skill 3 lasts at least 7 seconds and only ends once skills 1 and 2 are both off, so
            // a combo follow-up is not cut short.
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

        //dinh--------------

        if(hurt1 == true)
        {
            // Health drains every frame while hurt1 holds; after hu1 seconds the stun, the launch
            // state and the stone pose end together.
            HealthPla.TruMau();
            
            ht1 += Time.deltaTime;

            if(ht1 > hu1)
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

        if(hurt2 == true)
        {
            // Same as above for hurt2, timed by hu2 and draining through TruNhiuMau.
            HealthPla.TruNhiuMau();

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

    //------ham lay anim value
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att); //anim thong bao ison thi danh
        myanim.SetBool("skil1", sk1)     ;
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        
    }

    //----- ham chieu trai (-)

    public void Left()
    {
        // Facing is the sign of localScale.x; attacks and skills read it to pick a direction.
        transform.localScale = new Vector3(-3.5f,3.6f,1f);
        L = true;
    }

    //ham chieu phai (+)
    public void Right()
    {
        transform.localScale = new Vector3(3.5f,3.6f,1f);
        R = true;
    }

    //ham mat vel ngan ko bi yet
    public void Thooi()
    {
        // Clearing both flags and x velocity stops the slide once input is released.
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    //-------  ham nhay
    public void JuMp()
    {
        if(ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        //khi ko cham dat va == flase 
        if(ground == false && doubleJump == false)
        {
            // One extra jump in the air; doubleJump stays set until landing clears it in Update.
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

  // -----ham danh
    public void ATTACKK()
    {
        att = true; //cho thanh true

        // Attack nudges forward at a quarter of speed, e.g. speed 10 gives 2.5.
        if(transform.localScale.x > 0) //x +
        {
            //toc do chia 4
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else //nguoc lai
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    //conng don sk1
    public void Skill1()
    {
        //neu cham dat or sk2 sai sk3 = false
        if(ground == true && hurt == false && sk2 == false && sk3 == false)
        {
            
            // Skill sounds come from the AudioSource on ce, not on this object.
            ce.GetComponent<AudioSource>().Play();
            t1 = 0; //tg t1 = 0
            sk1 = true; //sk1 = true
            StartCoroutine(SKK1()); //bat dau skk1
        }

        // During skill 3 the cast skips the ground and stun checks and uses the combo variant; sk3
        // keeps the two branches apart.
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
        // Dash starts 0.1 s after the cast at a fixed 40 in the facing direction, whatever speed
        // is.
        yield return new WaitForSeconds(.1f);
        //bay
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
    //skill combo 1
     IEnumerator SKK11()
    {
        yield return new WaitForSeconds(.3f); // thoi gian bay (bu truc tiep) 
        // Combo variant spawns skil1 at this fighter's position after 0.3 s instead of dashing.
        Instantiate(skil1, transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Skill2 is the reverse of Skill1: the normal cast fires the projectile and the combo cast
    /// dashes.
    /// </summary>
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

    //skill2 tuong tu
     IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.3f); 
        
        // Projectile flies at 20; for a left shot its x scale is negated so the sprite points the
        // way it moves.
        GameObject BanC = Instantiate(skil2, ban.transform.position, Quaternion.identity);

        if(transform.localScale.x > 0)
        {
            
            BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(20f,0);
        }
        else
        {
            //load anh skill
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t,BanC.transform.localScale.y,1f);
            BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-20f,0);
        }
    }

     /// <summary>
     /// Skill 3 plays no sound and spawns nothing; it only opens the window in which Skill1 and
     /// Skill2 use their combo variants.
     /// </summary>
     public void Skill3()
    {
        if(ground == true && hurt == false && sk1 == false && sk2 == false)
        {
           t3 = 0;
           sk3 = true;
        }
    }

    //---------ham va cham moi trigger
    
    
    //bi danh
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Tags ending in 1 hurt this fighter; KakkuE reacts to the same names without the 1.
        if(col.tag == "danh1")
        {
            GetComponent<AudioSource>().Play();
            
            //hurt true, nho dong tac, knockback
            hurt = true;
            hurt1 = true;

            // ramdom lefty, knockback dung lui
            int ramdom = Random.Range(1, 9);

            // Random.Range with int bounds excludes the max, so ramdom is 1 to 8 and this launch
            // fires 1 time in 8; otherwise the push below is used.
            if(ramdom == 1)
            {
                die = true;

                //neu co: kakku sau enemy
                if(transform.position.x > col.transform.position.x)
                {
                    //day ve truoc
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    //nguoc lai, 
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            //ngan hon
            else if(transform.position.x > col.transform.position.x)
            {
                // Without a launch the push is half speed straight sideways with no lift, e.g.
                // speed 10 gives 5; standing right of the zone pushes toward +x, so always away
                // from it.
                mybody.velocity = new Vector2(speed/2, 0 );
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0 );
            }
        }
        //cau
        if(col.tag == "cau1")
        {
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

        //dinh dit ai
        if(col.tag == "box1")
        {
            // box1 stuns without knockback.
            hurt = true;
            hurt2 = true;
            die = true;
        }

        //dung yen
        if(col.tag == "bay1")
        {
            // bay1 always launches, with no random roll.
            hurt = true;
            hurt1 = true;
            die = true;

            //kakku len tren 
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }

        //trung kik
        if(col.tag == "kik1")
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

        // This runs whatever the tag is; triggers without a SpriteRenderer are skipped here.
        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }

    //dung im
    private void OnTriggerStay2D(Collider2D col) {
        // Stay runs every physics step while overlapping, so these flags keep being set again and
        // the stun keeps being renewed until the zone is left.
        if(col.tag == "box1")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            
        }
         if(col.tag == "giu1")
        {
            hurt = true;
            hurt2 = true;
            
        }
        if(col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // len1 lifts by a quarter of jumpHigh each step, e.g. 12 gives 3, with no sideways
            // push.
            mybody.velocity = new Vector2(0, jumpHigh/4);

        }

        // cau1 rolls the 1 in 8 launch again every physics step it stays inside, so a launch gets
        // likelier the longer it overlaps.
        if(col.tag == "cau1")
        {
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

        
    }

    private void OnCollisionStay2D(Collision2D col)
         {
        // Pinned only while touching a wall in the air, which blocks input movement in Update;
        // landing or leaving the wall frees it.
        if (col.gameObject.tag == "wall" && ground == false) {
            dinh = true;
            
            
        }
        else
        {
            dinh = false;
        }
    }

    private void OnCollisionExit2D(Collision2D col) {
        if(col.gameObject.tag == "wall")
        {
        dinh = false;    
        }
        
    }

}
