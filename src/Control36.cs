/*
 * Finds the scene's Raylei once in Start, then each frame shows Chan only while Time.timeScale is
 * nonzero and shows each of b1–b3 only once the player's matching t counter has reached its max.
 * The public methods forward directly to the player's movement, jump, attack and skill methods.
 */
using UnityEngine;
using UnityEngine.UI;
public class  Control36: MonoBehaviour {
public  Raylei player;
public  GameObject b1;
public  GameObject b2;
public  GameObject b3;
public  GameObject Chan;
void Start () {
player=FindObjectOfType<Raylei>();
}

// Update is called once per frame
void Update () {

if(Time.timeScale==0){
Chan.SetActive(false);
}
else{
Chan.SetActive(true);
}
if(player.t1>=player.max1){
b1.SetActive(true);
}
else{
b1.SetActive(false);
}
if(player.t2>=player.max2){
b2.SetActive(true);
}
else{
b2.SetActive(false);
}
if(player.t3>=player.max3){
b3.SetActive(true);
}
else{
b3.SetActive(false);
}
}
public void cLeft(){
player.Left();
}
public void cRight(){
player.Right();
}
public void cThoi(){
player.Thooi();
}
public void dJumpp(){
player.JuMp();
}
public void eAttackkkk(){
player.ATTACKK();
}
public void fSkill1(){
player.Skill1();
}
public void gSkill2(){
player.Skill2();
}
public void hSkill3(){
player.Skill3();
}
}
