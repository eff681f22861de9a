/*
 * Drives a computer-controlled 2D fighter that faces and attacks the object tagged "pla", and
 * reads the static health in HealthEne. Update runs the whole loop each frame. It advances the
 * timers and copies the state flags into the Animator. Once a three-second start delay has passed,
 * and while no skill or hurt state is active, Movve picks a random action. Update then turns
 * toward the target and attacks whenever a linecast from stat to attt hits the mas layers. Trigger
 * callbacks only set the hurt and die flags; Update later counts them down while draining health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GaarPE : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
    public GameObject plaa;

	/// <summary>
	/// Skills overwrite both values: they are zeroed while any skill runs and reset to 10 and 12
	/// when it ends. Inspector values therefore last only until the first skill finishes.
	/// </summary>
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

	public Transform ban;

	/// <summary>
	/// At most one of sk1, sk2 and sk3 can start at a time, because each Skill method refuses to
	/// start while another one is active. t1 to t3 count seconds since the matching skill last
	/// started, and max1 to max3 are their cooldowns.
	/// </summary>
	public bool sk1, sk2, sk3;
	public GameObject Dan;
	public float demSkil1, demSkil2, demSkil3;
	public float t1, t2, t3, max1, max2, max3;

	/// <summary>
	/// hurt blocks movement, sight updates, attacks and skills. hurt1 runs its own countdown (ht1
	/// against hu1), and hurt2 runs another (ht2 against hu2).
	/// </summary>
	public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
	private float ht1, ht2;

	public bool die, chet;
	public float Mau, mauMax,demm;

    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

	// Use this for initialization
	void Start () {
		demm = 0f;
        plaa = GameObject.FindGameObjectWithTag("pla");
        Mau = mauMax;
		t1=0;
		t2=0;
		t3=0;
		mybody=GetComponent<Rigidbody2D>();
			myanim=GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// demm stops growing once it reaches 3, and Movve waits until it is above 3, so there is a
		// start delay of about three seconds.
		if(demm<3f){
			demm = demm + Time.deltaTime;
		}
		t1 = t1 + Time.deltaTime;
		t2 = t2 + Time.deltaTime;
		t3 = t3 + Time.deltaTime;
		Aniim();
		// Nothing in this class clears chet, so once health reaches zero, movement and attacks
		// stop for good.
		if(HealthEne.Mau <=0){
			chet = true;
		}
		if(hurt==false&&demm>3f&&chet==false&&die==false&&sk3==false&&sk1==false&&sk2==false){
			Movve();
		}
		// ground is sampled after Movve has run, so Movve and Jumpp act on the previous frame's
		// value.
		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);

		// Every frame starts a fresh coroutine that applies the facing half a second later.
		// Turning therefore lags the target by 0.5 s, and the most recently started coroutine
		// decides the final scale.
		if(transform.position.x>plaa.transform.position.x){
			StartCoroutine(XOOay1());
		}
		else {
			StartCoroutine(XOOay2());
		}	
		if(ground){
			doubleJump = false;
		}
        // While hurt or during a skill, sightAtt keeps its last value instead of being re-tested.
        if(hurt==false && sk1==false && sk2 == false&& sk3==false) {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt && hurt == false && chet == false) {
            Attackk();
        } else {
            att = false;
        }
        // Example: at 60 fps demSkil1 passes 1 after about 61 frames. Speed and jump are then
        // restored, and sk1 clears.
        if(sk1){
			speed = 0;
			jumpHigh = 0;
			demSkil1 = demSkil1 + Time.deltaTime;
			if(demSkil1 >1f){
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else{
			demSkil1 = 0;
		}
		if(sk2){
			speed = 0;
			jumpHigh = 0;
			demSkil2 = demSkil2 + Time.deltaTime;
			if(demSkil2 >1.5f){
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else{
			demSkil2 = 0;
		}
		if(sk3){
			speed = 0;
			jumpHigh = 0;
			demSkil3 = demSkil3 + Time.deltaTime;
			if(demSkil3 >1.5f){
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else{
			demSkil3 = 0;
		}
		// This drains Mau at 1 per second and calls HealthEne.TruMau every frame until ht1 exceeds
		// hu1. If hurt2 is still running, clearing hurt, die and stone is left to hurt2's own
		// ending.
		if(hurt1){
			Mau = Mau - Time.deltaTime;
			HealthEne.TruMau();
			ht1 = ht1 + Time.deltaTime;
			if(ht1 > hu1){
				if (!hurt2) {
					myanim.SetBool("stone",false);
					die = false;
					hurt = false;
				}
				ht1 = 0;
				hurt1 = false;
			}
		}
		// Drains at twice hurt1's rate and always clears hurt, die and stone when its hu2 window
		// ends.
		if(hurt2){
			Mau = Mau - 2*Time.deltaTime;
			HealthEne.TruNhiuMau();
			ht2 = ht2 + Time.deltaTime;
			if(ht2 > hu2){
				myanim.SetBool("stone",false);
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}

	}
	IEnumerator XOOay1(){
		yield return new WaitForSeconds(.5f);
		transform.localScale = new Vector3(-3.2f,3.2f,1f);
	}
	IEnumerator XOOay2(){
		yield return new WaitForSeconds(.5f);
		transform.localScale = new Vector3(3.2f,3.2f,1f);
	}
	void Aniim(){
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die", die);
		myanim.SetBool("chet", chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}
	void Movve(){
		// Integer Random.Range excludes the upper bound, so a is 1 to 99. Values 1 to 10 walk
		// toward the facing direction, and 11 to 14 stop the walk when grounded. 80 jumps, while
		// 20, 30 and 40 try a skill only if that skill's cooldown has elapsed.
		int a = Random.Range(1,100);
		if(hurt==false){
			if(a>=1&&a<=10){
				if(transform.localScale.x > 0){
					mybody.velocity = new Vector2(speed,mybody.velocity.y);
				}
				else{
					mybody.velocity = new Vector2(-speed,mybody.velocity.y);
				}
			}
			if(a>10&&a<15&&ground){
				mybody.velocity = new Vector2(0,mybody.velocity.y);
			}
			if(a==80){
				Jumpp();
			}
			if(a==20&&t1>=max1){
				mybody.velocity = new Vector2(0,mybody.velocity.y);
				Skill1();
			}
			if(a==30&&t2>=max2){
				Skill2();
			}
			if(a==40&&t3>=max3){
				mybody.velocity = new Vector2(0,mybody.velocity.y);
				Skill3();
			}
		}
	}
	/// <summary>
	/// When grounded, both branches run in one call and doubleJump becomes true. In the air this
	/// allows a single extra jump until Update sees ground again.
	/// </summary>
	public void Jumpp(){
		if(ground){
			mybody.velocity = new Vector2 (mybody.velocity.x,jumpHigh);
		}
		if(doubleJump==false){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// The sign of localScale.x gives the facing, so the attack creeps forward at a quarter of
	/// speed.
	/// </summary>
	public void Attackk(){
		att = true;
		if(transform.localScale.x >0){
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		}
		else{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
		}
	}
	public void Skill1(){
		if(ground&&hurt == false&&sk3==false&&sk2==false){
			ban.GetComponent<AudioSource>().Play();
			t1 = 0;
			sk1 = true;
			StartCoroutine(SKK1());
		}
	}
	/// <summary>
	/// Spawns up to three copies of Dan, at 0.1, 0.3 and 0.5 s after the skill starts. A copy is
	/// skipped if hurt, chet or die is set by then, and its x scale is mirrored when this object
	/// faces left.
	/// </summary>
	IEnumerator SKK1(){
		yield return new WaitForSeconds(.1f);
		if(hurt==false && chet==false && die == false){
			GameObject BanClone = (GameObject) Instantiate(Dan,ban.transform.position,Quaternion.identity);
			if(transform.localScale.x <0){
				float t = BanClone.transform.localScale.x;
				t = -t;
				BanClone.transform.localScale = new Vector3(t,BanClone.transform.localScale.y,1f);
			}
		}
		yield return new WaitForSeconds(.2f);
		if(hurt==false && chet==false && die == false){
			GameObject BanClone = (GameObject) Instantiate(Dan,ban.transform.position,Quaternion.identity);
			if(transform.localScale.x <0){
				float t = BanClone.transform.localScale.x;
				t = -t;
				BanClone.transform.localScale = new Vector3(t,BanClone.transform.localScale.y,1f);
			}
		}
		yield return new WaitForSeconds(.2f);
		if(hurt==false && chet==false && die == false){
			GameObject BanClone = (GameObject) Instantiate(Dan,ban.transform.position,Quaternion.identity);
			if(transform.localScale.x <0){
				float t = BanClone.transform.localScale.x;
				t = -t;
				BanClone.transform.localScale = new Vector3(t,BanClone.transform.localScale.y,1f);
			}
		}
	}
	public void Skill2(){
		if(ground && hurt==false && sk3==false &&sk1==false){
			ce.GetComponent<AudioSource>().Play();
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3(){
		if(ground&&hurt==false&&sk1==false&&sk2==false){
			ce.GetComponent<AudioSource>().Play();
			t3 = 0;
			sk3 = true;
		}
	}
	/// <summary>
	/// Knockback always points away from the collider, with positive x when this object is to its
	/// right. Random.Range(1,9) yields 1 to 8. A roll of 1 (one in eight) sets die and launches at
	/// full speed and jump; any other roll gives a flat half-speed shove.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag=="danh"){
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int a = Random.Range(1,9);
			if(a==1){
				die = true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
		}
		if(col.tag=="cau"){
			hurt = true;
			hurt2= true;
			int a = Random.Range(1,9);
			if(a==1){
				die = true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
		}
		// These tags set die every time, with no random roll.
		if(col.tag=="box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag=="bay"){
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2(speed,jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		if(col.tag=="kik"){
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x>col.transform.position.x){
				mybody.velocity = new Vector2(speed,jumpHigh);
			}
			else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		// Triggers without a SpriteRenderer are skipped here.
		if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone") {
			myanim.SetBool("stone",true);
		}
	}
	/// <summary>
	/// Runs every physics step while the overlap lasts. "cau" rolls the one-in-eight launch again
	/// each step, the other tags keep re-arming the hurt flags, and "len" keeps lifting at a
	/// quarter of jumpHigh.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag=="giu"){
			hurt = true;
			hurt2 = true;
		}
		if(col.tag == "len"){
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2(0,jumpHigh/4);
		}
		if(col.tag=="cau"){
			hurt = true;
			hurt2= true;
			int a = Random.Range(1,9);
			if(a==1){
				die = true;
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed,jumpHigh);
				}
				else{
					mybody.velocity = new Vector2(-speed,jumpHigh);
				}
			}
			else{
				if(transform.position.x>col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				}
				else{
					mybody.velocity = new Vector2(-speed/2,0);
				}
			}
		}
	}
}
