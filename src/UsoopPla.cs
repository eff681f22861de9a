/*
 * Runs a second computer-controlled 2D fighter that targets the object tagged "ene" and attacks by
 * spawning prefabs rather than dashing. Update advances the cooldowns, faces the target, fires
 * ATTACKK when a linecast hits layer mas, times out att, and drives the hurt timers that feed
 * HealthPla. Each attack or skill sets an Animator trigger and starts a coroutine. After a 0.5 s
 * wind-up, that coroutine instantiates dan, skil2 or skil3 at ban, ban1 and ban2, mirrored in x
 * when facing left. The trigger callbacks match the tags ending in "1" and set the same hurt, die
 * and knockback flags that Update later clears.
 */
using UnityEngine;
using System.Collections;

public class UsoopPla : MonoBehaviour
{
	private Rigidbody2D mybody;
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
	public float attTimer;
	public float MaxAttTimer;
	public GameObject dan;
	public Transform ban;
	public Transform ban1;
	public Transform ban2;
	public GameObject skil2;
	public GameObject skil3;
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
	
	void Start (){
		demm = 0;
		plaa = GameObject.FindGameObjectWithTag ("ene");
		Mau =mauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	void Update (){
		// plaa is looked up again every frame and may be null. The facing checks below skip it
		// when null, so the last facing is kept.
		plaa = GameObject.FindGameObjectWithTag ("ene");
		if(demm<3){
			demm +=Time.deltaTime;
		}
		// t1 to t3 are cooldowns checked against max1 to max3 in Movve; Skill1 to Skill3 reset
		// them.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		
		Aniim();
		if(HealthPla.Mau<=0){
			chet = true;
		}

		// Unlike the "pla"-facing fighter, no skill flag blocks Movve here; only hurt, the 3 s
		// start delay, chet and die do.
		if(!hurt&&demm>3&&!chet&&!die){
			Movve();
		}
		ground =Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

		if(plaa != null && transform.position.x>plaa.transform.position.x){
			StartCoroutine(XOOay1());
		}else if (plaa != null){
			StartCoroutine(XOOay2());
		}

		if(ground){
			doubleJump = false;
		}
		// sightAtt is refreshed only after the first 3 s and while not hurt; otherwise it keeps
		// its last value.
		if(!hurt&&demm>3){
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position, mas);
		}
		if (sightAtt && !chet && !hurt) {
			ATTACKK ();
		} 
		// att stays true for MaxAttTimer seconds after ATTACKK. While it is set, it blocks further
		// ATTACKK calls, running and jumping in Movve, and Skill1 and Skill2; the skills
		// themselves never set att.
		if(att){
			attTimer += Time.deltaTime;
			if(attTimer>MaxAttTimer){
				attTimer =0;
				att =false;
			}
		}
		// Health routines are called every frame until hu1 or hu2 seconds pass. Then hurt, die and
		// the stone pose are cleared together, but the end of hu1 leaves them set while hurt2 runs.
		if(hurt1){
			HealthPla.TruMau();
			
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
		if(hurt2){
			HealthPla.TruNhiuMau();
			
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
		transform.localScale = new Vector3(-3.1F,3.1f,1);
	}
	IEnumerator XOOay2()
	{
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(3.1F,3.1f,1);
	}
	/// <summary>
	/// Attacks and skills drive the Animator through triggers, so only state flags and speed are
	/// pushed here.
	/// </summary>
	void Aniim(){
		myanim.SetBool("ground",ground);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die",die);
		myanim.SetBool("chet",chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// Random.Range(1,150) gives 1..149. Rolls 1–10 run forward, 11–14 attack if grounded, 70
	/// jumps, and 20, 30 or 40 try a skill once its cooldown has passed.
	/// </summary>
	void Movve(){
		int dasdf = Random.Range(1,150);
		if(!hurt){
			if(dasdf>=1&&dasdf<=10&&!att){
				if(transform.localScale.x>0){
					mybody.velocity = new Vector2(speed, mybody.velocity.y);
				}else{
					mybody.velocity = new Vector2(-speed, mybody.velocity.y);
				}
			}
			if(dasdf>10&&dasdf<15&&ground){
				ATTACKK();
			}
			if(dasdf == 70&&!att){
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
	/// Jumpp sets the upward velocity when grounded or when doubleJump is clear, then sets
	/// doubleJump. Update clears it on frames that find ground.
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
	/// ATTACKK stops horizontal motion, plays the sound, and fires the "att" trigger. ATA then
	/// spawns one dan after 0.5 s.
	/// </summary>
	public void ATTACKK(){
		if(!att&& !hurt && !die && !chet){
			att =true;
			ce.gameObject.GetComponent<AudioSource>().Play();
			mybody.velocity = new Vector2(0, mybody.velocity.y);
			myanim.SetTrigger("att");
			StartCoroutine(ATTA());
		}
	}
	/// <summary>
	/// Horizontal velocity is zeroed again after the wait. The shot is skipped if a hit arrived
	/// during the wind-up.
	/// </summary>
	IEnumerator ATTA()
	{
		yield return new WaitForSeconds(0.5f);
		mybody.velocity = new Vector2(0, mybody.velocity.y);
		
		if(!hurt){
			GameObject BanClone = (GameObject)Instantiate(dan, ban.transform.position,Quaternion.identity);	
			// A negative scale x means facing left, so the clone's x scale is negated, for example
			// 1 becomes -1. Its z scale is forced to 1.
			if (transform.localScale.x < 0){
				float tamdd = BanClone.transform.localScale.x;
				tamdd = -tamdd;
				BanClone.transform.localScale = new Vector3(tamdd, BanClone.transform.localScale.y,1);
			}
		}
	}
	
	
	/// <summary>
	/// Skill1 needs ground and no att. After 0.5 s it spawns dan at ban, ban1 and ban2, checking
	/// hurt, die and chet before each spawn.
	/// </summary>
	public void Skill1(){
		if(ground&&!hurt && !att){
			t1=0;
			myanim.SetTrigger("att");
			ce.gameObject.GetComponent<AudioSource>().Play();
			StartCoroutine(SKK1());
		}
	}
	/// <summary>
	/// The three checks are separate, but nothing between them yields, so within one run they all
	/// give the same result.
	/// </summary>
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds(0.5f);
		if(!hurt&& !die && !chet){
			GameObject BanClone = (GameObject)Instantiate(dan, ban.transform.position,Quaternion.identity);	
			if (transform.localScale.x < 0){
				float tamdd = BanClone.transform.localScale.x;
				tamdd = -tamdd;
				BanClone.transform.localScale = new Vector3(tamdd, BanClone.transform.localScale.y,1);
			}
		}
		if(!hurt&& !die && !chet){
			GameObject BanClone = (GameObject)Instantiate(dan, ban1.transform.position,Quaternion.identity);	
			if (transform.localScale.x < 0){
				float tamdd = BanClone.transform.localScale.x;
				tamdd = -tamdd;
				BanClone.transform.localScale = new Vector3(tamdd, BanClone.transform.localScale.y,1);
			}
		}
		if(!hurt&& !die && !chet){
			GameObject BanClone = (GameObject)Instantiate(dan, ban2.transform.position,Quaternion.identity);	
			if (transform.localScale.x < 0){
				float tamdd = BanClone.transform.localScale.x;
				tamdd = -tamdd;
				BanClone.transform.localScale = new Vector3(tamdd, BanClone.transform.localScale.y,1);
			}
		}
	}
	/// <summary>
	/// Skill2 has no ground check. It fires the "skil1" trigger and spawns skil2 at the same three
	/// points.
	/// </summary>
	public void Skill2(){
		if(!hurt && !att){
			t2=0;
			myanim.SetTrigger("skil1");
			ce.gameObject.GetComponent<AudioSource>().Play();
			StartCoroutine(SKK2());
		}
	}
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.5f);
		if(!hurt&& !die && !chet){
			GameObject BanClone = (GameObject)Instantiate(skil2, ban.transform.position,Quaternion.identity);	
			if (transform.localScale.x < 0){
				float tamdd = BanClone.transform.localScale.x;
				tamdd = -tamdd;
				BanClone.transform.localScale = new Vector3(tamdd, BanClone.transform.localScale.y,1);
			}
		}
		if(!hurt&& !die && !chet){
			GameObject BanClone = (GameObject)Instantiate(skil2, ban1.transform.position,Quaternion.identity);	
			if (transform.localScale.x < 0){
				float tamdd = BanClone.transform.localScale.x;
				tamdd = -tamdd;
				BanClone.transform.localScale = new Vector3(tamdd, BanClone.transform.localScale.y,1);
			}
		}
		if(!hurt&& !die && !chet){
			GameObject BanClone = (GameObject)Instantiate(skil2, ban2.transform.position,Quaternion.identity);	
			if (transform.localScale.x < 0){
				float tamdd = BanClone.transform.localScale.x;
				tamdd = -tamdd;
				BanClone.transform.localScale = new Vector3(tamdd, BanClone.transform.localScale.y,1);
			}
		}
	}
	/// <summary>
	/// Skill3 launches the fighter straight up at 1.5 × jumpHigh, for example 18 when jumpHigh is
	/// 12.
	/// </summary>
	public void Skill3(){
		if(!hurt){
			ce.gameObject.GetComponent<AudioSource>().Play();
			mybody.velocity = new Vector2(0, jumpHigh*1.5f);
			t3=0;
			StartCoroutine(SKK3());
		}
	}
	/// <summary>
	/// The "skil3" trigger fires as soon as the coroutine starts. The skil3 clone spawns at ban 0.5
	/// s later, with no check of hurt, die or chet.
	/// </summary>
	IEnumerator SKK3()
	{
		myanim.SetTrigger("skil3");
		yield return new WaitForSeconds(0.5f);
		GameObject BanClone = (GameObject)Instantiate(skil3, ban.transform.position,Quaternion.identity);	
		if (transform.localScale.x < 0){
			float tamdd = BanClone.transform.localScale.x;
			tamdd = -tamdd;
			BanClone.transform.localScale = new Vector3(tamdd, BanClone.transform.localScale.y,1);
		}
	}
	/// <summary>
	/// For "danh1" and "cau1", Random.Range(1,9) gives 1..8, so 1 in 8 hits also sets die and
	/// launches the fighter away at (speed, jumpHigh). The other hits push away at speed / 2 with
	/// no vertical velocity.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col){
		if(col.tag == "danh1" ){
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
		if(col.tag == "cau1" ){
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
		// "box1" sets die with no knockback; "bay1" and "kik1" set die and launch at a fixed 10
		// horizontally.
		if(col.tag == "box1" ){
			hurt=true;
			hurt2=true;
			die=true;
		}
		if(col.tag == "bay1" ){
			hurt=true;
			hurt1=true;
			die =true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity= new Vector2(10, jumpHigh);
			}else{
				mybody.velocity =new Vector2(-10, jumpHigh);
			}
		}
		if(col.tag == "kik1" ){
			hurt=true;
			hurt2=true;
			die=true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(10, jumpHigh);
			}else{
				mybody.velocity =new Vector2(-10, jumpHigh);
			}
		}
		// A collider on the "stone" sorting layer sets the stone pose; the hurt timers in Update
		// clear it.
		if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone" ){
			myanim.SetBool("stone",true);
		}
	}
	/// <summary>
	/// These run on every physics step while overlapping. "cau1" re-rolls its 1 in 8 each step, and
	/// "len1" holds the fighter at an upward velocity of 3.
	/// </summary>
	void OnTriggerStay2D (Collider2D col){
		if(col.tag == "box1" ){
			hurt=true;
			hurt2=true;
			die=true;
		}
		if(col.tag == "giu1" ){
			hurt=true;
			hurt2=true;
		}
		if(col.tag == "len1" ){
			hurt=true;
			hurt1=true;
			die=true;
			mybody.velocity = new Vector2(0, 3);
		}
		if(col.tag == "cau1" ){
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
