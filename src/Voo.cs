/*
 * Starts a delayed self-destruction, n seconds later, on any collision or trigger contact with
 * something not tagged "pla", "ground" or "wall".
 */
using UnityEngine;
using System.Collections;

public class Voo : MonoBehaviour {
	public float n;
	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag != "pla" && col.gameObject.tag != "ground" && col.gameObject.tag != "wall"){
			// Each qualifying contact starts another timer, and the earliest one to finish removes
			// the object.
			StartCoroutine (NOO());
		}
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag != "pla" && col.gameObject.tag != "ground" && col.gameObject.tag != "wall"){
			StartCoroutine (NOO());	
		}
	}
	IEnumerator NOO (){
		yield return new WaitForSeconds (n);
		Destroy (gameObject);
	}
}
