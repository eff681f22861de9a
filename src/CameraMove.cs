using UnityEngine;

/// <summary>
/// Follows the hero along x only, keeping its own y and z.
/// </summary>
public class CameraMove : MonoBehaviour {
	public GameObject pla;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Searched every frame so a newly spawned hero gets picked up.
		pla = GameObject.FindGameObjectWithTag ("pla");
		// A max step of 30 per frame means it snaps to the hero for any nearby gap.
		transform.position = Vector3.MoveTowards (transform.position ,
		                                          new Vector3 (pla.transform.position.x ,
		              transform.position.y , transform.position.z) , 30); 
	}
}
