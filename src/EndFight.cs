/*
 * Shows the thoat object two seconds after the shared player health HealthPla.Mau reaches zero or
 * below.
 */
using UnityEngine;
using System.Collections;

public class EndFight : MonoBehaviour {
	public GameObject thoat;
	void Update () {
		if (HealthPla.Mau <= 0){
			// A new delayed activation starts on every frame while the health stays at or below
			// zero.
			StartCoroutine (KetThuc());
		}
	}
	IEnumerator KetThuc () {
		yield return new WaitForSeconds (2f);
		thoat.SetActive (true);
	}
}
