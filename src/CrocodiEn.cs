/*
 * Runs a fighter that acts on its own and turns to face the object tagged "pla". Each frame,
 * Update ticks a start-up delay and three skill cooldowns, probes the ground and a sight line, and
 * then lets Movve roll a random walk, stop, jump or skill, but only while the fighter is not hurt,
 * down or chet. The trigger callbacks set the hurt, hurt1, hurt2 and die flags and a knockback
 * velocity. Update then drains Mau and calls HealthEne while those phases last, and clears them on
 * timers. Aniim copies every flag into Animator parameters each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs a Rigidbody2D and an Animator on the same object, which Start caches, and an AudioSource
/// for the "danh" hit sound.
/// </summary>
public class CrocodiEn : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;


    /// <summary>
    /// Start finds the facing target once by the "pla" tag, and Update dereferences it with no
    /// check, so it must exist when Start runs.
    /// </summary>
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground probe point: a circle of radius 0.1 here, tested against las, sets ground, and skill
    /// projectiles spawn at its x.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject skil2;
    public GameObject skil3;
    /// <summary>
    /// While sk1 is true, Update forces speed and jumpHigh to 0; demSkil1 times the freeze and ends
    /// it after one second.
    /// </summary>
    public bool sk1;
    public float demSkil1;

    /// <summary>
    /// Seconds since each skill last fired; Movve allows skill n only once tn has reached maxn.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt blocks movement, attack and skills; hurt1 and hurt2 are the two timed damage phases,
    /// lasting hu1 and hu2 seconds.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die is a knocked-down state that the hurt timers clear; chet is set from HealthEne.Mau and
    /// nothing here clears it.
    /// </summary>
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;

    /// <summary>
    /// Start-up delay in seconds; Movve is called only after it passes 3.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform attt;

    public bool sightAtt;
    public LayerMask mas;

    void Start () {
    demm=0;
    plaa=GameObject.FindGameObjectWithTag("pla");
    Mau=mauMax;
     t1=0;
     t2=0;
     t3=0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        
    }
	
	// Update is called once per frame
	void Update () {
        // demm stops growing once it reaches 3, so it ends just past it: 2.99 plus a 0.02 frame
        // gives 3.01 and unlocks movement.
        if (demm<3)
        {
            demm+=Time.deltaTime;
        }
        t1+=Time.deltaTime;
        t2+=Time.deltaTime;
        t3+=Time.deltaTime;
        Aniim();
        // Uses the static HealthEne.Mau, not this object's Mau, to decide chet.
        if (HealthEne.Mau<=0)
        {
            chet=true;
        }
        if (!hurt&&demm>3&&!chet&&!die)
        {
            Movve();
        }
        ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
        // A new coroutine starts on every frame and each one applies its flip 0.5 s later, so
        // facing trails the target by half a second.
        if (transform.position.x>plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }else
        {
            StartCoroutine(XOOay2());
        }
        // Standing on ground re-arms the extra jump that Jumpp spends.
        if (ground)
        {
            doubleJump=false;
        }
        // The sight line is cast again only when the fighter is not hurt and not in skill 1;
        // otherwise sightAtt keeps its last value.
        if (!hurt&&!sk1)
        {
              Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
        sightAtt=Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
        }

        if (sightAtt && !hurt && !chet)
        {
            Attackk();
        }else
        {
            att=false;
        }
          // This runs after Movve, so Movve used last frame's speed. Leaving skill 1 writes the
          // fixed 10 and 12 every frame, which overrides any values set in the Inspector.
          if (sk1)
        {
            speed=0;
            jumpHigh=0;
            demSkil1+=Time.deltaTime;
            if (demSkil1>1)
            {
                demSkil1=0;
                sk1=false;
            }
        }else
        {
            speed=10;
            jumpHigh=12;
            demSkil1=0;


        }
          // Drains 1 Mau per second for hu1 seconds. At the end it releases hurt, die and the
          // stone pose only if hurt2 is not also running, so the hurt2 phase decides when recovery
          // happens.
          if (hurt1)
        {

            Mau-=Time.deltaTime;
            HealthEne.TruMau();
            ht1+=Time.deltaTime;
            if (ht1>hu1)
            {
                if (!hurt2)
                {
                    myanim.SetBool("stone",false);
                    die=false;
                    hurt=false;
                }
                ht1=0;
                hurt1=false;
            }


        }
           // Drains 2 Mau per second; when it ends it clears hurt and die whatever state hurt1 is
           // in.
           if (hurt2)
        {

            Mau-=2*Time.deltaTime;
            HealthEne.TruNhiuMau();
            ht2+=Time.deltaTime;
            if (ht2>hu2)
            {
                myanim.SetBool("stone",false);
                die=false;
                ht2=0;
                hurt=false;
                hurt2=false;
            }


        }
    }

    /// <summary>
    /// Faces left by making the x scale negative; Movve, Attackk and the skill spawns all read the
    /// sign of that scale as the direction.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale=new Vector3(-3.4f,3.4f,1);
        
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale=new Vector3(3.4f,3.4f,1);
        
    }
    /// <summary>
    /// Pushes the state flags and the absolute horizontal speed into the Animator, whose
    /// transitions depend on these parameter names.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground",ground);
        myanim.SetBool("att",att);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("hurt",hurt);
        myanim.SetBool("die",die);
        myanim.SetBool("chet",chet);
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }
    //di chuyen
    void Movve()
    {
        // Integer Random.Range excludes the upper bound, so a is 1 to 149. Values 1 to 10 walk
        // forward, 11 to 14 stop on ground, 20, 30 and 40 try skills 1 to 3, 80 jumps, and any
        // other value leaves velocity alone. At 60 frames a second, a walk roll comes about four
        // times a second.
        int a =Random.Range(1,150);

        if (!hurt)
        {
         if (a>=1&&a<=10)
        {
          
            if (transform.localScale.x>0)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }else 
              mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        }
        if (a>10&&a<15&&ground)
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
        }
        if (a==80)
        {
            Jumpp();
        }
        // Velocity is zeroed before Skill1 checks its own conditions, so a failed attempt still
        // stops the walk.
        if (a==20&&t1>=max1)
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            Skill1();
        }
        if (a==30&&t2>=max2)
        {
            Skill2();
        }
        if (a==40&&t3>=max3)
        {
               mybody.velocity = new Vector2(0, mybody.velocity.y);
            Skill3();
        }
        }
        

    }
    //nhay 2lan
    public void Jumpp()
    {
        // From the ground both branches run: each sets the same upward speed and doubleJump is
        // spent. In the air a jump happens only while doubleJump is still false, as after walking
        // off a ledge.
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    //tan cong thuong
    public void Attackk()
    {
           // Creeps forward at a quarter of speed during the attack, which is 2.5 at the default
           // of 10.
           att=true;
            if (transform.localScale.x>0)
            {
                mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
            }else 
              mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
    
    }
    //skil1
    public void Skill1()
    {
        // Only starts the state; the one-second freeze of speed and jumpHigh happens in Update.
        if (ground&&!hurt)
        {
            
            t1=0;
            sk1=true;
        }
    }
    //skil2
    public void Skill2()
    {
        // Resets the cooldown when the skill starts, so the 0.2 s wait in SKK2 is part of the
        // cooldown time.
        if (ground&&!hurt&&!sk1)
        {
            t2=0;
        myanim.SetTrigger("skil2");
        StartCoroutine(SKK2());
        }
       
        
    }
    IEnumerator SKK2()
    {
        // Spawns only if the fighter is still not hurt, down or chet after the wait. The clone
        // takes ce's x but the prefab's own y and z, and its x scale is mirrored when this object
        // faces left.
        yield return new WaitForSeconds(.2f);
        if (!hurt&&!die&&!chet)
        {
             GameObject BanClone2 = (GameObject)Instantiate(skil2,new Vector3(ce.transform.position.x,skil2.transform.position.y,skil2.transform.position.z),Quaternion.identity);
                    
        if (transform.localScale.x<0) 
        
        {
            var ay = BanClone2.transform.localScale.x;
                        ay=-ay;
                        BanClone2.transform.localScale=new Vector3(ay,BanClone2.transform.localScale.y,1);
        }
        }
        
    }
    //skil3
    public void Skill3()
    {
        if (ground&&!hurt&&!sk1)
        {
              t3=0;
        // Skill 3 fires the same "skil2" animator trigger as skill 2.
        myanim.SetTrigger("skil2");

        StartCoroutine(SKK3());
        }
      
        
    }
    IEnumerator SKK3()
    {
        // Spawns up to three skil3 clones at 0.2, 0.7 and 1.2 s, and checks the state again before
        // each one, so a hit in the middle of the volley cancels only the rest.
        yield return new WaitForSeconds(.2f);
         if (!hurt&&!die&&!chet)
        {
              GameObject BanClone2 = (GameObject)Instantiate(skil3,new Vector3(ce.transform.position.x,skil3.transform.position.y,skil3.transform.position.z),Quaternion.identity);
                    
        if (transform.localScale.x<0) 
        
        {
            var ay = BanClone2.transform.localScale.x;
                        ay=-ay;
                        BanClone2.transform.localScale=new Vector3(ay,BanClone2.transform.localScale.y,1);
        }
        }
       
         yield return new WaitForSeconds(.5f);
         if (!hurt&&!die&&!chet)
        {
            GameObject BanClone2 = (GameObject)Instantiate(skil3,new Vector3(ce.transform.position.x,skil3.transform.position.y,skil3.transform.position.z),Quaternion.identity);
                    
        if (transform.localScale.x<0) 
        
        {
            var ay = BanClone2.transform.localScale.x;
                        ay=-ay;
                        BanClone2.transform.localScale=new Vector3(ay,BanClone2.transform.localScale.y,1);
        }
        }
         yield return new WaitForSeconds(.5f);
          if (!hurt&&!die&&!chet)
        {
            GameObject BanClone2 = (GameObject)Instantiate(skil3,new Vector3(ce.transform.position.x,skil3.transform.position.y,skil3.transform.position.z),Quaternion.identity);
                    
        if (transform.localScale.x<0) 
        
        {
            var ay = BanClone2.transform.localScale.x;
                        ay=-ay;
                        BanClone2.transform.localScale=new Vector3(ay,BanClone2.transform.localScale.y,1);
        }
        }

        
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // Random.Range(1,9) gives 1 to 8, so one hit in eight sets die and throws the body away
        // from the collider at speed and jumpHigh; otherwise it slides away at half speed. Both
        // use the current speed, which is 0 during skill 1, so the push is zero then.
        if (col.tag=="danh")
        {
            GetComponent<AudioSource>().Play();
            hurt=true; 
            
            hurt1=true;
                int a=Random.Range(1,9);
                if (a==1)
                {
                    die=true;
                    if (transform.position.x>col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed,jumpHigh);
            }else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            
            
            

                }else
                {
                      if (transform.position.x>col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2,0);
            }else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
                }
            
        }
        // Same roll and push as "danh", but it starts the faster-draining hurt2 phase and plays no
        // sound.
        if (col.tag=="cau")
        {
            hurt=true;
            hurt2=true;
             int a=Random.Range(1,9);
                if (a==1)
                {
                    die=true;
                    if (transform.position.x>col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed,jumpHigh);
            }else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            
            
            

                }else
                {
                      if (transform.position.x>col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2,0);
            }else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
                }
            
        }

        // Knocks down with no push; velocity is left as it was.
        if (col.tag=="box")
        {
            hurt=true;
            hurt2=true;
            die=true;
        }
        // Uses a fixed sideways push of 10, but the vertical part still uses jumpHigh, which is 0
        // during skill 1.
        if (col.tag=="bay")
        {
            hurt=true;
            hurt1=true;
            die=true;
            if (transform.position.x>col.transform.position.x)
            {
                mybody.velocity = new Vector2(10,jumpHigh);
            }else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
        if (col.tag=="kik")
        {
            hurt=true;
            hurt2=true;
            die=true;

             if (transform.position.x>col.transform.position.x)
            {
                mybody.velocity = new Vector2(10,jumpHigh);
            }else
            {
                mybody.velocity = new Vector2(-10, jumpHigh);
            }
        }
          // Any collider on the "stone" sorting layer sets the stone pose; only the end of a hurt
          // phase in Update clears it.
          if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName=="stone")
        {
           myanim.SetBool("stone",true);
        }
        
    }
    /// <summary>
    /// Runs on each physics step while the colliders overlap, so these flags are set again for the
    /// whole contact, and a hurt phase that times out mid-contact starts again on the next step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag=="box")
        {
            hurt=true;
            hurt2=true;
            die=true;
        }
        if (col.tag=="giu")
        {
            hurt=true;
            hurt2=true;
        }
         // Holds the body rising slowly at 3 units per second for as long as it touches the
         // collider.
         if (col.tag=="len")
        {
            hurt=true;
            hurt1=true;
            die=true;
            mybody.velocity = new Vector2(0,3);
        }
         // The one-in-eight roll repeats on every step of contact: after 10 steps the chance of
         // still standing is (7/8)^10, about 26%.
         if (col.tag=="cau")
        {
            hurt=true;
            hurt2=true;
             int a=Random.Range(1,9);
                if (a==1)
                {
                    die=true;
                    if (transform.position.x>col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed,jumpHigh);
            }else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
            
            
            

                }else
                {
                      if (transform.position.x>col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2,0);
            }else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
                }
            
        }
        
    }
}
