/*
 * Runs one networked 2D fighter. Left, Right, Thooi, JuMp, ATTACKK and Skill1–3 set flags and
 * velocity, and Update turns the flags into steering and counts down each timed state. The trigger
 * and collision callbacks set the hurt, die, stone and dinh flags from what the body touches. Only
 * the NetworkView owner broadcasts the flag set each frame through Aniim, and Aniim copies it into
 * Animator parameters on every instance. Start must run before the other methods, because it
 * caches the Rigidbody2D and Animator they use.
 */
using UnityEngine;
using System.Collections;

public class SanjiH : MonoBehaviour {
	
	Rigidbody2D mybody;
	Animator myanim;
	
	public GameObject Pla;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set by Left and Right and cleared together by Thooi. If both are set, Update writes Right's
	/// velocity last, so Right wins.
	/// </summary>
	bool R;
	bool L;
	
	public bool ground;
	public bool doubleJump;
	
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	/// <summary>
	/// Skill1–3 guard against each other, so at most one of these is set at a time; demSkil1–3
	/// count how long each has been on.
	/// </summary>
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	public GameObject au3;

	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;

	/// <summary>
	/// hurt is the shared stun flag. hurt1 and hurt2 are two damage phases, lasting hu1 and hu2
	/// seconds and timed by ht1 and ht2.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	float ht1;
	float ht2;
	public bool stone;
	public bool die;
	public bool chet;

	public float Mau;
	public float mauMax;
	public bool dinh;

