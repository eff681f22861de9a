using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Computer fighter with the same skill, hurt and knockback rules as the player. It picks moves at
/// random, turns toward the object tagged ene and attacks whenever its sight line hits.
/// </summary>
public class WhitePla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    // tocd chay cua nv
    public float speed ;
    // chieu nhay cua nhayn vat
     public float jumpHigh ;
        //bien kiem tra xem co bam nut phai khong
     private bool R;
    //bien kiem tra xem co bam nut trai khong
    private bool L;
    //bien ktra xem co dung tren nen khong
    public bool ground;
    //bien kiem tra 2nd nhay
    public  bool doubleJump;
    // tao o vuong luot tren nen cho mem
    public Transform ce;
    // bien chua tat ca nen
    public LayerMask las;
    // o day la set xuong xem co dung lai trong gap o vong led khong
    public bool att;
    // Gan nay timer
    public float attTimer;
    // nay la cho tung anim tung ani mot de no khong phai chay chong cheo nhau
        public float MaxAttTimer;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public GameObject au3;
    public float t1 ;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    //=============================================
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    //=============================================
    public bool die;
    public bool chet;
    //======================================
    public float Mau;
    public float mauMax;
    //=================================================
     public float demm;
    public Transform stat;
    // bien kiem tra va cham cua may bien 
    public Transform attt;
    //    bien de bat su kien att vao nhan vat
     public bool sightAtt;
    // xe tra xem no nam trong layer nao
    // bien ktra xem co sang khong -> nhin thay nhan vat
    public LayerMask mas;

    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");
        //mau dang tranh cua thanh 
           //cho gia tri begin cua mau.
         Mau = mauMax;
         
         // Cooldown clocks start at 0, so no skill is tried until each max has passed.
         t1 = 0;
         t2 = 0;
         t3 = 0;
        // gan body besc va nam trong cuung object .
           mybody = GetComponent<Rigidbody2D>();
        //gan animatiom vao .
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
          // Looked up every frame. While no object is tagged ene, the facing check below is skipped.
          plaa = GameObject.FindGameObjectWithTag("ene");
        // demm stops growing once it reaches 3, so Movve starts only after about 3 seconds.
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        
     
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
    
        Aniim();
        // Uses <= 0, so chet is also set at exactly zero.
        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movement waits for the start delay and stops while hurt, knocked down, dead or in skill
        // 3.
        if(hurt == false && demm > 3 && chet == false && die == false && sk3 == false)
        {

            Movve();
        }
            
            
        
        // Ground is sampled after Movve, so Movve's stop and jump checks see last frame's value.
        ground = (bool)Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // if the player is either left or right when enemy is move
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
        // The sight line is sampled again only outside hurt and skills. Otherwise sightAtt keeps
        // its last value, and Attackk can keep firing during a skill, but not while hurt or out
        // of health (chet).
        if(hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
             // no se tao tu nhan vat den vi tri  att - > kiem tra diem cuoi att  
            Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
            // bien sil se nhan gia tri ve xem co kiem tra tonj tai 
            sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
        }
        // Attackk runs every frame the foe is in sight, applying the quarter-speed push again each
        // time.
        if(sightAtt && hurt == false && chet == false)
        {
            Attackk();     
        }
        else
        {
            att = false;
        }
        // Same skill locks as the player: 1, 1.5 and 2 seconds, then speed 10 and jump 12.
        if(sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 1)
            {
                speed = 10;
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
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 1.5)
            {
                demSkil2 = 0;
                speed = 10;
                jumpHigh = 12;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

          if(sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if(demSkil3 > 2)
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
        if(hurt1)
        {
           // Drains 1 Mau per second on top of HealthPla.TruMau each frame; with hu1 0.5 a light
           // hit costs 0.5 Mau.
           Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                // case nan thuog
                if (!hurt2)
                {
                    myanim.SetBool("stone",false);
                    die = false;
                    hurt = false;
                }
                ht1 = 0;
                hurt1 = false;
            }
        }
    if(hurt2)
        {
            // case nan nang

            // du lieu tru nhieu mau
           Mau -= 2 * Time.deltaTime;
           HealthPla.TruNhiuMau();    
            ht2 += Time.deltaTime;
            if(ht2 > hu2)
            {
                myanim.SetBool("stone",false);
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }       
    }
   // Ham xoay nhan vat sang ben trai
   IEnumerator XOOay1()
   {
       // ham cho 
       yield return new WaitForSeconds(0.5f);
    
        // Checked when the delay ends, not when the coroutine started.
        if(sk2 == false)
        {
            transform.localScale = new Vector3(-3.5f,3.5f,1);
        }
   }
    // ham sang ben phai 
   IEnumerator XOOay2()
   {
       yield return new WaitForSeconds(0.5f);
      
       if(sk2 == false)
        {
                 transform.localScale = new Vector3(3.5f,3.5f,1);
        }
   }
     void Aniim()
    {
        myanim.SetBool("ground" , ground);
        myanim.SetBool("att" , att);
        myanim.SetBool("skil1" , sk1);
        myanim.SetBool("skil2" , sk2);
        myanim.SetBool("skil3" , sk3);
        myanim.SetBool("hurt" , hurt);
        myanim.SetBool("die" , die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed" , Mathf.Abs(mybody.velocity.x));
    }
    // function de di chuuyen
    void Movve()
    {
        // Integer Range excludes 100, so a runs from 1 to 99. Per frame, 1 to 10 walks forward (10
        // in 99) and 11 to 14 stops if grounded. 80 jumps, and 20, 30 and 40 try skills; other
        // values leave velocity unchanged.
        int a = UnityEngine.Random.Range(1,100);
        if(hurt == false)
        {

        
        // toan lenh de random di chuuyen
        // move right and left with size enemy 
            if (a >= 1 && a <= 10)
            {
                // neu ma vi tri local thay doi lon > 0 -> sang ben phai
                if(transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed,mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed,mybody.velocity.y);
                }   
            }
        // thoi
        if(a > 10 && a < 15)
        {
            // kiem tra dung tren nen thi di chuyen
            if(ground)
            {
                mybody.velocity = new Vector2(0 , mybody.velocity.y);
            }
        }
        // nhay
        if(a == 80)
        {
            Jumpp();
        }
        // bien su kien cho chan nhau giua att va skill
        // skill1
                // kiem tra trong so hy vong random chay
        if(a == 20)
        {
            // tham so cho a = 20 ma t1 ma du dieu kien t1 >= Max1 -> ton tai  sk1 = true
                  if(att && t1 >= max1)
            {
                mybody.velocity = new Vector2(0 , mybody.velocity.y);
                Skill1();
            }
        }
         // skill 2
        if(a == 30)
        {
             if(t2 >= max2)
            {
                Skill2();
            }
        }
        // skill3
        if(a == 40)
        {
              if(att && t3 >= max3)
            {
                mybody.velocity = new Vector2(0 , mybody.velocity.y);
                Skill3();
            }
        }
        
        }
    }
    // nhay
    public void Jumpp()
    {
        // kiem tra xem nhan vat co dung tren nen khong ,neu jump se nhay theo vat li cua Unity
        if (ground)
        {
          
            mybody.velocity = new Vector2(mybody.velocity.x , jumpHigh);
           
            
        }
        // neu ma kiem tra un dung tren nen thi nhay 
      
        if(doubleJump == false)
        {
         
                mybody.velocity = new Vector2(mybody.velocity.x , jumpHigh);
               doubleJump = true;
            
        }
     
    }
    // danh
    public void Attackk()
    {
        att = true;
        // ma doi vi tri cua nhan vat do ,y la luc nhan ma nhan vat chay theo huong do 
        if(transform.localScale.x > 0)
        {
               mybody.velocity = new Vector2(speed/4,mybody.velocity.y);

        }
        else
        {
            mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);

        }
    }
    // SKILL
    public void Skill1()
    {
        // bo skill 3 ,2 de bien sk1 = ture -> skill1
        if(ground && !hurt && !sk3 && !sk2)
        {
            au3.GetComponent<AudioSource>().Play();
            // gan thoi gian la skill chay
            t1 = 0;
            sk1 = true;
        }
    }
      public void Skill2()
    {
        
        // bo skill 3 ,1 de bien sk2 = ture -> skill2
        if(ground && !hurt && !sk3 && !sk1)
        {
            au3.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }
      public void Skill3()
    {

        // bo skill 1,2 de bien sk3 = true -> Skill3
        if(ground && !hurt && !sk1 && !sk2)
        {
            // am thanh ta tan cong
            ce.GetComponent<AudioSource>().Play();
            // thoi gian de lien tuc cho move 
            t3 = 0; 
            sk3 = true;
        }
    }
// cho chuang ngai vat
private void OnTriggerEnter2D(Collider2D col)
{
    // kiem tra va cham o day -> chuang ngai vat o day la ko di chau dau dc
    if (col.tag == "danh1")
    {
        // am thanh ta bi tan cong
        GetComponent<AudioSource>().Play();

        hurt = true;
        hurt1 = true;

        // 1 in 8 chance of knockdown; otherwise a push away from the hitter at half speed.
        int a = UnityEngine.Random.Range(1, 9);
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

        int b = UnityEngine.Random.Range(1, 9);
        if (b == 1)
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
    //  kiem tra trang thai bi lun xuong 
    if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
    {
        myanim.SetBool("stone" , true);
    }
}
    private void OnTriggerStay2D(Collider2D col) {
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
        //danhdacbiet
        if(col.tag == "len1")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0,3);
        }
        // Rolls again every physics step while overlapping.
        if (col.tag == "cau1")
        {
            hurt = true;
            hurt2 = true;

            int b = UnityEngine.Random.Range(1, 9);
            if (b == 1)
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
