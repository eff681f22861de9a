/*
 * Shows saved gold in the shop. Each frame it writes the static va back under "goldd", so changes
 * other code makes to va are saved. Qui loads the scene named ten.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopBu : MonoBehaviour
{
    public string ten;
    public int vang;
    public static int va;
    public GameObject score;
    void Start()
    {
        va = PlayerPrefs.GetInt("goldd");
    }
    // Update is called once per frame
    void Update()
    {
        PlayerPrefs.SetInt("goldd", va);
        vang = va;
        score.GetComponent<Text>().text = "" + vang +" K";
    }
    public void Qui()
    {
        SceneManager.LoadScene(ten);
    }
}
