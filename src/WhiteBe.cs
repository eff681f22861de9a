using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Player fighter. Buttons set L and R, and Update applies steering, skill locks and hurt timers
/// each frame.
/// </summary>
public class WhiteBe : MonoBehaviour
{
    // bien chua body besc
    private Rigidbody2D mybody;
    // anim cho nhan vat 
    private Animator myanim;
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
    // am thanh skil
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
    //=======================================
    public bool dinh;
    void Start()
    {
        //mau dang tranh cua thanh 
           //cho gia tri begin cua mau.
         Mau = mauMax;
         
         // Cooldown clocks start at 0, so Control19 keeps the skill buttons hidden until each max
         // has passed.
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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Nothing in this class clears chet once set.
        if(HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is sampled again, so the animator gets last frame's ground
        // value.
        Aniim();
        ground = (bool)Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        //move 
        // khi ma bam nut trai 
        if(hurt == false && dinh == false)
        {
            if (!die)
            {
                if (L)
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
                // Right is applied after left, so if both flags are set the fighter goes right.
                if (R)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
            }
            
        }
        // Landing restores the second jump.
        if (ground)
        {
            doubleJump = false;
        }
        if(att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // While a skill runs, speed and jumpHigh stay at 0, so moves, jumps and knockbacks built
        // on them do nothing. On finishing they are set to 10 and 12, whatever they were before.
        if(sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            // Skill 1 locks for just over 1 second, skill 2 for 1.5 and skill 3 for 2.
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
            // Reset while idle so each cast counts from zero.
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
        // Runs every frame until hu1 seconds pass, calling HealthPla.TruMau once per frame. Ending
        // it also clears die and the stone flag, and clears hurt even if hurt2 is still running.
        if(hurt1)
        {
            HealthPla.TruMau();
            
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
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
   // function dung cho sua animation
   // tham chieu animation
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
    //   bien de move left
    public void Left()
    {
       // During skill 2 the fighter cannot turn or start moving.
       if(sk2 == false)
        {
                 transform.localScale = new Vector3(-3.5f,3.5f,1);
                L = true;
        }
    }
    //    bien de move right 
    public void Right()
    {
       if(sk2 == false)
        {
           transform.localScale = new Vector3(3.5f,3.5f,1);

                R = true;

        }
    }
    // dung bien de thoi khong di chuuyen 
    public void Thooi()
    {
        // Stops horizontal motion but keeps vertical, so a jump in progress continues.
        R = false;
        L = false;
        mybody.velocity = new Vector2(0,mybody.velocity.y);

    }
    // bien thay doi vi tri nhay cua nhan vat
    public void JuMp()
    {
        // kiem tra xem nhan vat co dung tren nen khong ,neu jump se nhay theo vat li cua Unity
        if (ground)
        {
          
            mybody.velocity = new Vector2(mybody.velocity.x , jumpHigh);
           
            
        }
        // neu ma kiem tra un dung tren nen thi nhay 
        if(!ground && !doubleJump)
        {
         
                mybody.velocity = new Vector2(mybody.velocity.x , jumpHigh);
                doubleJump = true;
            
        }
    }
    // bien de doi vi tri nhan vat thanh nung 
    public void ATTACKK()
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
    public void Skill1()
    {
        // bo skill 3 ,2 de bien sk1 = ture ->ính skill1
        if(ground && !hurt && !sk3 && !sk2)
        {
            // am thanh ta Skill1
            au3.GetComponent<AudioSource>().Play();
            // gan thoi gian la skill chay
            t1 = 0;
            sk1 = true;
        }
    }
      public void Skill2()
    {
        if(ground && !hurt && !sk3 && !sk1)
        {
            au3.GetComponent<AudioSource>().Play();
            t2 = 0;
            sk2 = true;
        }
    }
      public void Skill3()
    {
        if(ground && !hurt && !sk1 && !sk2)
        {
            // bo skill 1,2 de bien sk3 = true -> Skill3
            ce.GetComponent<AudioSource>().Play();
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
                     GetComponent<AudioSource>().Play();

                hurt = true;
                hurt1 = true;

                // Integer Random.Range excludes the upper bound, so a runs from 1 to 8. One hit in
                // 8 knocks the fighter down; the rest push it away from the hitter at half speed
                // with no lift.
                int a = Random.Range(1, 9);
                if (a == 1)
                {
                    die = true;
                    // The push always points away from the collider: standing to its right gives
                    // positive x. With speed 10 a knockdown launches at (10, 12).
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
       
      
      
      if(col.tag == "cau1")
      {
            hurt = true;
            hurt2 = true;

            int b = Random.Range(1, 9);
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
        if(col.tag == "box1")
        {
                hurt = true;
                hurt2 = true;
            die = true;
        }
        
        if(col.tag == "bay1")
        {
            hurt = true;
            hurt1 = true;
                die = true;
                 if (transform.position.x > col.transform.position.x)
                {
                    // Fixed horizontal launch of 10, independent of speed.
                    mybody.velocity = new Vector2(10, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10,jumpHigh);
                }
        
        }
        if(col.tag == "kik1")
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
                    mybody.velocity = new Vector2(-10,jumpHigh);
                }
        }
        //  kiem tra trang thai bi lun xuong 
        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone" , true);
        }
    }
    private void OnTriggerStay2D(Collider2D col) {
        // Keeps the fighter down for as long as the overlap lasts.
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
            // Holds a slow upward drift of 3 while inside, independent of speed.
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0,3);
        }
        // Stay fires every physics step while overlapping, so each step rolls a fresh 1 in 8
        // knockdown and sets the knockback velocity again.
        if(col.tag == "cau1")
      {
            hurt = true;
            hurt2 = true;

            int b = Random.Range(1, 9);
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
    // kieem tra nhan vat da nhav den dinh man hinh chua
    private void OnCollisionStay2D(Collision2D col) {
   // A non-wall contact in the same step clears dinh again, so with several contacts the last call
   // decides.
   if (col.gameObject.tag == "wall" && ground == false ) {
       dinh = true;
   }
   else
    {
         dinh = false;
    }
    }
       private void OnCollisionExit2D(Collision2D col)
 {
     if (col.gameObject.tag == "wall")
     {
         dinh = false;
     } 
 }
}
