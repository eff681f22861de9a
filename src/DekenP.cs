/*
 * Runs a computer-controlled 2D fighter. Each frame Update advances timers, refreshes the target
 * tagged "ene", moves at random, turns toward the target after half a second, and attacks when a
 * linecast hits mas. It also runs the skill and damage timers. A skill starts only when grounded,
 * unhurt and no other skill is running, and its coroutine spawns prefabs after a short delay.
 * Trigger callbacks set hurt flags from the collider's tag. hurt1 and hurt2 then drain Mau and
 * HealthPla until hu1 or hu2 seconds pass. Aniim copies the flags into Animator parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DekenP : MonoBehaviour {
    Rigidbody2D mybody;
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
    public Transform ban;
    public Transform ck;
    public GameObject dao;
    public GameObject Riu;
    public GameObject Tau;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill last started; Movve triggers a skill only once its counter reaches
    /// max1, max2 or max3.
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
    /// <summary>
    /// Durations in seconds of the light (hurt1) and heavy (hurt2) damage states; ht1 and ht2 count
    /// up toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public float Mau;
    public float mauMax;
    

    // Start is called before the first frame update
    public float demm;
    void Start(){
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");
        Mau = mauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    // Update is called once per frame
    void Update(){  
        // The target is looked up every frame; while none exists, the facing check below is skipped.
        plaa = GameObject.FindGameObjectWithTag("ene");
       
        // demm stops growing at 3, and Movve needs it above 3, so the fighter stands still for
        // about its first three seconds.
        if(demm<3){
            demm+=Time.deltaTime;}
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Runs before this frame's flag updates, so the Animator gets the flags as they stood
        // after last frame and any trigger callbacks since.
        Aniim();
        // Reads the class-level HealthPla.Mau, not this object's Mau. Nothing here clears chet
        // once set, so movement and attacks stay blocked.
        if(HealthPla.Mau <=0){
            chet = true;
        }
        if(!hurt && demm>3 &&!chet && !die && !sk1 && !sk2 && !sk3 ){
            Movve();
        } 
        // Checks a 0.1 radius around ce against las. Movve above has already run, so it used last
        // frame's ground value.
        ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
        // Starts a new coroutine every frame, and each sets the scale half a second later, so
        // facing trails the target by 0.5 s. Negative x faces left when standing right of the
        // target.
        if(plaa != null && transform.position.x > plaa.transform.position.x){
            StartCoroutine(XOOay1());
        }else if (plaa != null){
            StartCoroutine(XOOay2());
        }
      
        if(ground){doubleJump =false;}
       
        // While hurt or in a skill, sightAtt keeps its last value rather than being re-tested.
        if(!hurt && !sk1 && !sk2 && !sk3 ){
              Debug.DrawLine(stat.transform.position,attt.transform.position , Color.red);
                sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if(sightAtt && !hurt && !chet){
            Attackk();
        }else{att=false;}
            
      
        // Each skill flag clears itself after its duration: sk1 after 0.6 s, sk2 after 0.7 s, sk3
        // after 0.5 s. Its counter resets whenever the flag is off.
        if(sk1){
            demSkil1 += Time.deltaTime;
            if(demSkil1>0.6f){
                demSkil1 =0;
                sk1 = false;
            }
        }else{
            demSkil1 =0;
        }
        if(sk2){
            demSkil2 += Time.deltaTime;
            if(demSkil2>0.7f){
                demSkil2 =0;
                sk2 = false;
            }
        }else{
            demSkil2 =0;
        }
        if(sk3){
            demSkil3 += Time.deltaTime;
            if(demSkil3>0.5f){
                demSkil3 =0;
                sk3 = false;
            }
        }else{
            demSkil3 =0;
        }
        // Light damage drains Mau at 1 per second and calls HealthPla.TruMau every frame. When it
        // ends, the stone, die and hurt flags are cleared only if heavy damage is not also
        // running, so the longer effect decides recovery.
        if(hurt1){
            
            Mau -= Time.deltaTime;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1> hu1){
                if (!hurt2) {
                    myanim.SetBool("stone",false);
                    die = false;
                    hurt = false;
                }
                ht1 =0;
                hurt1 = false;
            }
        }
        // Heavy damage drains 2 per second and clears all its flags unconditionally after hu2
        // seconds.
        if(hurt2){
           
            Mau -= 2*Time.deltaTime;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if(ht2> hu2){
             myanim.SetBool("stone",false);
                die = false;
                ht2 =0;
                hurt = false;
                hurt2 = false;
               
            }
        }
    }
     IEnumerator XOOay1(){
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3,3,1);
        }
     IEnumerator XOOay2(){
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3,3,1);
        }
    void Aniim(){
        myanim.SetBool("ground",ground);
        myanim.SetBool("att",att);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("skil2",sk2);
        myanim.SetBool("skil3",sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet",chet);
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }
    void Movve(){
        // Integer Range excludes the top, so r is 1 to 149. Values 1–10 walk forward (about 7%),
        // 11–14 stop if grounded, and 80 jumps. 20, 30 and 40 each try one skill.
        int r = UnityEngine.Random.Range(1,150);
        if(!hurt){
        if(r>=1 && r<=10){
            // Walks in the direction given by the sign of localScale.x, which XOOay1 and XOOay2
            // set.
            if(transform.localScale.x > 0){
                mybody.velocity = new Vector2(speed,mybody.velocity.y);
            }else{
                mybody.velocity = new Vector2(-speed,mybody.velocity.y);
            }
            
        }
        if(r >10 && r <15 && ground){
            mybody.velocity = new Vector2(0,mybody.velocity.y);
        }
        if(r==80){   Jumpp();}
      
        if(r == 20 && t1 >= max1){
            mybody.velocity = new Vector2(0,mybody.velocity.y);
            Skill1();
            }if(r == 30 && t2 >= max2){
                
            Skill2();
            }if(r ==40 && t3 >= max3){
                mybody.velocity = new Vector2(0,mybody.velocity.y);
                Skill3();
            }
            }
    }
public void Jumpp(){
        
        // On the ground both branches run, so the same jump also sets doubleJump. Update clears it
        // while grounded; in the air one more jump is allowed only while doubleJump is false.
        if(ground){
            mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
        }
             if(!doubleJump){
                mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
                doubleJump = true;

            }
         
    }
public void Attackk(){
        att = true;
         // While attacking it creeps forward at a quarter of walking speed.
         if(transform.localScale.x > 0){
                mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
            }else{
                mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
            }
    }

public void Skill1(){
    // t1 resets only when the skill actually starts, so a blocked attempt keeps its cooldown
    // ready.
    if(ground && !hurt && !sk3 && !sk2){
        t1 =0;
        sk1 = true;
        ce.gameObject.GetComponent<AudioSource>().Play();
        StartCoroutine(SKK1());
    }
}

    private IEnumerator SKK1(){
                        yield return new  WaitForSeconds(0.2f);
        // Hurt status is checked again after the delay; a hit during the wind-up cancels the
        // spawn.
        if(!hurt){
            Instantiate(dao,ban.transform.position,Quaternion.identity);
            Instantiate(dao,ban.transform.position,Quaternion.identity);
            Instantiate(dao,ban.transform.position,Quaternion.identity);
            Instantiate(dao,ban.transform.position,Quaternion.identity);
            Instantiate(dao,ban.transform.position,Quaternion.identity);
        }
    }
public void Skill2(){
    
    if(ground && !hurt && !sk3 && !sk1){
        t2 =0;
        sk2 = true;
        ce.gameObject.GetComponent<AudioSource>().Play();
        StartCoroutine(SKK2());
    }
}

    private IEnumerator SKK2(){
                        yield return new WaitForSeconds(0.4f);
        if(!hurt){
            Instantiate(Riu,ban.transform.position,Quaternion.identity);
        }
    }
public void Skill3(){
    
      if(ground && !hurt && !sk1 && !sk2){
        t3 =0;
        sk3 = true;
        StartCoroutine(SKK3());
    }
}
    
        private IEnumerator SKK3(){
                                yield return new WaitForSeconds(0.2f);
        if(!hurt){
            Instantiate(Tau,ck.transform.position,Quaternion.identity);
        }
    }
    /// <summary>
    /// Every hit tag sets hurt, which stops movement and attacks until the matching damage timer
    /// clears it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col){
        if(col.tag =="danh1" ){
            GetComponent<AudioSource>().Play();
        hurt = true;
        hurt1 =true;
        // Range(1,9) gives 1 to 8, so one hit in eight sets die and launches the fighter away from
        // the collider at (speed, jumpHigh). Otherwise it slides away at speed/2 with no vertical
        // speed.
        int i = UnityEngine.Random.Range(1,9);
        if(i ==1){
            die = true;
            if(transform.position.x  >col.transform.position.x ){
                mybody.velocity = new Vector2(speed,jumpHigh);
            }else{
                 mybody.velocity = new Vector2(-speed,jumpHigh);
            }
        }else{
            if(transform.position.x  >col.transform.position.x ){
                mybody.velocity = new Vector2(speed/2,0);
            }else{
                 mybody.velocity = new Vector2(-speed/2,0);
            }
        }
        }
        if(col.tag == "cau1"){
            hurt = true;
        hurt2 =true;
           int i = UnityEngine.Random.Range(1,9);
        if(i ==1){
            die = true;
            if(transform.position.x  >col.transform.position.x ){
                mybody.velocity = new Vector2(speed,jumpHigh);
            }else{
                 mybody.velocity = new Vector2(-speed,jumpHigh);
            }
        }else{
            if(transform.position.x  >col.transform.position.x ){
                mybody.velocity = new Vector2(speed/2,0);
            }else{
                 mybody.velocity = new Vector2(-speed/2,0);
            }
        }
        }
        // box1 forces die and heavy damage without changing velocity.
        if(col.tag == "box1"){
            hurt = true;
        hurt2 =true;
        die = true;
        }
        // bay1 and kik1 always set die and launch with a fixed horizontal speed of 10 instead of
        // speed.
        if(col.tag == "bay1"){
           hurt = true;
        hurt1 =true; 
        die = true;
           
            if(transform.position.x  >col.transform.position.x ){
                mybody.velocity = new Vector2(10f,jumpHigh);
            }else{
                 mybody.velocity = new Vector2(-10f,jumpHigh);
            }
        }
        if(col.tag == "kik1"){
           hurt = true;
        hurt2 =true;
        die = true;
           
            if(transform.position.x  >col.transform.position.x ){
                mybody.velocity = new Vector2(10f,jumpHigh);
            }else{
                 mybody.velocity = new Vector2(-10f,jumpHigh);
            }
        }
       
        // Colliders without a SpriteRenderer are skipped here.
        if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName == "stone"){
             // Update clears this when the damage timers end.
             myanim.SetBool("stone",true);
          }
      
    }
    
    /// <summary>
    /// Runs on every physics step while the collider overlaps, so these tags keep re-setting the
    /// hurt flags. len1 keeps lifting the fighter at 3 units per second.
    /// </summary>
    void OnTriggerStay2D(Collider2D col){
         if(col.tag == "box1"){
            hurt = true;
        hurt2 =true;
        die = true;
        }
        if(col.tag == "giu1"){
            hurt = true;
        hurt2 =true;
        }
        if(col.tag == "len1"){
            hurt = true;
            hurt1 =true;
            die = true;
            mybody.velocity = new Vector2(0,3);
        }
        if(col.tag == "cau1"){
            hurt = true;
        hurt2 =true;
        // The 1-in-8 roll repeats every step. Over 10 steps the chance of no launch is (7/8)^10,
        // about 0.26.
        int i = UnityEngine.Random.Range(1,9);
        if(i ==1){
            die = true;
            if(transform.position.x  >col.transform.position.x ){
                mybody.velocity = new Vector2(speed,jumpHigh);
            }else{
                 mybody.velocity = new Vector2(-speed,jumpHigh);
            }
        }else{
            if(transform.position.x  >col.transform.position.x ){
                mybody.velocity = new Vector2(speed/2,0);
            }else{
                 mybody.velocity = new Vector2(-speed/2,0);
            }
        }
        }
    }
}
