/*
 * Keeps the saved gold and wanted counts in the static fields Gold and wan, which other code can
 * change. Start seeds first-run defaults of 100000 and 0. Update writes both back to PlayerPrefs
 * every frame and shows them in two UI Text components, with gold followed by " K".
 */
using UnityEngine;

public class Goldd : MonoBehaviour {
	public int GoldBegin;
	public static int Gold;
	public static int wan;
	public int vang;
	public int Truynaa;
	public GameObject score;
	public GameObject wantedd;
	void Start () {
		if (!PlayerPrefs.HasKey ("goldd")) {
			PlayerPrefs.SetInt ("goldd", 100000);
			Gold = PlayerPrefs.GetInt ("goldd");
		} else {
			Gold = PlayerPrefs.GetInt ("goldd");
		}
		if (!PlayerPrefs.HasKey ("wantedd")) {
			PlayerPrefs.SetInt ("wantedd", 0);
			wan = PlayerPrefs.GetInt ("wantedd");
		} else {
			wan = PlayerPrefs.GetInt ("wantedd");
		}
	}
	void Update () {
		PlayerPrefs.SetInt ("goldd", Gold);
		PlayerPrefs.SetInt ("wantedd", wan);
		// The instance fields only mirror the static values.
		vang = Gold;
		Truynaa = wan;
		score.GetComponent<UnityEngine.UI.Text> ().text = "" + Gold + " K";
		wantedd.GetComponent<UnityEngine.UI.Text> ().text = "" + Truynaa;
	}
}
