using UnityEngine;

/// <summary>
/// The health bar of the join's side of a networked fight: Mau fills to mauMax when the scene
/// starts, and the join hero's light (hurt1) and heavy (hurt2) stuns drain it every frame, 1 and 2
/// per second.
/// </summary>
public class HelEne : MonoBehaviour {
	public static float Mau;
	public float mauMax;
	void Start () {
		Mau = mauMax;
	}
	void Update () {
		transform.localScale = new Vector3 (Mathf.Max (Mau, 0) / mauMax, 1, 1);
	}
	public static void TruMau () {
		Mau -= Time.deltaTime;
	}
	public static void TruNhiuMau () {
		Mau -= 2 * Time.deltaTime;
	}
}
