/*
 * Tracks a run's gold and score in static counters that enemies add to. It shows them on two Text
 * objects each frame and adds the run's totals to the saved values when LuuVang is called.
 */
using UnityEngine.UI;
using UnityEngine;

public class Kiemvang : MonoBehaviour
{
    public int vang;
    public static int va;
    public GameObject score;
    public GameObject diem;
    public static int wan;
    public int Truynaa;
    int GoldH, BountyH;
    void Start()
    {
        va = 0;
        wan = 0;
        GoldH = PlayerPrefs.GetInt("goldd");
        BountyH = PlayerPrefs.GetInt("wantedd");
    }

    // Update is called once per frame
    void Update()
    {
        vang = va;
        score.GetComponent<Text>().text = " "+vang * 8+ " K";
        Truynaa = wan;
        diem.GetComponent<Text>().text = "Score: "+Truynaa*10;
    }
    public void LuuVang()
    {
        // Each call adds the run's totals again, so two calls count the run twice.
        GoldH += vang *8;
        PlayerPrefs.SetInt("goldd", GoldH);
        BountyH += Truynaa*10;
        PlayerPrefs.SetInt("wantedd", BountyH);
    }
}
