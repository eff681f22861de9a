/*
 * Moves a 2D character through a Rigidbody2D and an Animator, using flag fields that the public
 * methods set and Update consumes. Left and Right set direction flags and flip localScale, and
 * Update turns those flags into velocity. Update also counts down the attack, skill and hurt
 * windows. Each skill freezes speed and jumpHigh while it runs, and the skills' guards keep them
 * from overlapping; Skill1 also starts a timed volley coroutine. The trigger and collision
 * callbacks set the hurt flags and knockback that Update later clears, and Aniim copies the flags
 * into Animator parameters every frame.
 */
using UnityEngine;
using System.Collections;
public class Gaarp : MonoBehaviour {
private Rigidbody2D  mybody;
private Animator myanim;
public  float speed;
public  float jumpHigh;
private bool R , L ;
public  bool ground;
public  bool   doubleJump;
public  Transform  ce;
public LayerMask  las;
public  bool  att;
public  float attTimer;
public  float  MaxAttTimer;
public  Transform ban;
public  bool  sk1;
public  bool  sk2;
public  bool  sk3;
public  GameObject Dan;
public  float  demSkil1;
public  float  demSkil2;
public  float  demSkil3;
public  float  t1;
public  float  t2;
public  float  t3;
public  float  max1;
public  float max2;
public  float max3;
public  bool  hurt;
public  bool  hurt1;
public  bool  hurt2;
public  float hu1;
public  float hu2;
private float ht1;
private float ht2;
public  bool  die;
public  bool  chet;
public  float  Mau;
public  float mauMax;
public  bool  dinh;
void Start () {
Mau=mauMax;
t1=0;
t2=0;
t3=0;
mybody=GetComponent<Rigidbody2D >();
myanim=GetComponent<Animator>();
}
// Update is called once per frame
void Update () {
// t1–t3 grow without limit and only the Skill methods reset them, so each holds the seconds since
// that skill last started.
t1+=Time.deltaTime;
t2+=Time.deltaTime;
t3+=Time.deltaTime;
if(HealthPla.Mau<0){
chet=true;
}
Aniim();
ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
// Skipping input velocity while hurt, dinh or die holds keeps knockback from the trigger callbacks
// from being overwritten; if both L and R are set, R wins because it is written last.
if(!hurt && !dinh && !die){
if(L){
mybody.velocity=new Vector2(-speed,mybody.velocity.y);
}
if(R){
mybody.velocity=new Vector2(speed,mybody.velocity.y);
}
}
if(ground){
doubleJump=false;
}
if(att){
attTimer+=Time.deltaTime;
if(attTimer>MaxAttTimer){
attTimer=0;
att=false;
}
}
// skill1
if(sk1){
// While sk1 holds, speed and jumpHigh are 0, so walking, jumps, attack nudges and knockback lose
// their force; once demSkil1 passes 1 second they become 10 and 12 whatever the inspector held.
speed=0;
jumpHigh=0;
demSkil1+=Time.deltaTime;
if(demSkil1>1){
speed=10;
jumpHigh=12;
demSkil1=0;
sk1=false;
}
}
else{
demSkil1=0;
}
// skill2
if(sk2){
speed=0;
jumpHigh=0;
demSkil2+=Time.deltaTime;
if(demSkil2>1.5f){
speed=10;
jumpHigh=12;
demSkil2=0;
sk2=false;
}
}
else{
demSkil2=0;
}
// skill3
if(sk3){
speed=0;
jumpHigh=0;
demSkil3+=Time.deltaTime;
if(demSkil3>1.5f){
speed=10;
jumpHigh=12;
demSkil3=0;
sk3=false;
}
}
else{
demSkil3=0;
}
// HURT
if(hurt1){
// TruMau runs on every frame that hurt1 holds, so its total effect grows with the frame count
// until ht1 passes hu1.
HealthPla.TruMau();
ht1+=Time.deltaTime;
if(ht1>hu1){
// When hurt2 is still running, hurt, die and stone stay set, so the longer of the two windows
// decides when control returns.
if (!hurt2) {
	myanim.SetBool("stone",false);
	die=false;
	hurt=false;
}
ht1=0;
hurt1=false;
}
}
if(hurt2){
HealthPla.TruNhiuMau();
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
//---------- Code dieu khien

public void Left(){
if(!sk3){
transform.localScale=new Vector3(-3.2f,3.2f,1);
L=true;
}
}
public void Right(){
if(!sk3){
transform.localScale=new Vector3(3.2f,3.2f,1);
R=true;
}
}
public void Thooi(){
R=false;
L=false;
mybody.velocity=new Vector2(0,mybody.velocity.y);
}
public void JuMp(){
if(ground){
mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
}
// This uses the same ground value as the branch above, so a call jumps at most once; one extra air
// jump is allowed until Update sees ground again.
if(!ground && !doubleJump){
mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
doubleJump=true;
}
}
public void ATTACKK(){
att=true;
if(transform.localScale.x>0){
mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
}
else{
mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
}
}
// skill1
public void Skill1(){
// No skill starts while airborne or hurt, or while another skill that would conflict is running;
// resetting t1 restarts its counter.
if(ground && !hurt && !sk3 && !sk2){
ban.GetComponent<AudioSource>().Play();
t1=0;
sk1=true;
StartCoroutine(SKK1());
} 
}  
IEnumerator SKK1(){
// Shots leave at 0.1, 0.3 and 0.5 seconds after the call. Each is skipped if hurt, chet or die
// holds at that moment, and each is mirrored in x when localScale.x is negative.
yield return new WaitForSeconds(0.1f);
if(!hurt && !chet && !die){
GameObject BanClone=Instantiate(Dan,ban.transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone.transform.localScale.x;
t=-t;
BanClone.transform.localScale=new Vector3(t,BanClone.transform.localScale.y,1);
}
}
yield return new WaitForSeconds(0.2f);
if(!hurt && !chet && !die){
GameObject BanClone=Instantiate(Dan,ban.transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone.transform.localScale.x;
t=-t;
BanClone.transform.localScale=new Vector3(t,BanClone.transform.localScale.y,1);
}
}
yield return new WaitForSeconds(0.2f);
if(!hurt && !chet && !die){
GameObject BanClone=Instantiate(Dan,ban.transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone.transform.localScale.x;
t=-t;
BanClone.transform.localScale=new Vector3(t,BanClone.transform.localScale.y,1);
}
}

}
// skill2
public void Skill2(){
if(ground && !hurt && !sk3 && !sk1){
ce.GetComponent<AudioSource>().Play();
t2=0;
sk2=true;
}
}
// skill3
public void Skill3(){
if(ground && !hurt && !sk1 && !sk2){
ce.GetComponent<AudioSource>().Play();
t3=0;
sk3=true;
}
}
void OnTriggerEnter2D(Collider2D col){
if(col.tag=="danh1"){
GetComponent<AudioSource>().Play();
hurt=true;
hurt1=true;
// Integer Random.Range excludes its upper bound, so a is 1 to 8 and the launch happens with a 1 in
// 8 chance; otherwise the push is half speed away from the collider with no lift.
int a=Random.Range(1,9);
if(a==1){
die=true;
if(transform.position.x>col.transform.position.x){
mybody.velocity=new Vector2(speed,jumpHigh);
}
else{
mybody.velocity=new Vector2(-speed,jumpHigh);
}
}
else{
if(transform.position.x>col.transform.position.x){
mybody.velocity=new Vector2(speed/2,0);
}
else{
mybody.velocity=new Vector2(-speed/2,0);
}
}
}
if(col.tag=="cau1"){
hurt=true;
hurt2=true;
int b=Random.Range(1,9);
if(b==1){
die=true;
if(transform.position.x>col.transform.position.x){
mybody.velocity=new Vector2(speed,jumpHigh);
}
else{
mybody.velocity=new Vector2(-speed,jumpHigh);
}
}
else{
if(transform.position.x>col.transform.position.x){
mybody.velocity=new Vector2(speed/2,0);
}
else{
mybody.velocity=new Vector2(-speed/2,0);
}
}

}
if(col.tag=="box1"){
hurt=true;
hurt2=true;
die=true;

}
if(col.tag=="bay1"){
hurt=true;
hurt1=true;
die=true;
if(transform.position.x>col.transform.position.x){
mybody.velocity=new Vector2(speed,jumpHigh);
}
else{
mybody.velocity=new Vector2(-speed,jumpHigh);
}

}
if(col.tag=="kik1"){
hurt=true;
hurt2=true;
die=true;
if(transform.position.x>col.transform.position.x){
mybody.velocity=new Vector2(speed,jumpHigh);
}
else{
mybody.velocity=new Vector2(-speed,jumpHigh);
}

}
// Every trigger reaches this check; objects without a SpriteRenderer are skipped.
if(col.gameObject.GetComponent<SpriteRenderer>()!=null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName=="stone"){
myanim.SetBool("stone",true);
}
}
void OnTriggerStay2D(Collider2D col){
// This runs on every physics step while the overlap lasts, so these tags keep setting the hurt
// flags and the windows restart as soon as they end; cau1 rolls its 1 in 8 chance again on every
// call.
if(col.tag=="box1"){
hurt=true;
hurt2=true;
die=true;

}
if(col.tag=="giu1"){
hurt=true;
hurt2=true;
}
if(col.tag=="len1"){
hurt=true;
hurt1=true;
die=true;
mybody.velocity=new Vector2(0,jumpHigh/4);

}
if(col.tag=="cau1"){
hurt=true;
hurt2=true;
int a=Random.Range(1,9);
if(a==1){
die=true;
if(transform.position.x>col.transform.position.x){
mybody.velocity=new Vector2(speed,jumpHigh);
}
else{
mybody.velocity=new Vector2(-speed,jumpHigh);
}
}
else{
if(transform.position.x>col.transform.position.x){
mybody.velocity=new Vector2(speed/2,0);
}
else{
mybody.velocity=new Vector2(-speed/2,0);
}
}
}
}
void OnCollisionStay2D(Collision2D col){
// dinh marks contact with a wall while airborne, which stops L and R from setting velocity; a
// non-wall contact reported in the same step clears it.
if(col.gameObject.tag=="wall" && !ground){
dinh=true;
}
else{
dinh=false;
}
}
void OnCollisionExit2D(Collision2D col){
if(col.gameObject.tag=="wall"){
dinh=false;
}
}
}
