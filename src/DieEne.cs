/*
 * Destroys this object on its first collision or trigger contact with anything not tagged "ene",
 * "ground" or "wall".
 */
using UnityEngine;

public class DieEne : MonoBehaviour {
	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag != "ene" && col.gameObject.tag != "ground" && col.gameObject.tag != "wall"){
			Destroy (gameObject);
		}
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag != "ene" && col.gameObject.tag != "ground" && col.gameObject.tag != "wall"){
			Destroy (gameObject);	
		}
	}
}
