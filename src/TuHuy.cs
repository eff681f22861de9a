/*
 * At start, finds the object named ten and mirrors its own x scale when that object's x scale is
 * not positive, so both face the same way. It then requests its own removal chet seconds ahead on
 * every frame.
 */
using UnityEngine;

public class TuHuy : MonoBehaviour {
	public float chet;
	public GameObject Chu;
	public string ten;
	void Start () {
		Chu = GameObject.Find (ten);
		if (Chu.transform.localScale.x > 0){
			
		}
		else {
			float huyy = transform.localScale.x;
			huyy = -huyy;
			// z is set to 1 whatever it was before.
			transform.localScale = new Vector3 (huyy, transform.localScale.y, 1);
		}
	}
	void Update () {
		Destroy(gameObject, chet);
	}
}
