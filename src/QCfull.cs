using UnityEngine;

/// <summary>
/// The full-screen ad object. PlayServe spawns it once, it stays across scene loads, and
/// WantMenu.Quitt destroys it before returning to the title scene.
/// </summary>
public class QCfull : MonoBehaviour {
	void Start () {
		DontDestroyOnLoad (gameObject);
	}
}
