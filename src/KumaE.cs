using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class KumaE : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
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
    public float attTimer;// tốc độ đánh thường
    public float MaxAttTimer;

    public Transform ban;
    public Transform mie;
    public Transform s3;

    public GameObject skil1;//kĩ năng bắn đất
    public GameObject skil2;//kĩ năng quăng cỏ
    public GameObject skil3;//bắn đá

    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;//đếm thời gian để trở về chiêu mặc định
    public float demSkil2;//đếm thời gian để trở về chiêu mặc định
    public float demSkil3;//đếm thời gian để trở về chiêu mặc định

    public float t1;//đếm thời gian giữa chiêu 1
    public float t2;//đếm thời gian giữa chiêu 2
    public float t3;//đếm thời gian giữa chiêu 3

    public float max1;//giới hạn thời gian chiêu 1
    public float max2;//giới hạn thời gian chiêu 2
    public float max3;//giới hạn thời gian chiêu 3

    //bị đánh
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;//tgian đứng lại khi bị đánh,k giật bị chạy
    public float hu2;
    float ht1;
    float ht2;
    public bool die;//bị đánh mạnh bay
    //chết
    public bool chet;

    public float Mau;//máu hiện tại của quái
    public float mauMax;//giới hạn máu

    public float demm;//đếm thời gian để nhân vật đc di chuyển sau khi ra map

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    void Start()
    {
        demm = 0;//đếm thời gian để nhân vật đc di chuyển sau khi ra map
        // An object tagged "pla" must exist at start. Update reads plaa's position every frame.
        plaa = GameObject.FindGameObjectWithTag("pla");
        // Health starts full, so mauMax must be set before play.
        Mau = mauMax;//bắt đầu game set máu hiện tại bằng với giới hạn máu
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        // Movement stays locked for the first 3 seconds. The counter stops once past 3, so it
        // never grows further.
        if (demm < 3)
        {
            demm = demm + Time.deltaTime;
        }

        //-------------------tăng dần thanh %về cầm chiêu--------
        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;

        Aniim();//hàm ani mareion

        // Death is driven by the static HealthEne.Mau, not by this object's Mau field, and nothing
        // in this class sets chet back to false.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt && demm > 3 && !chet && !die && !sk3 && !sk2)//nhân vật còn sống và ko bị đánh, hoặc đánh trúng rồi vẫn ko làm ngưng động tác trước đó
        {
            Movve();//di chuyển đánh đ8
        }

        // Grounded means a 0.1-radius circle at ce overlaps a layer in las.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);//check chạm đất bằng vòng tròn ở chân

        if (transform.position.x > plaa.transform.position.x)//nếu vị trí của nhân vật bỏ qua vách,vượt lên nhân vật
        {
            // A new flip coroutine starts every frame, so the sprite turns toward the player 0.5 s
            // after they cross over, not at once.
            StartCoroutine(XOOay1());//quay trở lại,cho đối thủ âm
        }
        else
        {
            StartCoroutine(XOOay2());
        }

        //-----------nhảy-------------
        if (ground)
        {
            doubleJump = false;
        }
        //-----------đánh-----------------
        if (!hurt && !sk1 && !sk2 && !sk3)//nếu ai ko bị đánh thì đánh ko bị đánh sẽ đánh
        {
            // sightAtt is only refreshed when not hurt and no skill is active. Otherwise it keeps
            // its last value, but Attackk waits until hurt, chet, die and the skill flags are off.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);//nếu tia đụng vào nó sẽ đánh

            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt && !hurt && !chet && !die && !sk1 && !sk2 && !sk3)
        {
            Attackk();//băt đầu bắn phát đầu tiên
        }
        else
        {
            att = false;//hết tầm file đánh thì dùng
        }

        //--------------skill1--------------------
        if (sk1 == true)
        {
            jumpHigh = 0;//bắn chiêu thì k nhảy dc
            demSkil1 = demSkil1 + Time.deltaTime;//hết chiêu sẽ set lại bthg
            // skill1 lasts 2 s. Its burst, 12 shots at 0.5 s then every 0.1 s, ends at 1.6 s,
            // inside that window.
            if (demSkil1 > 2)
            {
                jumpHigh = 12;
                demSkil1 = 0;//sau khi set lại bthg, cái thời gian demskil1 sẽ lại là 0
                sk1 = false;//sau khi set lại bthg, thì sk1 lại là false, để bắt đầu 1 skill mới
            }
        }
        else
        {
            demSkil1 = 0;
        }
        //--------------skill2--------------------
        if (sk2 == true)
        {
            demSkil2 = demSkil2 + Time.deltaTime;//hết chiêu sẽ set lại bthg
            // skill2 blocks Movve for 1 s, with no velocity reset before it starts.
            if (demSkil2 > 1)
            {
                demSkil2 = 0;//sau khi set lại bthg, cái thời gian demskil2 sẽ lại là 0
                sk2 = false;//sau khi set lại bthg, thì sk2 lại là false, để bắt đầu 1 skill mới
            }
        }
        else
        {
            demSkil2 = 0;
        }
        //--------------skill3--------------------
        if (sk3 == true)
        {
            jumpHigh = 0;//bắn chiêu thì k nhảy dc
            demSkil3 = demSkil3 + Time.deltaTime;//hết chiêu sẽ set lại bthg
            // skill3 blocks Movve and jumping for 1.5 s. Its single shot leaves at 0.5 s.
            if (demSkil3 > 1.5f)
            {
                demSkil3 = 0;//sau khi set lại bthg, cái thời gian demskil3 sẽ lại là 0
                sk3 = false;//sau khi set lại bthg, thì sk3 lại là false, để bắt đầu 1 skill mới
            }
        }
        else
        {
            // Whenever sk3 and sk1 are off, this puts jumpHigh back to 12 every frame. jumpHigh is also the
            // upward knockback speed, so a launch during skill3 has no vertical push.
            if (!sk1)
            {
                jumpHigh = 12;
            }
            demSkil3 = 0;
        }

        //--------------hurt1--------------
        if (hurt1 == true)//nếu hurt1 = true-> bị đánh
        {
            // Health drains at 1 per second for hu1 seconds, so one hurt1 costs about hu1 health,
            // e.g. hu1 = 0.5 gives 0.5.
            Mau = Mau - Time.deltaTime;//mỗi giây sẽ bằng máu hiện thời - 1
            HealthEne.TruMau();//hàm với tên TruMau() sẽ chạy
            ht1 = ht1 + Time.deltaTime;//bt s sẽ tăng dần lên
            if (ht1 > hu1)//nếu thời gian t1 lớn hơn thời gian hồi phục này thì . . ..
            {
                // The freeze set in OnTriggerEnter2D is only lifted when a hurt timer finishes.
                // hurt1 and hurt2 can run together. The light timer's end clears hurt and die only
                // if no heavy stun still runs; the heavy timer's end clears them even though the
                // light one keeps draining.
                if (!hurt2)
                {
                    myanim.SetBool("stone", false);
                    die = false;
                    hurt = false;//nén bị đánh thì ko đánh lại dc nữa
                }
                ht1 = 0;
                hurt1 = false;
            }
        }
        //--------------hurt2--------------
        if (hurt2 == true)//nếu )hurt2 = true-> bị đánh
        {
            // Drains 2 per second, so one hurt2 costs about 2 * hu2, e.g. hu2 = 0.75 gives 1.5.
            Mau = Mau - 2 * Time.deltaTime;//mỗi giây sẽ bằng máu hiện thời - 2
            HealthEne.TruNhiuMau();//hàm với tên TruNhiuMau() sẽ chạy
            ht2 = ht2 + Time.deltaTime;//bt s sẽ tăng dần lên
            if (ht2 > hu2)//nếu thời gian t2 lớn hơn thời gian hồi phục này thì . . ..
            {
                myanim.SetBool("stone", false);
                die = false;
                ht2 = 0;
                hurt = false;//nén bị đánh thì ko đánh lại dc nữa
                hurt2 = false;
            }
        }
    }

    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        // ±3.4 is both the facing sign and the sprite size, so both flips must use the same
        // magnitude.
        transform.localScale = new Vector3(-3.4f, 3.4f, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.4f, 3.4f, 1);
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
    void Movve()//di chuyển đánh đ8
    {
        // Random.Range with ints excludes the max, so a is 1..149. Each frame gives 10/149 to run,
        // 4/149 to stop (grounded only), and 1/149 each to jump or try a ready skill. Because it
        // is rolled per frame, these rates depend on frame rate.
        int a = Random.Range(1, 150);//random 1 giá trị bD là 1, kT chạy từ lúc gặp đối thủ
        if (!hurt)//nếu nhân vật ko bị đánh
        {
            if (a >= 1 && a <= 10)//tỉ lệ chạy cao
            {
                // The sign of localScale.x is the facing used everywhere in this class: movement,
                // attack push, projectile mirroring and skill3 direction.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (a > 10 && a < 15 && ground)//tỉ lệ chạy thấp, đứng yên tỉ lệ nhỏ
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)//nếu ra số 80 sẽ nhảy
            {
                Jumpp();
            }
            if (a == 20 && t1 >= max1)//ra số 20 và t1 bằng max1 thì ....
            {
                // Stops horizontally before skill1 and skill3 so the enemy casts in place.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (a == 30 && t2 >= max2)//ra số 30 và t2 bằng max2 thì ....
            {
                Skill2();
            }
            if (a == 40 && t3 >= max3)//ra số 40 và t3 bằng max3 thì ....
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    public void Jumpp()//nhảy
    {
        if (ground == true)//nếu chạm đất
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);//nhảy, mybody.x bằng speed rồi.
        }
        // In the air, one extra jump is allowed until ground contact resets doubleJump.
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    //--đánh--
    public void Attackk()//di chuyển đánh đ8
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            // Attacking creeps forward at a quarter of walking speed in the facing direction.
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    //--diều chỉnh quái bằng máy--//
    public void Skill1()//bắn đất đá
    {
        //--kiểm tra điều kiện--
        if (ground == true && hurt == false && !sk3 && !sk2)//nếu chạm đất, ko bị đánh và ko đang dùng chiêu khác
        {
            t1 = 0;//thời gian ở đầu là 0
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    IEnumerator SKK1()//cho nó đợi rồi bắt đầu đánh
    {
        yield return new WaitForSeconds(0.5f);//thời gian chờ
                                              //--bắt đầu skill1--
                                              //--tạo bản sao---
        GameObject BanClone1 = Instantiate(skil1, ban.transform.position, Quaternion.identity);//tên_nào, vị trí nào, Quaternion.identity)
        // Mirroring uses the facing at the moment of each spawn, so turning mid-burst flips the
        // later shots.
        if (transform.localScale.x < 0)
        {
            float t = BanClone1.transform.localScale.x;//lấy x bằng x hiện tại
            t = -t;//ngược chiều với t cũ
            BanClone1.transform.localScale = new Vector3(t, BanClone1.transform.localScale.y, 1);//thay đổi vị trí dựa vào hiện tại
        }

        //--sau 0.1f-- Sẽ tạo tiếp                                        
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone2 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone2.transform.localScale.x;
            t = -t;
            BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone3 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone3.transform.localScale.x;
            t = -t;
            BanClone3.transform.localScale = new Vector3(t, BanClone3.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone4 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone4.transform.localScale.x;
            t = -t;
            BanClone4.transform.localScale = new Vector3(t, BanClone4.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone5 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone5.transform.localScale.x;
            t = -t;
            BanClone5.transform.localScale = new Vector3(t, BanClone5.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone6 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone6.transform.localScale.x;
            t = -t;
            BanClone6.transform.localScale = new Vector3(t, BanClone6.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone7 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone7.transform.localScale.x;
            t = -t;
            BanClone7.transform.localScale = new Vector3(t, BanClone7.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone8 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone8.transform.localScale.x;
            t = -t;
            BanClone8.transform.localScale = new Vector3(t, BanClone8.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone9 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone9.transform.localScale.x;
            t = -t;
            BanClone9.transform.localScale = new Vector3(t, BanClone9.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone10 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone10.transform.localScale.x;
            t = -t;
            BanClone10.transform.localScale = new Vector3(t, BanClone10.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone11 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone11.transform.localScale.x;
            t = -t;
            BanClone11.transform.localScale = new Vector3(t, BanClone11.transform.localScale.y, 1);
        }
        yield return new WaitForSeconds(0.1f);

        GameObject BanClone12 = Instantiate(skil1, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float t = BanClone12.transform.localScale.x;
            t = -t;
            BanClone12.transform.localScale = new Vector3(t, BanClone12.transform.localScale.y, 1);
        }
    }


        //--diều chỉnh quái bằng máy--//
    public void Skill2()
    {
        //--kiểm tra điều kiện--
        if (ground == true && hurt == false && !sk3 && !sk1)//nếu chạm đất, ko bị đánh và ko đang dùng chiêu khác
        {
            t2 = 0;//thời gian ở đầu là 0
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }

    IEnumerator SKK2()//cho nó đợi rồi bắt đầu đánh
    {
        // Shots spawn at 0.1, 0.3 and 0.5 s. Each is skipped if the enemy is dead or hurt right
        // then. sk2 itself ends after 1 s.
        yield return new WaitForSeconds(0.1f);//thời gian chờ
                                              //--bắt đầu skill2--
        if(!chet && hurt == false)
        {
            Instantiate(skil2, mie.transform.position, Quaternion.identity);
        }
        yield return new WaitForSeconds(0.2f);//thời gian chờ
        if (!chet && hurt == false)
        {
            Instantiate(skil2, mie.transform.position, Quaternion.identity);
        }
        yield return new WaitForSeconds(0.2f);//thời gian chờ
        if (!chet && hurt == false)
        {
            Instantiate(skil2, mie.transform.position, Quaternion.identity);
        }
    }

    public void Skill3()
    {
        //--kiểm tra điều kiện--
        if (ground == true && hurt == false && !sk1 && !sk2)//nếu chạm đất, ko bị đánh và ko đang dùng chiêu khác
        {
            t3 = 0;//thời gian ở đầu là 0
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }

    IEnumerator SKK3()//cho nó đợi rồi bắt đầu đánh
    {
        yield return new WaitForSeconds(0.5f);//thời gian chờ
                                              //--bắt đầu skill3--
        if (!chet)
        {
            GameObject BanC = Instantiate(skil3, s3.transform.position, Quaternion.identity);
            if (transform.localScale.x > 0)
            {
                // The skil3 prefab must carry a Rigidbody2D. The shot flies at 8 units/s in the
                // facing direction.
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(8, 0);
            }
            else
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-8, 0);
            }
        }

    }

    //--bị đánh--//
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")//nếu thích khách bị blader đánh trúng(trigger)
        {
            GetComponent<AudioSource>().Play();
            hurt = true;//bị đánh
            hurt1 = true;
            // Random.Range(1, 9) gives 1..8, so the strong launch (die) happens 1 time in 8.
            // Otherwise the push is half speed with no lift.
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                // Knockback always points away from the collider that hit: the enemy is pushed
                // toward +x when it stands to the right of it.
                if (transform.position.x > col.transform.position.x)//nếu vị trí thích khách lơn hơn vị trí của blader
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);//thích khách bật ra phía sau
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)//nếu vị trí thích khách lơn hơn vị trí của blader
                {
                    mybody.velocity = new Vector2(speed / 2, 0);//thích khách bật ra phía sau
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "cau")//nếu thích khách bị blader đánh trúng(trigger)
        {
            hurt = true;//bị đánh
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)//nếu vị trí thích khách lơn hơn vị trí của blader
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);//thích khách bật ra phía sau
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)//nếu vị trí thích khách lơn hơn vị trí của blader
                {
                    mybody.velocity = new Vector2(speed / 2, 0);//thích khách bật ra phía sau
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }


        //--kĩ năng bị đánh--
        if (col.tag == "box")//nếu thích khách bị blader đánh trúng(trigger)
        {
            hurt = true;//bị đánh
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay")//nếu thích khách bị blader đánh trúng(trigger)
        {
            hurt = true;//bị đánh
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)//nếu vị trí thích khách lơn hơn vị trí của blader
            {
                // "bay" and "kik" always launch, at a fixed horizontal speed of 10 rather than
                // speed.
                mybody.velocity = new Vector2(10, jumpHigh);//thích khách bật ra phía sau
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
        if (col.tag == "kik")//nếu thích khách bị blader đánh trúng(trigger)
        {
            hurt = true;//bị đánh
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)//nếu vị trí thích khách lơn hơn vị trí của blader
            {
                mybody.velocity = new Vector2(10, jumpHigh);//thích khách bật ra phía sau
            }
            else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }

        //--bị đóng băng--
        if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
        {
            myanim.SetBool("stone", true);
        }
    }
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")//nếu thích khách bị blader đánh trúng(trigger)
        {
            // Stay sets the flags again every physics step, so while the enemy overlaps a "box",
            // "giu" or "cau" trigger it keeps being hurt and keeps losing health after each
            // recovery.
            hurt = true;//bị đánh
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu")//nếu thích khách bị blader đánh trúng(trigger)
        {
            hurt = true;//bị đánh
            hurt2 = true;
        }
        if (col.tag == "len")//nếu thích khách bị blader đánh trúng(trigger)
        {
            hurt = true;//bị đánh
            hurt1 = true;
            die = true;
            // Holds the enemy rising at 3 units/s for as long as it stays inside "len".
            mybody.velocity = new Vector2(0, 3 );
        }
        // "cau" is handled in Enter and again in every Stay step, so each step rolls a fresh 1 in
        // 8 for the strong launch.
        if (col.tag == "cau")//nếu thích khách bị blader đánh trúng(trigger)
        {
            hurt = true;//bị đánh
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)//nếu vị trí thích khách lơn hơn vị trí của blader
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);//thích khách bật ra phía sau
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)//nếu vị trí thích khách lơn hơn vị trí của blader
                {
                    mybody.velocity = new Vector2(speed / 2, 0);//thích khách bật ra phía sau
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }
}
