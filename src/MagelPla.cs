/*
 * Runs a fighter from random rolls in Update: after about three seconds it turns toward the object
 * tagged "ene", attacks while a linecast hits the mas layers, and otherwise each frame may walk,
 * stop, jump or start one of three skills once t1 to t3 reach max1 to max3. Skills hold jumpHigh
 * at zero for fixed times. Trigger callbacks set light or heavy stun flags from the touching
 * object's tag, and Update counts them down while calling HealthPla.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagelPla : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public GameObject plaa;
	public GameObject Giap;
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
	public GameObject skil1;
	public Transform ban;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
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
	public bool die;
	public bool chet;
	public float Mau;
	public float mauMax;
	/// <summary>
	/// Counts from 0 and stops rising once it reaches 3; Movve runs only after it passes 3, so
	/// random moves begin after about three seconds.
	/// </summary>
	public float demm;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
   
    public LayerMask mas;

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
        // Looked up again every frame. The facing check below reads its position when an object
        // tagged "ene" exists.
        plaa = GameObject.FindGameObjectWithTag("ene");
        if (demm<3)
        {
            demm += Time.deltaTime;
        }
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		Aniim();
		// chet is set once the static HealthPla.Mau is zero or below, nothing here clears it, and
		// it blocks Movve and attacks.
		if (HealthPla .Mau <= 0){
			chet = true;
		}
		// Skipped while hurt, knocked down, dead, or during sk1 or sk2; during sk3 the skill block
		// below moves the body instead.
		if(hurt == false && demm>3 && chet == false && die == false && sk1 == false && sk2 == false){
			Movve();
                    }
		// Grounded when a collider on the las layers lies within 0.1 units of ce; Movve above
		// still reads last frame's value.
		ground= Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
        // A new coroutine starts every frame, so facing follows half a second late; with this
        // object right of plaa the x scale turns negative and the moves below head toward -x,
        // toward plaa.
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }
		if(ground){
			doubleJump = false;
		}
      
        // Line of sight is re-tested only when not hurt and no skill runs. Otherwise sightAtt
        // keeps its last value; attacking carries on during a skill, but not while hurt, die or
        // chet is set.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas); 

        }
        // While the sight test holds, Attackk runs every frame, keeping att true and re-setting
        // the lunge; att drops as soon as it fails.
        if (sightAtt && chet == false && die == false && hurt == false)
        {
            Attackk();
        }
        else
        {
            att = false;
        }

		// sk1 ends after 1 s and sk2 after 2 s; at the end jumpHigh becomes 12 whatever its
		// Inspector value.
		if (sk1 == true) {
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f) {
				jumpHigh = 12f;
				demSkil1 = 0;
				sk1 = false;
			}
		}else {
			demSkil1 = 0;
		}
		if(sk2 == true){
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 >2f) {
				jumpHigh = 12f;
				demSkil2 = 0;
				sk2 = false;
			}
		}else {
			demSkil2 = 0;
		}
		// Range(1,10) yields 1 to 9, so about one frame in nine plays the Giap attack and the rest
		// push the body forward.
		if (sk3 == true) {
			int n;
			n = Random.Range (1,10);
			if (n == 3) {
				if (Giap.activeSelf == true) {	
					Giap.GetComponent<Animator> ().Play ("attack");
				}
			} else {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			// Set after the push, so the first sk3 frame still uses the old speed; after 11 s
			// speed returns to a fixed 10.
			speed = 4;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 >11f) {
				speed = 10;
				jumpHigh = 12f;
				demSkil3 = 0;
				sk3 = false;
			}
		}else {
			demSkil3 = 0;
		}
		// hurt1 drains Mau by 1 per second and hurt2 by 2, and HealthPla is called every frame as
		// well. The light timer's end clears hurt and die only if no heavy stun is still running;
		// the heavy timer's end clears them even while the light one runs.
		if (hurt1 == true) {
			Mau -=Time.deltaTime ;
			HealthPla.TruMau ();
			ht1 +=Time.deltaTime;
			if (ht1 > hu1) {
				if (!hurt2) {
					myanim.SetBool ("stone", false);
					die = false;
					hurt = false;
				}
				ht1 = 0;
				hurt1 = false;
			}
		}
		if (hurt2 == true) {
			Mau -=2*Time.deltaTime ;
			HealthPla.TruNhiuMau ();
			ht2 +=Time.deltaTime;
			if (ht2 > hu2) {		
				myanim.SetBool ("stone", false);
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
        transform.localScale = new Vector3(-3.2f, 3.2f, 1f);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3.2f, 3.2f, 1f);
    }
    /// <summary>
    /// Called before this frame's flag changes, so both Animators receive last frame's state and
    /// horizontal speed.
    /// </summary>
    void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
		Giap.GetComponent<Animator> ().SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}
	void Movve(){
		int n;
		// Range(1,150) gives 1 to 149: 1 to 10 walk forward, 11 to 14 stop if grounded, 80 jumps,
		// and 20, 30 or 40 start skill 1, 2 or 3 if its timer is ready.
		n = Random.Range (1,150);

		if (hurt == false) {
			if (n >= 1 && n <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}

			}
			if (n > 10 && n < 15 && ground == true) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if (n == 80) {
				Jumpp ();
			}
			if (n == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (n == 30 && t2 >= max2) {
				Skill2 ();

			}
			if (n == 40 && t3 >= max3) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill3 ();
			}
		}
	}
	/// <summary>
	/// From the ground both branches run, setting the same upward velocity and marking doubleJump
	/// used; in the air only the second can fire.
	/// </summary>
	public void Jumpp(){
			if (ground == true) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			}
			if (doubleJump == false) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
				doubleJump = true;
			}
	}
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Starting resets t1 to 0, so Movve waits for max1 again.
	/// </summary>
	public void Skill1(){
		if (ground == true && hurt == false && sk3 == false && sk2 == false) {
			t1 = 0;
			sk1 = true;
			StartCoroutine (SKK1());
		}

	}
	/// <summary>
	/// Spawns skil1 at ban's x and y with the prefab's own z, unless a hit or death flag was set
	/// during the 0.2 s wait.
	/// </summary>
	IEnumerator SKK1() {
		yield return new WaitForSeconds (0.2f);
		if (hurt == false && die == false && chet == false) {
			Instantiate (skil1, new Vector3 (ban.transform.position.x, ban.transform.position.y, skil1.transform.position.z), Quaternion.identity);
		}
	}
	public void Skill2(){
		if (ground == true && hurt == false && sk3 == false && sk1 == false) {
			t2 = 0;
			sk2 = true;
			ce.gameObject.GetComponent<AudioSource> ().Play ();

		}

	}
	public void Skill3(){
		if (ground == true && hurt == false && sk1 == false && sk2 == false) {
			ce.gameObject.GetComponent<AudioSource> ().Play ();	
			t3 = 0;
			sk3 = true;
		}

	}
	/// <summary>
	/// danh1 and bay1 start the light stun, cau1, box1 and kik1 the heavy one.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh1") {
            GetComponent<AudioSource>().Play();
            hurt = true;
			hurt1 = true;
			int n;
			// Range(1,9) gives 1 to 8: one hit in eight knocks the body up and away at speed and
			// jumpHigh, which is 0 during a skill; otherwise it slides away at half speed.
			n = Random.Range (1, 9);
			if (n==1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "cau1") {
			hurt = true;
			hurt2 = true;
			int n;
			n = Random.Range (1, 9);
			if (n==1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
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
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-10, jumpHigh);
			}
		}
		if (col.tag == "kik1") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-10, jumpHigh);
			}
		}
		// Its sorting layer is checked whatever the tag; colliders without a SpriteRenderer are
		// skipped here. The stone flag is cleared when a hurt timer ends.
		if (col.gameObject.GetComponent<SpriteRenderer> () != null && col.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName == "stone") {
			myanim.SetBool ("stone", true);
		}
	}
	/// <summary>
	/// Runs each physics step of contact, so these tags re-arm their stun once a timer ends, and
	/// cau1 re-rolls its knock-up every step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box1") { 
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu1") {
			hurt = true;
			hurt2 = true;
		}
		if(col.tag=="len1"){
			hurt = true;
			hurt1 = true;
			die = true;
            mybody.velocity = new Vector2(0,3);
        }
		if (col.tag == "cau1") {
			hurt = true;
			hurt2 = true;
			int n;
			n = Random.Range (1, 9);
			if (n==1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		}
}
