/*
 * Destroys this object on its first collision or trigger contact with anything not tagged "pla",
 * "ground" or "wall".
 */
using UnityEngine;

public class DiePla : MonoBehaviour {
	void OnCollisionEnter2D (Collision2D col) {
		if (col.gameObject.tag != "pla" && col.gameObject.tag != "ground" && col.gameObject.tag != "wall"){
			Destroy (gameObject);
		}
	}
	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag != "pla" && col.gameObject.tag != "ground" && col.gameObject.tag != "wall"){
			Destroy (gameObject);	
		}
	}
}