	// Use this for initialization
	void Start () {
		Mau = mauMax;
		t1 = 0; t2 = 0; t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// While Pla is unset, Update searches by tag every frame and holds t1–t3 at zero, so they
		// only count once an object tagged ene exists.
		if (Pla == null) {
			Pla = GameObject.FindGameObjectWithTag ("ene");
			t1 = 0; t2 = 0; t3 = 0;
		} else {
			
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;

		}
		if (HelPla.Mau < 0) {
			chet = true;
		}

		// Only the owner sends state, to all instances including its own; calls are not buffered,
		// so late joiners pick up the state from the next frame.
		if ( GetComponent<NetworkView> ().isMine) {
			GetComponent<NetworkView>().RPC ("Aniim", RPCMode.All , ground , att , sk1 , sk2 , sk3 , hurt , die, chet  , Mathf.Abs (mybody.velocity.x) , stone);

			
		}
		// Ground means any collider on layers las within 0.1 units of ce. The test runs after the
		// broadcast, so the owner sends the previous frame's value.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Steering is skipped while stunned, while knocked down, or while dinh is set (airborne
		// against a wall), so trigger knockback velocity is not overwritten.
		if (hurt == false && dinh == false && die == false) {
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if (ground) {
			doubleJump = false;
		}

		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		// Durations are fixed at 3 s for skill 1, 2 s for skill 2 and 4 s for skill 3. Each else
		// branch zeroes the counter whenever its flag is off.
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 3) {
				demSkil1 = 0;
				sk1 = false;

			}
		}else{
			demSkil1 = 0;
		}
		if (sk2) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2) {
				demSkil2 = 0;
				sk2  = false;
				
			}
		}else{
			demSkil2  = 0;
		}
		if (sk3) {
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 4) {
				// Writes 10 to undo the raise to 20 made in SKK3.
				speed =10;
				demSkil3 = 0;
				sk3 = false;
				
			}
		}else{
			demSkil3  = 0;
		}
		// TruMau is called once per frame for as long as hurt1 lasts, so the call count follows
		// frame rate: hu1 = 0.5 at 60 fps gives about 30 calls. If hurt2 is still running, the
		// stun flags stay set.
		if (hurt1) {
			HelPla.TruMau();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				if (!hurt2) {
					stone = false;
					die =false;
					hurt = false;
				}
				ht1 = 0;
				hurt1 = false;
			}
		}
		if (hurt2) {
			HelPla.TruNhiuMau();

			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				stone = false;
				die =false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	/// <summary>
	/// Runs on every instance, owner included. Speed is sent as an absolute value because facing is
	/// carried by the sign of localScale.x.
	/// </summary>
	[RPC]
	void Aniim(bool gr , bool at , bool s1s , bool s2s , bool s3s , bool hurtt , bool diee , bool chett , float sp , bool st){
		myanim.SetBool ("ground" , gr);
		myanim.SetBool ("att" , at);
		myanim.SetBool ("skil1" , s1s);
		myanim.SetBool ("skil2" , s2s);
		myanim.SetBool ("skil3" , s3s);
		myanim.SetBool ("hurt" , hurtt);
		myanim.SetBool ("die" , diee);
		myanim.SetBool ("chet" , chett);
		myanim.SetFloat ("speed" , sp);
		myanim.SetBool ("stone" , st);
	}
	public void Left(){
		transform.localScale = new Vector3 (-3.1f , 3.1f, 1);
		L = true;
	}

	public void Right(){
		transform.localScale = new Vector3 (3.1f , 3.1f, 1);
		R = true;
	}

	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0 ,mybody.velocity.y);
	}
	
	/// <summary>
	/// Uses ground from the last Update. In the air, one extra jump is allowed until touching
	/// ground clears doubleJump.
	/// </summary>
	public void JuMp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump =true;
			
		}
	}
	/// <summary>
	/// Lunges at a quarter of speed in the facing direction, so speed 10 gives 2.5. Nothing here
	/// checks hurt.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x >0) {
			mybody.velocity = new Vector2 (speed/4 , mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2 (-speed/4 , mybody.velocity.y);

		}
	}
	/// <summary>
	/// The sound RPC goes only to other instances and is buffered for late joiners; the caller
	/// itself does not play it.
	/// </summary>
	public void Skill1(){
		if (ground && hurt == false && sk3 == false && sk2==false) {
			GetComponent<NetworkView> ().RPC ("AudiSk1",RPCMode.OthersBuffered);
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2(){
		if (ground && hurt == false && sk3 == false && sk1 == false) {
			GetComponent<NetworkView> ().RPC ("AudiSk23",RPCMode.OthersBuffered);			
			t2 = 0;
			sk2= true;
			
		}
	}
	public void Skill3(){
		if (ground && hurt == false && sk1 == false && sk2 == false) {
			GetComponent<NetworkView> ().RPC ("AudiSk23",RPCMode.OthersBuffered);
			t3 = 0;
			sk3 = true;	
			StartCoroutine (SKK3());
		}
	}
	/// <summary>
	/// After 0.3 s, dashes at the current speed with vertical velocity zeroed, then raises speed to
	/// 20 for the rest of skill 3.
	/// </summary>
	IEnumerator SKK3(){
		yield return new WaitForSeconds (0.3f); 
		if (transform.localScale.x >0) {
			mybody.velocity = new Vector2 (speed , 0);
		}else{
			mybody.velocity = new Vector2 (-speed , 0);
		}
		speed = 20;
	}
	[RPC]
	void AudiSk1(){
		ce.gameObject.GetComponent<AudioSource>().Play ();
	}
	[RPC]
	void AudiSk23(){
		au3.gameObject.GetComponent<AudioSource>().Play ();
	}
	[RPC]
	void AudiDau(){
		GetComponent<AudioSource>().Play ();
	}

	void OnTriggerEnter2D(Collider2D col){

		if(col.tag == "danh") {
			GetComponent<NetworkView>().RPC ("AudiDau",RPCMode.OthersBuffered);

			hurt = true;
			hurt1 = true;
			// Random.Range(1, 9) returns 1 to 8, so a knockdown has a 1 in 8 chance. A knockdown
			// throws the body away from the collider at full speed and jumpHigh; otherwise it
			// slides away at half speed.
			int so = Random.Range(1 , 9);
			if(so == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed , jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed , jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2 , 0);
				}else{
					mybody.velocity = new Vector2(-speed/2 , 0);
				}
			}
			
		}
		if(col.tag == "cau") {
			
			
			hurt = true;
			hurt2 = true;
			int so = Random.Range(1 , 9);
			if(so == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed , jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed , jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2 , 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
			
		}  if(col.tag == "box") {
			
			
			// box knocks down without touching velocity.
			hurt = true;
			hurt2 = true;
			
				die = true;
				
		} if(col.tag == "bay") {
			
			
			// bay and kik always knock down with a fixed push of 10. They differ only in using
			// hurt1 or hurt2.
			hurt = true;
			hurt1 = true;
			
			die = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(10, jumpHigh);
			}else{
				mybody.velocity = new Vector2(-10, jumpHigh);
			}
			
		}
		if(col.tag == "kik") {
			
			
			hurt = true;
			hurt2 = true;
			
			die = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(10, jumpHigh);
			}else{
				mybody.velocity = new Vector2(-10, jumpHigh);
			}
			
		}
				
		// Triggers without a SpriteRenderer are skipped here; stone is set by sorting layer, not
		// tag.
		if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone"){
			stone = true;
		}

		
	}
	/// <summary>
	/// Fires every physics step while the overlap lasts, so cau re-rolls its 1-in-8 knockdown each
	/// step. giu stuns without knocking down, and len lifts the body at 3 units/s.
	/// </summary>
	void OnTriggerStay2D (Collider2D col){
		if(col.tag == "box") {
			
			
			hurt = true;
			hurt2 = true;
			
			die = true;
			
		}
		if(col.tag == "giu") {
			
			
			hurt = true;
			hurt2 = true;
			
			
		}if(col.tag == "len") {
			
			
			hurt = true;
			hurt1 = true;
			
			die = true;
			mybody.velocity = new Vector2(0, 3);
			
		}
		if(col.tag == "cau") {
			
			
			hurt = true;
			hurt2 = true;
			int so = Random.Range(1 , 9);
			if(so == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed , jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed , jumpHigh);
				}
			}
			else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2 , 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
			
		}
	}

	/// <summary>
	/// Runs once per touching collider, so with several contacts the last callback of the step
	/// decides dinh, and any non-wall contact clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if(col.gameObject.tag == "wall"){
			if(ground == false){
				dinh = true;
			}else{
				dinh = false;
			}
		}else{
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.tag == "wall"){
			dinh = false;
		}
	}
}
