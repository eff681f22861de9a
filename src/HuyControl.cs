/*
 * Destroys this object as soon as either the shared player health or the enemy health reaches zero
 * or below.
 */
using UnityEngine;

public class HuyControl : MonoBehaviour {
	void Update () {
		if (HealthPla.Mau <= 0 || HealthEne.Mau <= 0) {
			Destroy (gameObject);
		}
	}
}
