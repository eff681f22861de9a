/*
 * Waits t seconds, spawns No at this object's position with no rotation, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class TuHuyTuTao : MonoBehaviour {
	public float t;
	public GameObject No;
	void Start () {
		StartCoroutine (SKK());
	}
	IEnumerator SKK () {
		yield return new WaitForSeconds (t);
		Instantiate (No, transform.position, Quaternion.identity);
		Destroy (gameObject);
	}
}
