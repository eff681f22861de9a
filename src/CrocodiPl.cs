/*
 * Runs a fighter that acts on its own and faces the object tagged "ene", which it looks up again
 * on every frame. Update ticks a start-up delay and skill cooldowns, probes the ground and a sight
 * line, and lets Movve pick random actions while the fighter is free to move. The trigger
 * callbacks react to tags ending in "1" by setting the hurt, hurt1, hurt2 and die flags and a
 * knockback. Update then drains Mau, calls HealthPla and clears the phases on timers. Aniim copies
 * the flags into the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs a Rigidbody2D and an Animator, which Start caches, plus an AudioSource for the "danh1" hit
/// sound.
/// </summary>
public class CrocodiPl : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;


    /// <summary>
    /// Facing target; it is replaced on every frame by a tag lookup and is null whenever no "ene"
    /// object exists.
    /// </summary>
    public GameObject plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground probe point, tested with a circle of radius 0.1 against las; the x of skill spawns
    /// also comes from here.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject skil2;
    public GameObject skil3;
    /// <summary>
    /// While set, speed and jumpHigh are held at 0; demSkil1 counts up to one second, and then sk1
    /// ends.
    /// </summary>
    public bool sk1;
    public float demSkil1;

    /// <summary>
    /// Cooldown clocks; skill n may fire only once tn reaches maxn, and firing resets tn to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt gates every action; hurt1 lasts hu1 seconds at 1 Mau per second, and hurt2 lasts hu2
    /// seconds at 2 Mau per second.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die is a temporary knockdown; chet follows HealthPla.Mau reaching zero and nothing here
    /// resets it.
    /// </summary>
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;

    /// <summary>
    /// Seconds since start; no movement happens until this passes 3.
    /// </summary>
    public float demm;
    public Transform stat;
    public Transform attt;

    public bool sightAtt;
    public LayerMask mas;

    void Start () {
    demm=0;
    plaa=GameObject.FindGameObjectWithTag("ene");
    Mau=mauMax;
     t1=0;
     t2=0;
     t3=0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        
    }
	
	// Update is called once per frame
	void Update () {
        // Looking the target up every frame picks up a replaced target, and gives null when none
        // is left.
        plaa=GameObject.FindGameObjectWithTag("ene");
   
        if (demm<3)
        {
            // Growth stops at 3, so demm settles just above it, for example 2.98 plus 0.03 gives
            // 3.01.
            demm+=Time.deltaTime;
        }
        t1+=Time.deltaTime;
        t2+=Time.deltaTime;
        t3+=Time.deltaTime;
        Aniim();
        // Decides chet from the static HealthPla.Mau, not this object's Mau.
        if (HealthPla.Mau<=0)
        {
            chet=true;
        }
        if (!hurt&&demm>3&&!chet&&!die)
        {
            Movve();
        }
        ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
        // With no target, neither flip starts, so the fighter keeps its last facing. Otherwise
        // each frame queues a flip that lands 0.5 s later.
        if (plaa != null && transform.position.x>plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }
        // Touching ground restores the jump that Jumpp uses up.
        if (ground)
        {
            doubleJump=false;
        }
          // Re-cast only outside hurt and skill 1, so during those states sightAtt holds whatever
          // it last found.
          if (!hurt&&!sk1)
        {
              Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
        sightAtt=Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
        }

        // Attacks only with the target in sight and no hurt, die or chet; otherwise att drops so
        // the Animator leaves the attack pose.
        if (sightAtt&&!hurt&&!die&&!chet)
        {
            Attackk();
        }else
        {
            att=false;
        }
        
     
          // Runs after Movve, so speed changes here take effect next frame; outside skill 1 the
          // fixed 10 and 12 replace any Inspector values on every frame.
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
          // After hu1 seconds hurt1 ends, but it frees hurt, die and the stone pose only when
          // hurt2 is not also active.
          if (hurt1)
        {

            Mau-=Time.deltaTime;
            HealthPla.TruMau();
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
           // At the end of hurt2 all hurt state is cleared, even if hurt1 is still counting.
           if (hurt2)
        {

            Mau-=2*Time.deltaTime;
            HealthPla.TruNhiuMau();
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
    /// The sign of the x scale is the facing that walking, attacking and projectile mirroring all
    /// read.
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
    /// The Animator depends on these exact parameter names; speed is sent as an absolute value so
    /// both directions count the same.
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
        // a is 1 to 149 because the integer upper bound is excluded. A roll of 1 to 10 walks
        // forward, 11 to 14 stops if grounded, 20, 30 and 40 try skills 1 to 3, and 80 jumps.
        // About 139 of the 149 values do nothing on their own.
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
        // The stop is applied before Skill1 checks ground and hurt, so even a refused skill halts
        // the walk.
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
        // A grounded jump runs both branches and spends doubleJump at once; in the air a jump
        // succeeds only if doubleJump is still false.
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
           // Slides forward at speed/4, which is 2.5 at the default speed.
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
        // Only marks the state and resets t1; Update applies the one-second freeze.
        if (ground&&!hurt)
        {
            
            t1=0;
            sk1=true;
        }
    }
    //skil2
    public void Skill2()
    {
        // Refused during skill 1, in the air or when hurt; the cooldown restarts before the
        // delayed spawn.
        if (ground&&!hurt&&!sk1)
        {
            t2=0;
        myanim.SetTrigger("skil2");
        StartCoroutine(SKK2());
        }
       
        
    }
    IEnumerator SKK2()
    {
        // After 0.2 s the spawn is skipped if the fighter was hit or downed meanwhile. The clone
        // uses ce's x with the prefab's own y and z, and is mirrored when this object faces left.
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
        // Shares the "skil2" trigger, so skills 2 and 3 play the same animation.
        myanim.SetTrigger("skil2");

        StartCoroutine(SKK3());
        }
      
        
    }
    IEnumerator SKK3()
    {
        // Up to three skil3 shots at 0.2, 0.7 and 1.2 s, each gated by the current state, so a hit
        // stops only the shots still to come.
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
        // One roll in eight (1 to 8) sets die and throws the body at speed and jumpHigh away from
        // the collider; the rest push it at half speed. During skill 1 both values are 0, so no
        // push happens.
        if (col.tag=="danh1")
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
        // Same roll and push as "danh1", but it starts hurt2, which drains twice as fast, and
        // plays no sound.
        if (col.tag=="cau1")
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

        // Downs the fighter without changing its velocity.
        if (col.tag=="box1")
        {
            hurt=true;
            hurt2=true;
            die=true;
        }
        // The sideways push is a fixed 10, but the lift is jumpHigh, which is 0 during skill 1.
        if (col.tag=="bay1")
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
        if (col.tag=="kik1")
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
          // A collider on the "stone" sorting layer sets the stone pose until a hurt phase ends in
          // Update.
          if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName=="stone")
        {
           myanim.SetBool("stone",true);
        }
        
    }
    /// <summary>
    /// Fires on every physics step of the overlap, so these flags are set again throughout the
    /// contact and a phase that expires restarts on the next step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag=="box1")
        {
            hurt=true;
            hurt2=true;
            die=true;
        }
        if (col.tag=="giu1")
        {
            hurt=true;
            hurt2=true;
        }
         // Lifts the body at a steady 3 units per second while in contact.
         if (col.tag=="len1")
        {
            hurt=true;
            hurt1=true;
            die=true;
            mybody.velocity = new Vector2(0,3);
        }
          // The knockdown roll repeats on every step: after 10 steps the body is still standing
          // with chance (7/8)^10, about 26%.
          if (col.tag=="cau1")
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
