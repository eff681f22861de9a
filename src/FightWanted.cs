/*
 * Spawns the saved fighters at the Sum point and then their control object. Start reads three
 * saved indices. After 0.2 seconds, play[k-1] is placed at Sum's x and y with the prefab's own z,
 * and the optional playy entries n and p follow. Two seconds later Contr[k-1] appears at its
 * prefab position.
 */
using UnityEngine;
using System.Collections;

public class FightWanted : MonoBehaviour {
	public int k;
	public int n;
	public int p;
	public GameObject[] play;
	public GameObject[] playy;
	public GameObject[] Contr;
	public Transform Sum;
	void Start () {
		k = PlayerPrefs.GetInt ("pla1");
		n = PlayerPrefs.GetInt ("pla11");
		p = PlayerPrefs.GetInt ("pla111");
		StartCoroutine (Summon());
	}
	IEnumerator Summon () {
		yield return new WaitForSeconds (0.2f);
			// k is used as a 1-based index without a check, so it must lie between 1 and
			// play.Length; k of 2 spawns play[1].
			Instantiate (play [k - 1], new Vector3 (Sum.transform.position.x ,
		                                        Sum.transform.position.y , play[k-1].transform.position.z), Quaternion.identity);
		// n and p are 1-based as well, and 0 means no extra fighter.
		if (n > 0){
		Instantiate (playy [n - 1], new Vector3 (Sum.transform.position.x ,
		                          Sum.transform.position.y , playy[n-1].transform.position.z), Quaternion.identity);	
		}
		if (p > 0){
		Instantiate (playy [p - 1], new Vector3 (Sum.transform.position.x ,
		                               Sum.transform.position.y , playy[p-1].transform.position.z), Quaternion.identity);	
		}
		yield return new WaitForSeconds (2f);
		Instantiate (Contr [k - 1], Contr[k-1].transform.position, Quaternion.identity);
	}
}
