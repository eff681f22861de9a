/*
 * Runs a computer-controlled 2D fighter that faces the object tagged "pla", moves and jumps on
 * random rolls, attacks when a linecast from stat to attt hits layer mas, and runs three timed
 * skills. Update is the hub: it advances the timers, pushes flags to the Animator, and ends skills
 * and hurt states when their timers run out. OnTriggerEnter2D and OnTriggerStay2D set the hurt,
 * hurt1, hurt2 and die flags and apply knockback by collider tag. Update then reads those flags to
 * block movement and attacks until the hurt timers clear them.
 */
using UnityEngine;
using System.Collections;

public class ChopEne : MonoBehaviour
{
	private Rigidbody2D mybody;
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
	public float demm;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	
	/// <summary>
	/// Update reads plaa every frame without a null check, so an object tagged "pla" must exist
	/// when Start runs.
	/// </summary>
	void Start (){
		demm = 0;
		plaa = GameObject.FindGameObjectWithTag ("pla");
		Mau = mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	void Update (){
		// demm counts up once and stops just past 3, so Movve stays off for about the first 3
		// seconds.
		if(demm<3){
			demm +=Time.deltaTime;
		}
		// t1 to t3 are cooldowns that Movve compares with max1 to max3; Skill1 to Skill3 reset
		// them to 0 when a skill starts.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		
		Aniim();
		if(HealthEne.Mau<=0){
			chet = true;
		}

		// sk3 also blocks Movve, because the sk3 branch below drives the velocity for the whole
		// skill.
		if(!hurt&&demm>3&&!chet&&!die&&!sk3){
			Movve();
		}
		ground =Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

		// A new coroutine starts every frame, and each one sets the scale 0.5 s later, so facing
		// follows plaa's side with a half-second lag. The sign of localScale.x is the facing
		// direction that every velocity push reads.
		if(transform.position.x > plaa.transform.position.x){
			StartCoroutine(XOOay1());
		}else{
			StartCoroutine(XOOay2());
		}

		if(ground){
			doubleJump = false;
		}
		// During hurt or any skill, sightAtt keeps its last value, but Attackk stays off until
		// these end (and while chet).
		if(!hurt&&!sk1&&!sk2&&!sk3){
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position, mas);
		}
		if (sightAtt && !hurt && !chet && !sk1 && !sk2 && !sk3) {
			Attackk ();
		} else {
			att = false;
		}
		// sk1 and sk2 last 1.5 s. Their counters return to 0 whenever the flag is off, so each use
		// starts timing from zero.
		if(sk1){
			demSkil1 += Time.deltaTime;
			if(demSkil1>1.5f){
				demSkil1 = 0;
				sk1 = false;
			}
		}else{
			demSkil1=0;
		}
		if(sk2){
			demSkil2 += Time.deltaTime;
			if(demSkil2>1.5f){
				demSkil2 = 0;
				sk2 = false;
			}
		}else{
			demSkil2=0;
		}
		// Random.Range(1,10) yields 1..9, so each frame of sk3 has a 1 in 9 chance to play Giap's
		// "attack" state instead of pushing forward. speed is set after the push, so the first sk3
		// frame still moves at 10, and later frames at 4.
		if(sk3){
			int abc = Random.Range(1,10);
			if(abc == 3){
				if(Giap.activeSelf){
					Giap.GetComponent<Animator>().Play("attack");
				}
			}else{
				if(transform.localScale.x>0){
					mybody.velocity = new Vector2(speed, mybody.velocity.y);
				}else{
					mybody.velocity = new Vector2(-speed, mybody.velocity.y);
				}
			}
			// These assignments override any inspector values every frame: speed 4 and jumpHigh 0
			// during sk3, and 10 and 12 otherwise. sk3 ends after 10 s.
			speed = 4;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3>10){
				demSkil3 = 0;
				sk3 = false;
			}
		}else{
			speed = 10;
			jumpHigh =12;
			demSkil3=0;
		}
		// hurt1 drains Mau at 1 per second for hu1 seconds. If hurt2 is still running when hu1
		// ends, clearing hurt, die and stone is left to hurt2.
		if(hurt1){
			Mau -= Time.deltaTime;
			HealthEne.TruMau();
			
			ht1+=Time.deltaTime;
			if(ht1>hu1){
				if (!hurt2) {
					myanim.SetBool("stone",false);
					die=false;
					hurt=false;
				}
				ht1 =0;
				hurt1=false;
			}
		}
		// hurt2 drains Mau at 2 per second and always clears hurt, die and stone when hu2 ends.
		if(hurt2){
			Mau -= 2*Time.deltaTime;
			HealthEne.TruNhiuMau();
			
			ht2+=Time.deltaTime;
			if(ht2>hu2){
				myanim.SetBool("stone",false);
				
				die=false;
				ht2 =0;
				hurt=false;
				hurt2=false;
			}
		}
	}
	IEnumerator XOOay1()
	{
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(-3,3,1);
	}
	IEnumerator XOOay2()
	{
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(3,3,1);
	}
	/// <summary>
	/// Aniim runs before ground is recomputed in Update, so the Animator sees the previous frame's
	/// ground value.
	/// </summary>
	void Aniim(){
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die",die);
		myanim.SetBool("chet",chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
		Giap.GetComponent<Animator>().SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// Random.Range(1,150) gives 1..149. Rolls 1–10 run forward (10 in 149), 11–14 stop if
	/// grounded, 80 jumps, and 20, 30 or 40 try a skill once its cooldown has passed.
	/// </summary>
	void Movve(){
		int dasdf = Random.Range(1,150);
		if(!hurt){
			if(dasdf>=1&&dasdf<=10){
				if(transform.localScale.x>0){
					mybody.velocity = new Vector2(speed, mybody.velocity.y);
				}else{
					mybody.velocity = new Vector2(-speed, mybody.velocity.y);
				}
			}
			if(dasdf>10&&dasdf<15&&ground){
				mybody.velocity = new Vector2(0, mybody.velocity.y);
			}
			if(dasdf == 80){
				Jumpp();
			}
			if(dasdf ==20&& t1>=max1){
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill1();
			}
			if(dasdf == 30&& t2>=max2){
				Skill2();
			}
			if(dasdf == 40&& t3>=max3){
				mybody.velocity = new Vector2(0, mybody.velocity.y);

				Skill3();
			}
		}
	}
	/// <summary>
	/// Jumpp sets the upward velocity if grounded or if doubleJump is clear, then sets doubleJump.
	/// Update clears doubleJump again on any frame that finds ground.
	/// </summary>
	public void Jumpp(){
		if(ground){
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if(!doubleJump){
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump=true;
		}
	}
	/// <summary>
	/// Attackk sets att on every frame the sight holds, and Update clears it otherwise. Meanwhile
	/// the fighter creeps forward at a quarter of speed, for example 10 / 4 = 2.5.
	/// </summary>
	public void Attackk(){
		att = true;
			if(transform.localScale.x > 0){
				mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
			}else{
				mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
			}
	}
	/// <summary>
	/// Skill1 needs ground and no other skill running. After 0.4 s it dashes at 5 × speed with
	/// vertical velocity zeroed, for example 50 when speed is 10.
	/// </summary>
	public void Skill1(){
		if(ground&&!hurt&&!sk3&&!sk2){
			t1=0;
			ce.gameObject.GetComponent<AudioSource>().Play();
			sk1 = true;
			StartCoroutine(SKK1());
		}
	}
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds(0.4f);
		if(transform.localScale.x>0){
			mybody.velocity = new Vector2(speed*5, 0);
		}else{
			mybody.velocity = new Vector2(-speed*5, 0);
		}
	}
	/// <summary>
	/// Skill2 follows the same pattern at 2 × speed, for example 20.
	/// </summary>
	public void Skill2(){
		if(ground&&!hurt&&!sk3&&!sk1){
			t2=0;
			sk2 = true;
			ce.gameObject.GetComponent<AudioSource>().Play();
			StartCoroutine(SKK2());
		}
	}
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.4f);
		if(transform.localScale.x>0){
			mybody.velocity = new Vector2(speed*2, 0);
		}else{
			mybody.velocity = new Vector2(-speed*2, 0);
		}
	}
	/// <summary>
	/// Skill3 only sets sk3; the sk3 branch in Update drives the skill for its 10 s.
	/// </summary>
	public void Skill3(){
		if(ground&&!hurt&&!sk1&&!sk2){
			t3=0;
			sk3 = true;
		}
	}
	
	/// <summary>
	/// Every tag sets hurt plus hurt1 or hurt2. For "danh" and "cau", Random.Range(1,9) gives 1..8,
	/// so 1 in 8 hits also sets die and launches the fighter away at (speed, jumpHigh); the other
	/// hits push away at speed / 2 with no vertical velocity.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col){
		if(col.tag == "danh" ){
			GetComponent<AudioSource>().Play();
			hurt=true;
			hurt1=true;
			int abc = Random.Range(1,9);
			if(abc==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity =new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity =new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity =new Vector2(-speed/2, 0);
				}
			}
			
		}
		if(col.tag == "cau" ){
			hurt=true;
			hurt2=true;
			int abc = Random.Range(1,9);
			if(abc==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity =new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity =new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity =new Vector2(-speed/2, 0);
				}
			}
			
		}
		if(col.tag == "box" ){
			hurt=true;
			hurt2=true;
			die=true;
		}
		// "bay" and "kik" always set die and launch at a fixed 10 horizontally, regardless of
		// speed.
		if(col.tag == "bay" ){
			hurt=true;
			hurt1=true;
			die =true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity= new Vector2(10, jumpHigh);
			}else{
				mybody.velocity =new Vector2(-10, jumpHigh);
			}
		}
		if(col.tag == "kik" ){
			hurt=true;
			hurt2=true;
			die=true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(10, jumpHigh);
			}else{
				mybody.velocity =new Vector2(-10, jumpHigh);
			}
		}
		// Any collider on the "stone" sorting layer sets the stone pose, which stays on until a
		// hurt timer in Update clears it.
		SpriteRenderer colSprite = col.gameObject.GetComponent<SpriteRenderer>();
		if(colSprite != null && colSprite.sortingLayerName == "stone" ){
			myanim.SetBool("stone",true);
		}
	}
	/// <summary>
	/// These run on every physics step while the colliders overlap. "cau" re-rolls each step, and
	/// "len" holds the fighter at an upward velocity of 3. ht1 and ht2 are not reset here, so the
	/// hurt timers keep running.
	/// </summary>
	void OnTriggerStay2D (Collider2D col){
		if(col.tag == "box" ){
			hurt=true;
			hurt2=true;
			die=true;
		}
		if(col.tag == "giu" ){
			hurt=true;
			hurt2=true;
		}
		if(col.tag == "len" ){
			hurt=true;
			hurt1=true;
			die=true;
			mybody.velocity = new Vector2(0, 3);
		}
		if(col.tag == "cau" ){
			hurt=true;
			hurt2=true;
			int abc = Random.Range(1,9);
			if(abc==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity =new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity =new Vector2(-speed, jumpHigh);
				}
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity =new Vector2(-speed/2, 0);
				}
			}
			
		}
	}
}
