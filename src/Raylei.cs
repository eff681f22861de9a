/*
 * Moves a 2D character through a Rigidbody2D and an Animator; Control36 finds it, compares t1–t3
 * with max1–max3 to show its b1–b3, and forwards its public methods. The input methods set flags
 * and Update turns them into velocity. Update also runs the attack, skill and hurt timers and
 * copies all the state into Animator parameters through Aniim. The skill guards keep skills from
 * overlapping, and each skill freezes speed and jumpHigh while it runs. Skill1 spawns cheem at da,
 * and Skill2 fires a nine-shot volley from the ban points. The trigger and collision callbacks set
 * the hurt flags, the knockback and dinh, which Update reads on later frames.
 */
using UnityEngine;
using System.Collections;
public class Raylei : MonoBehaviour {
private Rigidbody2D  mybody;
private Animator myanim;
public float speed;
public float jumpHigh;
private bool R , L ;
public bool ground;
public bool doubleJump;
public Transform  ce;
public LayerMask  las;
public bool  att;
public float attTimer;
public float  MaxAttTimer;
public Transform[] ban;
public Transform da;
public bool  sk1;
public bool  sk2;
public bool  sk3;
public GameObject Dan;
public GameObject cheem;
public float  demSkil1;
public float  demSkil2;
public float  demSkil3;
public float  t1;
public float  t2;
public float  t3;
public float  max1;
public float max2;
public float max3;
public bool  hurt;
public bool  hurt1;
public bool  hurt2;
public float hu1;
public float hu2;
private float ht1;
private float ht2;
public bool  die;
public bool  chet;
public float  Mau;
public float mauMax;
public bool  dinh;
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
// The counters rise every frame and only the Skill methods set them back to 0, so Control36 sees a
// button once max seconds have passed since that skill last started.
t1+=Time.deltaTime;
t2+=Time.deltaTime;
t3+=Time.deltaTime;
if(HealthPla.Mau<0){
chet=true;
}
Aniim();
// The ground check is a 0.1-radius overlap at ce against las; JuMp and the skill guards use the
// value from the latest Update.
ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
// While hurt, dinh or die holds, input does not set velocity, so knockback keeps its effect; with
// both flags set, R is applied last and wins.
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
// For example, during sk1 speed and jumpHigh are 0 for just over 1 second, then become 10 and 12,
// whatever the inspector held.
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
// TruMau runs once per frame while hurt1 holds, until ht1 passes hu1.
HealthPla.TruMau();
ht1+=Time.deltaTime;
if(ht1>hu1){
// When hurt2 is still active, the flags stay set so that the hurt2 window alone ends the hurt
// state.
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
// Facing lives only in the sign of localScale.x, which ATTACKK and both coroutines read; sk3
// blocks turning and new movement.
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
// This follows the grounded branch with the same ground value, so one call never jumps twice; the
// air jump returns when Update sees ground.
if(!ground && !doubleJump){
mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
doubleJump=true;
}
}
/// <summary>
/// The nudge is a quarter of speed in the facing direction; att stays set until attTimer exceeds
/// MaxAttTimer in Update.
/// </summary>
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
// Requiring ground, no hurt and no other running skill keeps the skills exclusive.
if(ground && !hurt && !sk3 && !sk2){
ce.GetComponent<AudioSource>().Play();
t1=0;
sk1=true;
StartCoroutine(SKK1());
} 
}  
IEnumerator SKK1(){
// One cheem spawns at da 0.2 seconds after the call unless hurt, chet or die holds then; it is
// mirrored in x when the character faces left.
yield return new WaitForSeconds(0.2f);
if(!hurt && !chet && !die){
GameObject BanClone=Instantiate(cheem,da.transform.position,Quaternion.identity) as GameObject;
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
StartCoroutine(SKK2());
}
}

IEnumerator SKK2(){
// Nine shots cycle through ban[0], ban[1] and ban[2] at 0.2, 0.3, 0.4, then 0.6, 0.7, 0.8, then
// 1.0, 1.1 and 1.2 seconds, all inside sk2's 1.5-second freeze. ban needs at least three entries.
// None of these shots checks hurt, chet or die.
yield return new WaitForSeconds(0.2f);
GameObject BanClone=Instantiate(Dan,ban[0].transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone.transform.localScale.x;
t=-t;
BanClone.transform.localScale=new Vector3(t,BanClone.transform.localScale.y,1);
}
yield return new WaitForSeconds(0.1f);
GameObject BanClone1=Instantiate(Dan,ban[1].transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone1.transform.localScale.x;
t=-t;
BanClone1.transform.localScale=new Vector3(t,BanClone1.transform.localScale.y,1);
}
yield return new WaitForSeconds(0.1f);
GameObject BanClone2=Instantiate(Dan,ban[2].transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone2.transform.localScale.x;
t=-t;
BanClone2.transform.localScale=new Vector3(t,BanClone2.transform.localScale.y,1);
}
yield return new WaitForSeconds(0.2f);
GameObject BanClone3=Instantiate(Dan,ban[0].transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone3.transform.localScale.x;
t=-t;
BanClone3.transform.localScale=new Vector3(t,BanClone3.transform.localScale.y,1);
}
yield return new WaitForSeconds(0.1f);
GameObject BanClone4=Instantiate(Dan,ban[1].transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone4.transform.localScale.x;
t=-t;
BanClone4.transform.localScale=new Vector3(t,BanClone4.transform.localScale.y,1);
}
yield return new WaitForSeconds(0.1f);
GameObject BanClone5=Instantiate(Dan,ban[2].transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone5.transform.localScale.x;
t=-t;
BanClone5.transform.localScale=new Vector3(t,BanClone5.transform.localScale.y,1);
}
yield return new WaitForSeconds(0.2f);
GameObject BanClone6=Instantiate(Dan,ban[0].transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone6.transform.localScale.x;
t=-t;
BanClone6.transform.localScale=new Vector3(t,BanClone6.transform.localScale.y,1);
}
yield return new WaitForSeconds(0.1f);
GameObject BanClone7=Instantiate(Dan,ban[1].transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone7.transform.localScale.x;
t=-t;
BanClone7.transform.localScale=new Vector3(t,BanClone7.transform.localScale.y,1);
}
yield return new WaitForSeconds(0.1f);
GameObject BanClone8=Instantiate(Dan,ban[2].transform.position,Quaternion.identity) as GameObject;
if(transform.localScale.x<0){
float t=BanClone8.transform.localScale.x;
t=-t;
BanClone8.transform.localScale=new Vector3(t,BanClone8.transform.localScale.y,1);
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
// Integer Random.Range(1,9) yields 1 to 8, so a high launch away from the collider happens 1 time
// in 8; otherwise the character gets a flat push at half speed.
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
// Triggers without a SpriteRenderer are skipped here.
if(col.gameObject.GetComponent<SpriteRenderer>() != null && col.gameObject.GetComponent<SpriteRenderer>().sortingLayerName=="stone"){
// stone stays true until a hurt window ends in Update.
myanim.SetBool("stone",true);
}
}
void OnTriggerStay2D(Collider2D col){
// This callback repeats on every physics step during the overlap, so the hurt windows keep
// restarting and cau1 rolls again on each call.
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
// len1 lifts the character straight up at a quarter of jumpHigh.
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
// dinh holds only for a wall contact while airborne; any other contact reported that step clears
// it.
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
