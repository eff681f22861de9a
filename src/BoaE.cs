/*
 * A 2D enemy controller for Unity. Each frame Update advances its timers and sends its state flags
 * to the Animator through Aniim. When the enemy is free, it calls Movve, which rolls a random
 * number to pick a walk, stop, jump or skill. It also turns to face the object tagged "pla",
 * probes the ground, and casts a sight line that starts a short lunge. Skill1 to Skill3 set a flag
 * and start a coroutine that moves the body or spawns prefabs, and Update clears each flag after a
 * fixed time. Trigger callbacks set the hurt flags by collider tag. The hurt1 and hurt2 timers in
 * Update then drain Mau and call the static HealthEne methods.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BoaE : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
    public GameObject plaa;
	public float speed;
	public float jumpHigh;
	bool R;
	bool L;
	/// <summary>
	/// Set every frame by a 0.1-radius OverlapCircle at ce on the las layers. While it is true,
	/// doubleJump is reset, and Skill1 to Skill3 require it.
	/// </summary>
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public Transform ban;
	public Transform[] us;
	public GameObject []skil3;
	public GameObject skil2;
	/// <summary>
	/// Skill-active flags. While any is set, Movve and the sight-line lunge are suppressed, and
	/// each Skill method refuses to start while another skill's flag is set.
	/// </summary>
	public bool sk1;
	public bool sk2;
    public bool sk3;
	/// <summary>
	/// Seconds each skill flag has been set. Update clears sk1 after 2 s, sk2 after 1.5 s and sk3
	/// after 3 s, and zeroes the counter whenever its flag is off.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Cooldown clocks, counting up from the last start of each skill. Movve fires a skill only
	/// once its clock reaches max1, max2 or max3.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	/// <summary>
	/// hurt blocks movement, attacks and new skills. hurt1 and hurt2 are two drain modes that end
	/// after hu1 and hu2 seconds, timed by ht1 and ht2.
	/// </summary>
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
    /// Start-up delay: Movve is not called until this counter passes 3 seconds. After that it stops
    /// increasing.
    /// </summary>
    public float demm;
    public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	// Use this for initialization
	void Start () {
        demm = 0f;
		// Update reads this object's position every frame, so an object tagged "pla" has to exist
		// when Start runs.
		plaa=GameObject.FindGameObjectWithTag("pla");
		Mau=mauMax;
		t1=0;
		t2=0;
		t3=0;
		mybody=GetComponent <Rigidbody2D>();
		myanim=GetComponent <Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        if(demm<3){
            demm+=Time.deltaTime;
        }
		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;
		Aniim();
		// Death is judged from the static HealthEne.Mau, not from this component's own Mau.
		if(HealthEne.Mau<=0){
			chet=true;
		}
		if(hurt==false && demm>3 && chet==false && die==false && sk3==false && sk2==false){
			Movve();
		}
		
		ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// One coroutine is started per frame, and each sets the scale 0.5 s later. The facing
		// therefore follows where the target was half a second earlier. The sign of localScale.x
		// then decides the direction of every walk, lunge, leap and spawned mirror.
		if(transform.position.x>plaa.transform.position.x){
			StartCoroutine (XOOay1 ());
		}
		else{
           StartCoroutine (XOOay2 ()); 
		}
		if(ground==true){
			doubleJump =false;
		}
		// The sight line is only re-cast when no skill or hurt is active. Otherwise the last
		// result stays, but Attackk waits until the boss is free again (not hurt, chet or in a
		// skill).
		if(hurt==false && sk1==false && sk2==false && sk3==false){
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		if(sightAtt==true && hurt==false && chet==false && sk1==false && sk2==false && sk3==false){
			Attackk();
			
		}
		else{
			att=false;
		}
		// For example, sk1 set at time 0 has demSkil1 grow each frame, and the flag is cleared on
		// the first frame it exceeds 2.
		if(sk1==true){
			demSkil1+=Time.deltaTime;
			if(demSkil1>2){
				demSkil1=0;
				sk1=false;
			}
		}
		else{
			demSkil1=0;
		}
		
		if(sk2==true){
			demSkil2+=Time.deltaTime;
			if(demSkil2>1.5f){
				demSkil2=0;
				sk2=false;
			}
		}
		else{
			demSkil2=0;
		}
		// SKK3 zeroes speed and jumpHigh and makes the body kinematic. Here they are restored to
		// fixed values of 10 and 12, so any inspector values are replaced after the first use of
		// skill 3.
		if(sk3==true){
			demSkil3+=Time.deltaTime;
			if(demSkil3>3){
				mybody.isKinematic=false;
				speed=10f;
				jumpHigh=12f;
				demSkil3=0;
				sk3=false;
			}
		}
		else{
			demSkil3=0;
		}
		// Drains Mau at 1 per second and refreshes the health display. With hu1 = 1, about 1 Mau
		// is lost. A new hit while hurt1 is already set does not reset ht1. If hurt2 is still
		// running when this ends, the stone, die and hurt flags are left for the hurt2 branch to
		// clear.
		if(hurt1==true){
			Mau-=Time.deltaTime;
			HealthEne.TruMau();
			ht1+=Time.deltaTime;
			if(ht1>hu1){
				if (!hurt2) {
					myanim.SetBool("stone",false);
					die=false;
					hurt=false;
				}
				ht1=0;
				hurt1=false;
			}
		}
		// Drains at 2 per second, so hu2 = 1.5 costs about 3 Mau. When it ends it always clears
		// stone, die and hurt.
		if(hurt2==true){
			Mau-=2*Time.deltaTime;
			HealthEne.TruNhiuMau();
			ht2+=Time.deltaTime;
			if(ht2>hu2){
				myanim.SetBool("stone",false);
				die=false;
				ht2=0;
				hurt=false;
				hurt2=false;
			}
		}
	}
	/// <summary>
	/// A negative x scale of -3.1 mirrors the sprite to face left. XOOay2 sets +3.1 to face right.
	/// </summary>
	IEnumerator  XOOay1 (){
		yield return new WaitForSeconds (0.5f);
		transform.localScale =new Vector3(-3.1f,3.1f,1);    
	}
	IEnumerator  XOOay2 (){
		yield return new WaitForSeconds (0.5f);
		transform.localScale =new Vector3(3.1f,3.1f,1); 
	}
	void Aniim(){
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);

		myanim.SetBool("die",die);
		myanim.SetBool("chet",chet);
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so a is 1 to 149. Per frame, 1 to 10
	/// (10/149) walks forward at full speed, and 11 to 14 stops if grounded. 80 jumps, and 20, 30
	/// and 40 try Skill1, Skill2 and Skill3 if their cooldowns are done. Because the roll runs each
	/// frame, how often actions happen depends on the frame rate.
	/// </summary>
	void Movve()
	{
		int a =Random.Range(1,150);
		if(hurt==false){

			if(a>=1 && a<=10)
			{
				if(transform.localScale .x >0)
				{
					mybody.velocity =new Vector2(speed,mybody.velocity.y);
				}
				else
				{
					mybody.velocity =new Vector2(-speed,mybody.velocity.y);
				}
			}
			if(a>10 && a<15 && ground==true)
			{
				mybody.velocity =new Vector2(0,mybody.velocity.y);
			}
			if(a==80)
			{
				Jumpp();
			}
		if(a==20 && t1>=max1)
		{

			mybody.velocity =new Vector2(0,mybody.velocity.y);
			Skill1();
		}
		if(a==30 && t2>=max2)
		{
			Skill2();
		}
		if(a==40 && t3>=max3)
		{
			mybody.velocity =new Vector2(0,mybody.velocity.y);
			Skill3();
		}
	}
}
    /// <summary>
    /// The braced block after the ground check is not an else, so it runs on every call. On the
    /// ground both blocks set the vertical speed and doubleJump becomes true, but Update clears it
    /// again while ground stays true. In the air, one jump is allowed until the next landing.
    /// </summary>
    public void Jumpp()
	{
		if(ground==true)
		{
			mybody.velocity =new Vector2(mybody.velocity.x,jumpHigh);
		}
		{
			if(doubleJump==false)
			{
				mybody.velocity =new Vector2(mybody.velocity.x,jumpHigh);
				doubleJump=true;
			}
		}
	}
	/// <summary>
	/// att is sent to the Animator by Aniim on the next frame. Update sets it back to false on any
	/// frame without sight or while hurt or busy.
	/// </summary>
	public void Attackk() {
		att=true;
			if(transform.localScale .x >0)
			{
				mybody.velocity =new Vector2(speed/4,mybody.velocity.y);
			}
			else
			{
				mybody.velocity =new Vector2(-speed/4,mybody.velocity.y);
			}
	}
	/// <summary>
	/// Movve has already stopped the horizontal motion before calling this. The cooldown restarts
	/// only if the guard passes, so a refused attempt can retry on a later matching roll.
	/// </summary>
	public void Skill1()
	{
		if(ground==true  &&hurt==false && sk3==false && sk2==false)
		{
            t1=0;
			sk1=true;
			ce.gameObject.GetComponent<AudioSource>().Play();
			StartCoroutine(SKK1());

		}
		
	}
	/// <summary>
	/// After 0.1 s, leaps forward at half speed with full jump height, in the direction faced at
	/// that moment.
	/// </summary>
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds (0.1f);
		if(transform.localScale .x >0)
		{
			mybody.velocity =new Vector2(speed/2,jumpHigh);
			
		}
		else
		{
			mybody.velocity =new Vector2(-speed/2,jumpHigh);
		
		}
	}
	public void Skill2()
	{
		if(ground==true  &&hurt==false && sk3==false && sk1==false)
		{
			t2=0;
			sk2=true;
			ce.gameObject.GetComponent<AudioSource>().Play();
			
			StartCoroutine(SKK2());
		}

	}
	/// <summary>
	/// Spawns ten skil2 copies at ban, the first at 0.4 s and then one every 0.1 s, ending near 1.3
	/// s, just before Update clears sk2 at 1.5 s. Facing is checked again for each copy, so a turn
	/// partway through mirrors the later ones.
	/// </summary>
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.4f);
		ban.gameObject.GetComponent<AudioSource>().Play();
		GameObject BanClone =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone.transform.localScale.x;
			x=-x;
			BanClone .transform .localScale=new Vector3(x,BanClone .transform .localScale .y,1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanClone1 =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone1.transform.localScale.x;
			x=-x;
			BanClone1 .transform .localScale=new Vector3(x,BanClone1 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanClone2 =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone2.transform.localScale.x;
			x=-x;
			BanClone2 .transform .localScale=new Vector3(x,BanClone2 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanClone3 =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone3.transform.localScale.x;
			x=-x;
			BanClone3 .transform .localScale=new Vector3(x,BanClone3 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanClone4 =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone4.transform.localScale.x;
			x=-x;
			BanClone4 .transform .localScale=new Vector3(x,BanClone4 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanClone5 =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone5.transform.localScale.x;
			x=-x;
			BanClone5 .transform .localScale=new Vector3(x,BanClone5 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanClone6 =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone6.transform.localScale.x;
			x=-x;
			BanClone6 .transform .localScale=new Vector3(x,BanClone6 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanClone7 =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone7.transform.localScale.x;
			x=-x;
			BanClone7 .transform .localScale=new Vector3(x,BanClone7 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanClone8 =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone8.transform.localScale.x;
			x=-x;
			BanClone8 .transform .localScale=new Vector3(x,BanClone8 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds(0.1f);
		GameObject BanClone9 =Instantiate(skil2,ban.transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone9.transform.localScale.x;
			x=-x;
			BanClone9 .transform .localScale=new Vector3(x,BanClone9 .transform .localScale .y,1);
		}
		
	}
	/// <summary>
	/// Unlike Skill1, Movve stops the body before this call, and the sound plays before the flag is
	/// set.
	/// </summary>
	public void Skill3()
	{
		if(ground==true  &&hurt==false && sk1==false && sk2==false)
		{
			ce.gameObject .GetComponent <AudioSource>().Play();
			t3=0;
			sk3=true;
			StartCoroutine(SKK3());
		}
	}
	/// <summary>
	/// Leaps for 0.6 s, then freezes: the body turns kinematic, the velocity is zeroed, and speed
	/// and jumpHigh are set to 0, so knockback and lunges add no motion until Update restores them
	/// at 3 s. It then spawns five waves of skil3[0..2] at us[0..2], at about 0.7, 0.9, 1.1, 1.3
	/// and 1.5 s, for 15 copies in all. Both arrays need at least three entries.
	/// </summary>
	IEnumerator SKK3()
	{
		yield return new WaitForSeconds (0.1f);
		if(transform.localScale .x >0)
		{
			
			mybody.velocity =new Vector2(speed/2,jumpHigh);
			
		}
		else
		{
			
			mybody.velocity =new Vector2(-speed/2,jumpHigh);
			
		}
		yield return new WaitForSeconds (0.6f);
		mybody.isKinematic=true;
		mybody.velocity=Vector2.zero;
		speed=0;
		jumpHigh=0;
		GameObject BanClone =Instantiate(skil3[0],us[0].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone.transform.localScale.x;
			x=-x;
			BanClone .transform .localScale=new Vector3(x,BanClone .transform .localScale .y,1);
		}
		GameObject BanClone1 =Instantiate(skil3[1],us[1].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone1.transform.localScale.x;
			x=-x;
			BanClone1 .transform .localScale=new Vector3(x,BanClone1 .transform .localScale .y,1);
		}
		GameObject BanClone2 =Instantiate(skil3[2],us[2].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone2.transform.localScale.x;
			x=-x;
			BanClone2 .transform .localScale=new Vector3(x,BanClone2 .transform .localScale .y,1);
		}
		
		yield return new WaitForSeconds (0.2f);
		
			GameObject BanClone3 =Instantiate(skil3[0],us[0].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone3.transform.localScale.x;
			x=-x;
			BanClone3 .transform .localScale=new Vector3(x,BanClone3 .transform .localScale .y,1);
		}
		GameObject BanClone4 =Instantiate(skil3[1],us[1].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone4.transform.localScale.x;
			x=-x;
			BanClone4 .transform .localScale=new Vector3(x,BanClone4 .transform .localScale .y,1);
		}
		GameObject BanClone5 =Instantiate(skil3[2],us[2].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone5.transform.localScale.x;
			x=-x;
			BanClone5 .transform .localScale=new Vector3(x,BanClone5 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds (0.2f);
		
			GameObject BanClone6 =Instantiate(skil3[0],us[0].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone6.transform.localScale.x;
			x=-x;
			BanClone6 .transform .localScale=new Vector3(x,BanClone6 .transform .localScale .y,1);
		}
		GameObject BanClone7 =Instantiate(skil3[1],us[1].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone7.transform.localScale.x;
			x=-x;
			BanClone7 .transform .localScale=new Vector3(x,BanClone7 .transform .localScale .y,1);
		}
		GameObject BanClone8 =Instantiate(skil3[2],us[2].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone8.transform.localScale.x;
			x=-x;
			BanClone8 .transform .localScale=new Vector3(x,BanClone8 .transform .localScale .y,1);
		}
		
		yield return new WaitForSeconds (0.2f);
		
			GameObject BanClone9 =Instantiate(skil3[0],us[0].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone9.transform.localScale.x;
			x=-x;
			BanClone9 .transform .localScale=new Vector3(x,BanClone9 .transform .localScale .y,1);
		}
		GameObject BanClone10 =Instantiate(skil3[1],us[1].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone10.transform.localScale.x;
			x=-x;
			BanClone10 .transform .localScale=new Vector3(x,BanClone10 .transform .localScale .y,1);
		}
		GameObject BanClone11 =Instantiate(skil3[2],us[2].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone11.transform.localScale.x;
			x=-x;
			BanClone11 .transform .localScale=new Vector3(x,BanClone11 .transform .localScale .y,1);
		}
		yield return new WaitForSeconds (0.2f);
		
			GameObject BanClone12 =Instantiate(skil3[0],us[0].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone12.transform.localScale.x;
			x=-x;
			BanClone12 .transform .localScale=new Vector3(x,BanClone12 .transform .localScale .y,1);
		}
		GameObject BanClone13 =Instantiate(skil3[1],us[1].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone13.transform.localScale.x;
			x=-x;
			BanClone13 .transform .localScale=new Vector3(x,BanClone13 .transform .localScale .y,1);
		}
		GameObject BanClone14 =Instantiate(skil3[2],us[2].transform.position,Quaternion.identity) as GameObject;
		if(transform.localScale .x <0)
		{
			float x = BanClone14.transform.localScale.x;
			x=-x;
			BanClone14 .transform .localScale=new Vector3(x,BanClone14 .transform .localScale .y,1);
		}
		
	}
	/// <summary>
	/// Random.Range(1,9) yields 1 to 8, so for "danh" and "cau" hits there is a 1 in 8 chance of
	/// die with a full knockback up and away. Otherwise the enemy gets a half-speed horizontal push
	/// away from the collider. "danh" also plays this object's own sound and uses the 1 per second
	/// drain, while "cau" uses the 2 per second drain. "box" sets die without moving the body, and
	/// "bay" and "kik" always knock back.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
			if(col.tag=="danh")
		{
			GetComponent<AudioSource>().Play();
			hurt=true;
			hurt1=true;
			int y =Random.Range(1,9);
			if(y==1)
			{
				die=true;


				// "Away" means positive x when this object is to the right of the collider, and
				// negative x otherwise.
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity =new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity =new Vector2(-speed,jumpHigh);
				}
			}
			else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity =new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity =new Vector2(-speed/2,0);
				}
			}
		}
			if(col.tag=="cau")
			{
				hurt=true;
				hurt2=true;
				int y =Random.Range(1,9);
				if(y==1)
				{
					die=true;
					
					
					if(transform.position.x > col.transform.position.x)
					{
						mybody.velocity =new Vector2(speed,jumpHigh);
					}
					else
					{
						mybody.velocity =new Vector2(-speed,jumpHigh);
					}
				}
				else
				{
					if(transform.position.x > col.transform.position.x)
					{
						mybody.velocity =new Vector2(speed/2,0);
					}
					else
					{
						mybody.velocity =new Vector2(-speed/2,0);
					}
				}
			}
			if(col.tag=="box")
			{
				hurt=true;
				hurt2=true;
				die=true;
				
				
			}
		if(col.tag=="bay")
		{
			hurt=true;
			hurt1=true;
			die=true;
				
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity =new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity =new Vector2(-speed,jumpHigh);
				}
				
		}
		if(col.tag=="kik")
		{
			hurt=true;
			hurt2=true;
			die=true;
			if(transform.position.x > col.transform.position.x)
			{
				mybody.velocity =new Vector2(speed,jumpHigh);
			}
			else
			{
				mybody.velocity =new Vector2(-speed,jumpHigh);
			}
			
		}

			// Triggers without a SpriteRenderer are skipped here.
			if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName=="stone")
			{
				myanim.SetBool("stone",true);
			}

	}
	/// <summary>
	/// Called on every physics step while the overlap lasts, so the flags are set again after the
	/// hurt timers clear them and the drain continues for as long as contact does. For "cau", the 1
	/// in 8 roll repeats on each step, so die becomes likely during long contact. "len" holds the
	/// velocity at (0, 3), and "giu" keeps the 2 per second drain on without moving the body.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
	
		if(col.tag=="box")
		{
			hurt=true;
			hurt2=true;
			die=true;
			
			
		}
			if(col.tag=="giu")
			{
				hurt=true;
				hurt2=true;
			
				
				
			}
		if(col.tag=="len")
		{
			hurt=true;
			hurt1=true;
			die=true;
			mybody.velocity =new Vector2(0,3);
				
				
			
			
		}
		if(col.tag=="cau")
		{
			hurt=true;
			hurt2=true;
			int y =Random.Range(1,9);
			if(y==1)
			{
				die=true;
				
				
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity =new Vector2(speed,jumpHigh);
				}
				else
				{
					mybody.velocity =new Vector2(-speed,jumpHigh);
				}
			}
			else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity =new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity =new Vector2(-speed/2,0);
				}
			}
		}




	}
	
}
