/*
 * Drives a computer-controlled fighter that faces and attacks the object tagged "ene". It reacts
 * to hit tags ending in 1 and reports its stun drain through HealthPla. Each frame, Update
 * advances the warm-up and cooldown clocks and feeds the Animator. Once the three-second warm-up
 * ends and nothing blocks it, Movve picks a random action. Update then turns the fighter toward
 * the target, probes for attack range and counts down skill and stun durations. Skill1 to Skill3
 * start skills that finish in delayed coroutines, and trigger callbacks raise stun flags that
 * Update clears later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HodyyPl : MonoBehaviour {
  Rigidbody2D mybody;
  Animator myanim;
  public GameObject plaa;
  public float speed;
  public float jumpHigh;
  bool R, L;
  public bool ground;
  public bool doubleJump;
  public Transform ce;

  public LayerMask las;

  public bool att;

  public float attTimer;
  public float MaxAttTimer;

  public GameObject dann;

  public Transform[] ban;

  public bool sk1;
  public bool sk2;
  public bool sk3;
  public float demSkil1;
  public float demSkil2;
  public float demSkil3;

  /// <summary>
  /// Cooldown clocks rise every frame without a cap. Movve can start a skill once its clock reaches
  /// max1, max2 or max3, and starting the skill resets that clock to 0.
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
  public float hu1;
  public float hu2;
  float ht1;
  float ht2;

  /// <summary>
  /// die stops Movve until a stun ends. chet is set when HealthPla.Mau falls to zero or below, and
  /// nothing here clears it.
  /// </summary>
  public bool die;
  public bool chet;

  public float Mau;
  public float mauMax;
  public float demm;

  public Transform stat;
  public Transform attt;
  public bool sightAtt;
  public LayerMask mas;
  // Use this for initialization
  void Start () {
    demm = 0;
    plaa = GameObject.FindGameObjectWithTag("ene");
    Mau = mauMax;
    t1 = 0;
    t2 = 0;
    t3 = 0;
    mybody = GetComponent<Rigidbody2D>();
    myanim = GetComponent<Animator>();
  }
	
	// Update is called once per frame
	void Update () {
    // Re-found every frame, so a replaced "ene" object is tracked. While none exists, plaa is
    // null and the facing check below is skipped.
    plaa = GameObject.FindGameObjectWithTag("ene");
    if(demm <3) {
      demm += Time.deltaTime;
    }
   
    t1 += Time.deltaTime;
    t2 += Time.deltaTime;
    t3 += Time.deltaTime;
    // Called before ground is updated further down, so the Animator gets the previous frame's
    // ground value.
    Aniim();
    
    if(HealthPla.Mau <= 0) {
      chet = true;
    }
    // Movve alone drives self-made movement, so under any of these gates, velocity from knockback
    // or a dash carries on untouched.
    if (!hurt) {
      if (demm > 3) {
        if (!chet) {
          if (!die) {
            if (!sk1) {
              if (!sk2) {
                Movve();
              }
            }
          }
        }
      }
    }




    // The fighter is grounded when a collider on layers las is within 0.1 units of ce.
    ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

    // Queues a turn every frame, so facing trails the target by about half a second. An equal x
    // value faces the fighter toward larger x.
    if(plaa != null && transform.position.x > plaa.transform.position.x) {
      StartCoroutine(XOOay1());

    } else if (plaa != null) {
      StartCoroutine(XOOay2());

    }



  
    if (ground) {
      doubleJump = false;
    }
    // Updated only when the fighter is not hurt and no skill is active; in other frames sightAtt
    // keeps its last value.
    if (!hurt) {
      if (!sk1) {
        if (!sk2) {
          if (!sk3) {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
          }
        }
      }
    }



    if (sightAtt == true && !hurt && !chet && !sk3) {
     Attackk();
      
    }




    if (sightAtt == false || hurt || chet || sk3) {
      att = false;
      
    }




    // Update times each skill flag: sk1 ends after 0.5 s, sk2 after 0.7 s and sk3 after 4 s. A
    // counter whose flag is off stays at 0.
    if (sk1) {
      demSkil1 += Time.deltaTime;
      if (demSkil1 > 0.5f) {
        demSkil1 = 0;
        sk1 = false;

      }
    }else {
      demSkil1 = 0;
    }



    if (sk2) {
      demSkil2 += Time.deltaTime;
      if (demSkil2 > 0.7f) {
        demSkil2 = 0;
        sk2 = false;


        
      }
    }else {
      demSkil2 = 0;
    }



    if (sk3) {
      demSkil3 += Time.deltaTime;
      
        if (demSkil3 > 4) {
          // Brings speed down from the 20 set in SKK3, always to 10, not to the value speed had
          // before the skill started.
          speed = 10;
        demSkil3 = 0;
        sk3 = false;


        
      }
    } else {
      demSkil3 = 0;
    }




    // In the light stun, Mau drops 1 per second and HealthPla.TruMau runs every frame. A repeat
    // hit does not reset ht1, so the stun still ends hu1 seconds after it first began.
    if(hurt1) {
      Mau -= Time.deltaTime;
      HealthPla.TruMau();
      ht1 += Time.deltaTime;
      if(ht1 > hu1) {
        if (!hurt2) {
          myanim.SetBool("stone", false);
          die = false;
          hurt = false;
        }
        ht1 = 0;
        hurt1 = false;
      }
    }


    // The heavy stun drains twice as fast. Its end clears hurt even while the light stun runs;
    // the light stun's end leaves hurt to a heavy stun that is still running.
    if(hurt2) {
      Mau -= 2* Time.deltaTime;
      HealthPla.TruNhiuMau();
      ht2 += Time.deltaTime;
      if(ht2 > hu2) {
        myanim.SetBool("stone", false);
        die = false;
        ht2 = 0;
        hurt = false;
        hurt2 = false;
      }
    }


  }


  IEnumerator XOOay1() {
    yield return new WaitForSeconds(0.5f);
    if (!sk2)
      transform.localScale = new Vector3(-3.1f, 3.1f, 1);
  }

  IEnumerator XOOay2() {
    yield return new WaitForSeconds(0.5f);
    if (!sk2)
      transform.localScale = new Vector3(3.1f, 3.1f, 1);
  }





  void Aniim() {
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




  /// <summary>
  /// One roll per frame, so action frequency depends on frame rate. Range(1, 110) returns 1 to 109.
  /// A roll of 1 to 10 pushes along the facing, 11 to 14 halts the fighter on the ground, and 80
  /// jumps. Rolls of 20, 30 and 40 try the three skills when their cooldowns allow. At 60 frames a
  /// second, that is about 5.5 pushes a second.
  /// </summary>
  void Movve() {
    int a = UnityEngine.Random.Range(1, 110);

    if (!hurt) {
      if (a >= 1 && a <= 10) {
        if (transform.localScale.x > 0) {
          mybody.velocity = new Vector2(speed, mybody.velocity.y);
        } else {
          mybody.velocity = new Vector2(-speed, mybody.velocity.y);
        }
      }


      if (a > 10 && a < 15) {
        if (ground == true) {
          mybody.velocity = new Vector2(0, mybody.velocity.y);
        }
      }
      if (a == 80) {
        Jumpp();
      }
      if (a == 20) {
        if (t1 >= max1) {
          mybody.velocity = new Vector2(0, mybody.velocity.y);
          Skill1();
        }
      }
      if (a == 30) {
        if (t2 >= max2) {

          Skill2();
        }
      }
      if (a == 40) {
        if (t3 >= max3) {

          Skill3();
        }
      }
    }
  }
  /// <summary>
  /// When grounded, both branches run and set doubleJump, which Update clears while on the ground.
  /// When airborne, one extra jump remains.
  /// </summary>
  public void Jumpp() {
    if (ground) {
      mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
    } 
      if (!doubleJump) {
        mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        doubleJump = true;
      }
    
  }

  /// <summary>
  /// Moves toward the facing side at speed divided by 4, for example 2.5 at speed 10, and leaves
  /// the vertical velocity alone.
  /// </summary>
  public void Attackk() {
    att = true;
    if (transform.localScale.x > 0) {
      mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
    } else {
      mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
    }
  }

  public void Skill1() {
    if (ground ) {
      if (!hurt) {
        if (!sk3) {
          if (!sk2) {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
          }
        }
      }
    }
  }

  /// <summary>
  /// Waits 0.4 s, then, if hurt, die and chet are all still false, spawns three dann copies at
  /// ban[0], ban[1] and ban[2]. Each copy's x scale is flipped when the fighter faces smaller x.
  /// </summary>
  IEnumerator SKK1() {
    yield return new WaitForSeconds(0.4f);
    if (!hurt) {
      if (!die) {
        if (!chet) {
          
        GameObject BanClone = Instantiate(dann, ban[0].transform.position, Quaternion.identity);
          if (transform.localScale.x < 0) {
            float t = BanClone.transform.localScale.x;
            t = -t;
            BanClone.transform.localScale = new Vector3(t, BanClone.transform.localScale.y, 1);
          }
          GameObject BanClone1 = Instantiate(dann, ban[1].transform.position, Quaternion.identity);
          if (transform.localScale.x < 0) {
            float t = BanClone1.transform.localScale.x;
            t = -t;
            BanClone1.transform.localScale = new Vector3(t, BanClone1.transform.localScale.y, 1);
          }
          
          GameObject BanClone2 = Instantiate(dann, ban[2].transform.position,Quaternion.identity);
          if (transform.localScale.x < 0) {
            float t = BanClone2.transform.localScale.x;
            t = -t;
            BanClone2.transform.localScale = new Vector3(t, BanClone2.transform.localScale.y, 1);
          }
        }
      }
    }
  }




  public void Skill2() {

    if (ground ) {
      if (!hurt) {
        if (!sk3) {
          if (!sk1) {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t2 = 0;

            sk2 = true;
            StartCoroutine(SKK2());
          }
        }
      }
    }
  }
    /// <summary>
    /// After 0.3 s, sets a dash of three times speed along the facing and zeroes vertical velocity;
    /// for speed 10 that is 30.
    /// </summary>
    IEnumerator SKK2() {
      yield return new WaitForSeconds(0.3f);
    if (transform.localScale.x > 0) {
      mybody.velocity = new Vector2(speed*3, 0);
    } else {
      mybody.velocity = new Vector2(-speed*3, 0);
    }
  }


  public void Skill3() {
    if (ground ) {
      if (!hurt) {
        if (!sk2) {
          if (!sk1) {
            ce.gameObject.GetComponent<AudioSource>().Play();
            t3 = 0;

            sk3 = true;
            StartCoroutine(SKK3());
          }
        }
      }
    }
  }

  /// <summary>
  /// Dashes like SKK2, then sets speed to 20, so Movve and Attackk move faster for the rest of
  /// sk3's four seconds.
  /// </summary>
  IEnumerator SKK3() {
    yield return new WaitForSeconds(0.3f);
    if (transform.localScale.x > 0) {
      mybody.velocity = new Vector2(speed*3, 0);
    } else {
      mybody.velocity = new Vector2(-speed*3, 0);
    }
    speed = 20;
  }



  /// <summary>
  /// Knockback direction comes from comparing x positions, so the fighter moves away from the
  /// collider. Equal x values send it toward smaller x.
  /// </summary>
  void OnTriggerEnter2D(Collider2D col) {
    if(col.tag == "danh1") {
      GetComponent<AudioSource>().Play();
      hurt = true;
      hurt1 = true;
      // Range(1, 9) returns 1 to 8, so one hit in eight sets die and launches the fighter with
      // speed and jumpHigh. Other hits slide it at half speed.
      int a = UnityEngine.Random.Range(1, 9);
      if(a == 1) {
        die = true;
        if (transform.position.x > col.transform.position.x) {
          mybody.velocity = new Vector2(speed, jumpHigh);
        } else {
          mybody.velocity = new Vector2(-speed, jumpHigh);
        }
      }else {
        if (transform.position.x > col.transform.position.x) {
          mybody.velocity = new Vector2(speed / 2, 0);
        } else {
          mybody.velocity = new Vector2(-speed / 2, 0);
        }
      }



    }




    if (col.tag == "cau1") {
      hurt = true;
      hurt2 = true;
      int a = UnityEngine.Random.Range(1, 9);
      if (a == 1) {
        die = true;
        if (transform.position.x > col.transform.position.x) {
          mybody.velocity = new Vector2(speed, jumpHigh);
        } else {
          mybody.velocity = new Vector2(-speed, jumpHigh);
        }
      } else {
        if (transform.position.x > col.transform.position.x) {
          mybody.velocity = new Vector2(speed / 2, 0);
        } else {
          mybody.velocity = new Vector2(-speed / 2, 0);
        }
      }



    }


    if (col.tag == "box1") {
      hurt = true;
      hurt2 = true;
      die = true;
    }
    if (col.tag == "bay1") {
      hurt = true;
      hurt1 = true;
      die = true;
      if(transform.position.x > col.transform.position.x) {

      mybody.velocity = new Vector2(10, jumpHigh);
      } else {

        mybody.velocity = new Vector2(-10, jumpHigh);
      }
    }

    if (col.tag == "kik1") {
      hurt = true;
      hurt2 = true;
      die = true;
      if (transform.position.x > col.transform.position.x) {

        mybody.velocity = new Vector2(10, jumpHigh);
      } else {

        mybody.velocity = new Vector2(-10, jumpHigh);
      }
    }





    // Triggers without a SpriteRenderer are skipped here.
    if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone") {
      myanim.SetBool("stone", true);
    }

  }

  /// <summary>
  /// Called each physics step during an overlap, so these tags re-raise stun flags repeatedly, and
  /// the cau1 tag rolls its launch chance again each step.
  /// </summary>
  void OnTriggerStay2D(Collider2D col) {
    if (col.tag == "box1") {
      hurt = true;
      hurt2 =true;
      die = true;
    }
    if (col.tag == "giu1") {
      hurt = true;
      hurt2 = true;

    }
    // Keeps x velocity at 0 and lifts the fighter at 3 for the whole overlap.
    if (col.tag == "len1") {
      hurt = true;
      hurt1 = true;
      die = true;

      mybody.velocity = new Vector2(0, 3);
    }

    if (col.tag == "cau1") {
      hurt = true;
      hurt2 = true;
      int a = UnityEngine.Random.Range(1, 9);
      if (a == 1) {
        die = true;
        if (transform.position.x > col.transform.position.x) {
          mybody.velocity = new Vector2(speed, jumpHigh);
        } else {
          mybody.velocity = new Vector2(-speed, jumpHigh);
        }
      } else {
        if (transform.position.x > col.transform.position.x) {
          mybody.velocity = new Vector2(speed / 2, 0);
        } else {
          mybody.velocity = new Vector2(-speed / 2, 0);
        }
      }



    }
  }



}
