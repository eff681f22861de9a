/*
 * Runs a computer-driven fighter that moves, jumps and uses skills at random, attacks when a line
 * cast finds something, and takes hits from tagged triggers. Update advances the skill cooldowns
 * t1–t3 and a start delay demm, then runs Movve only once the fighter is free. Skill methods set
 * the sk flags and start coroutines that act after a short delay. Update clears the flags after
 * one second. Trigger callbacks set hurt, hurt1, hurt2 and die, which Update's stun timers later
 * clear while calling HealthEne each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MomGaEn : MonoBehaviour
{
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
	public float attTimer, MaxAttTimer;
	public Transform ban;
	public GameObject skil1, skil3;
	/// <summary>
	/// Each flag stays true until its demSkil counter passes 1 second, and it blocks Movve,
	/// attacking and the other skills.
	/// </summary>
	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	/// <summary>
	/// Seconds since each skill last started. Movve may only pick a skill once its t value has
	/// reached the matching max value.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;
	public bool hurt;
	public bool hurt1, hurt2;
	/// <summary>
	/// Lengths in seconds of the light (hurt1) and heavy (hurt2) stuns. ht1 and ht2 count up toward
	/// them.
	/// </summary>
	public float hu1, hu2;
	float ht1, ht2;
	public bool die;
	public bool chet;
	public float Mau, mauMax;
	/// <summary>
	/// Grows by frame time while below 3. Movve runs only after it has passed 3, so the fighter
	/// stands still for its first three seconds.
	/// </summary>
	public float demm;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
    void Start()
    {
		demm=0;
		plaa=GameObject.FindGameObjectWithTag("pla");
        Mau=mauMax;
		t1=0;t2=0;t3=0;
        mybody=GetComponent<Rigidbody2D>();
        myanim=GetComponent<Animator>();
    }

    void Update()
    {
		if(demm<3){
			demm+=Time.deltaTime;
		}
		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;
        Aniim();
        // chet is never cleared here, so once HealthEne.Mau reaches 0 this fighter stops moving
        // and attacking for good.
        if(HealthEne.Mau<=0){
            chet=true;
        }
        if(!hurt && demm>3 && chet==false && !die && !sk1 && !sk2 && !sk3){
            Movve();
        }
        // Movve ran above with last frame's ground value, because the probe (radius 0.1 at ce,
        // layers las) is refreshed only here.
        ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);

		// A new coroutine starts every frame. Each one sets the facing chosen now, but half a
		// second later, so turning toward plaa lags by 0.5 s.
		if (transform.position.x > plaa.transform.position.x)
		{
			StartCoroutine(XOOay1());
		}
		else
		{
			StartCoroutine(XOOay2());
		}
		if(ground)
            doubleJump=false;
		// While hurt or using a skill, sightAtt keeps its last value, but Attackk waits until the
		// fighter is free again and chet is false.
		if(!hurt && !sk1 && !sk2 && !sk3){
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
        sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
        // att stays true for every frame in which the cast hits. Attackk keeps pushing forward at
        // a quarter of speed during those frames.
        if(sightAtt && !hurt && !chet && !sk1 && !sk2 && !sk3){
			Attackk();
		}else{
		    att=false;	
		}
         // Worked case at 0.02 s frames: demSkil1 reaches 1.02 on about the 51st frame, which
         // clears sk1.
         if(sk1){
             demSkil1+=Time.deltaTime;
             if(demSkil1>1){
                 demSkil1=0;
                 sk1=false;
             }
         }else{
             demSkil1=0;
         }
         if(sk2){
             demSkil2+=Time.deltaTime;
             if(demSkil2>1){
                 demSkil2=0;
                 sk2=false;
             }
         }else{
             demSkil2=0;
         }

         if(sk3){
             demSkil3+=Time.deltaTime;
             if(demSkil3>1){
                 demSkil3=0;
                 sk3=false;
             }
         }else{
             demSkil3=0;
         }
        // TruMau is called on every frame of the stun, so how many calls fall within hu1 seconds
        // depends on the frame rate.
        if (hurt1)
        {
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                if (!hurt2)
                {
                    // The end of the light stun leaves hurt, die and stone alone while a heavy
                    // stun is still running.
                    myanim.SetBool("stone", false);
                    die = false;
                    hurt = false;
                }
                ht1 = 0;
                hurt1 = false;
            }
        }
        // The end of the heavy stun clears hurt and die even if the light stun is still counting.
        if (hurt2)
        {
            HealthEne.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                myanim.SetBool("stone", false);
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }

	/// <summary>
	/// Because sk2 is checked only when the delay ends, facing stays locked while the ranged skill
	/// is active.
	/// </summary>
	IEnumerator XOOay1()
	{
		yield return new WaitForSeconds(0.5f);
		if(!sk2){
			transform.localScale = new Vector3(-3f, 3f, 1);
		}
		
	}
	IEnumerator XOOay2()
	{
		yield return new WaitForSeconds(0.5f);
		if(!sk2){
			transform.localScale = new Vector3(3f, 3f, 1);
		}
		
	}
	/// <summary>
	/// Aniim runs before this frame's ground and timer updates, so the Animator sees the previous
	/// frame's state.
	/// </summary>
	void Aniim()
	{
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die", die);
		myanim.SetBool("chet", chet);
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
	}
	void Movve(){
		// The int overload gives 1 to 149. Values 1–10 walk the way the fighter faces, 11–14 stop
		// it on the ground, 80 jumps, and 20, 30 and 40 try skills that are off cooldown. Other
		// values change nothing.
		int n=Random.Range(1,150);
		if(!hurt){
			if(n>=1 && n<=10){
				if(transform.localScale.x >0 ){
					mybody.velocity=new Vector2(speed,mybody.velocity.y);
				}
				else{
					mybody.velocity=new Vector2(-speed,mybody.velocity.y);
				}
			}
			if(n>10 && n<15 && ground){
				mybody.velocity=new Vector2(0,mybody.velocity.y);
			}
			if(n==80){
				Jumpp();
			}
			if(n==20 && t1>=max1){
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill1();
			}
			if(n==30 && t2>=max2){
				Skill2();
			}
			if(n==40 && t3>=max3){
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill3();
			}
		}
	}
	/// <summary>
	/// When grounded with doubleJump false, both branches run and doubleJump is set. In the air,
	/// only the second branch can fire, once until the next ground reset.
	/// </summary>
	public void Jumpp(){
        if(ground)
        {
            mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
        }
        if(doubleJump==false){
            mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
            doubleJump=true;
        }
	}
	public void Attackk(){
		att = true;
        if(transform.localScale.x > 0 ){
            mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
        }
        else{
            mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
        }
	}

	/// <summary>
	/// Skill1 needs ground, no stun and no other active skill. It restarts the t1 cooldown.
	/// </summary>
	public void Skill1(){
		if(ground && !hurt && !sk3 && !sk2){
			t1=0;
			sk1=true;
			StartCoroutine(SKK1());
		}
	}
	IEnumerator SKK1()
	{
		yield return new WaitForSeconds(0.3f);
		if (transform.localScale.x > 0)
		{
			// Worked case: speed 4 gives a 20-unit dash that also zeroes vertical velocity.
			mybody.velocity = new Vector2(speed * 5, 0);
		}
		else
		{
			mybody.velocity = new Vector2(-speed * 5, 0);
		}

	}
	public void Skill2(){
		if(ground && !hurt && !sk3 && !sk1){
			t2=0;
			sk2=true;
			ce.gameObject.GetComponent<AudioSource>().Play();
			StartCoroutine(SKK2());
		}
	}
	IEnumerator SKK2()
	{
		yield return new WaitForSeconds(0.3f);
		if (hurt == false && die == false && chet == false)
		{
			// The skill2 path spawns the skil1 prefab at ban, while Skill3 below uses skil3.
			GameObject BanClone = (GameObject)Instantiate(skil1, ban.transform.position, Quaternion.identity);
			if (transform.localScale.x < 0)
			{
				// Facing negative x, the clone's x scale is negated so it points the same way. Its
				// z scale is set to 1.
				var v = BanClone.transform.localScale.x;
				v = -v;
				BanClone.transform.localScale = new Vector3(v, BanClone.transform.localScale.y, 1f);
			}
		}
	}
	public void Skill3(){
		if(ground && !hurt && !sk1 && !sk2){
			ce.gameObject.GetComponent<AudioSource>().Play();
			t3=0;
			sk3=true;
			StartCoroutine(SKK3());
		}
	}
	IEnumerator SKK3()
	{
		yield return new WaitForSeconds(0.4f);
		if (hurt == false && die == false && chet == false)
		{
			GameObject BanClone = (GameObject)Instantiate(skil3, ban.transform.position, Quaternion.identity);
			if (transform.localScale.x < 0)
			{
				var v = BanClone.transform.localScale.x;
				v = -v;
				BanClone.transform.localScale = new Vector3(v, BanClone.transform.localScale.y, 1f);
			}
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh")
		{
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// The int overload gives 1–8, so this is a 1-in-8 chance of a launching hit. Otherwise
			// the fighter slides away at half speed with no vertical speed.
			int n = UnityEngine.Random.Range(1, 9);
			if (n == 1)
			{
				die = true;
				// Standing right of the hitter pushes the fighter toward +x, away from it.
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh); ;

				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}

		}
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int n = UnityEngine.Random.Range(1, 9);
			if (n == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh); ;

				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
		// box, bay and kik always set die. box leaves velocity unchanged, while bay and kik launch
		// at a fixed 10 instead of speed.
		if (col.tag == "box")
		{

			hurt = true;
			hurt2 = true;
			die = true;


		}
		if (col.tag == "bay")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(10f, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-10f, jumpHigh); ;

			}


		}
		if (col.tag == "kik")
		{

			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(10f, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-10f, jumpHigh);
			}


		}
		// Objects entering the trigger without a SpriteRenderer are skipped here.
		if (col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone")
		{
			myanim.SetBool("stone", true);
		}
	}
	/// <summary>
	/// Runs every physics step during overlap. These tags keep setting the stun flags, so the stun
	/// is renewed each time its timer ends, and cau rerolls the 1-in-8 launch on every step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box")
		{

			hurt = true;
			hurt2 = true;
			die = true;


		}
		if (col.tag == "giu")
		{
			hurt = true;
			hurt2 = true;

		}
		if (col.tag == "len")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			// len holds the fighter rising at 3 units per second while inside it.
			mybody.velocity = new Vector2(0, 3);
		}
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int n = UnityEngine.Random.Range(1, 9);
			if (n == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, jumpHigh); ;

				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
	}
}
