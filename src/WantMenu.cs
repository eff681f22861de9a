/*
 * Menu button handlers that load scenes named in inspector fields, refreshing a saved "pla1" value
 * and a QCfull reference every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class WantMenu : MonoBehaviour
{
    public string ten1 ,sho,man;
    public int k ;
    public QCfull qc;
    void Update()
    {
        qc = FindObjectOfType<QCfull>();
        k = PlayerPrefs.GetInt("pla1");
    }

    public void Fightt()
    {
        // When the saved "pla1" value is zero, Fightt does nothing.
        if (k != 0)
        {
            SceneManager.LoadScene(ten1);
        }else
        {

        }
    }
    public void Rankk()
    {
    }
    public void Buy()
    {
        SceneManager.LoadScene(sho);
    }
    public void Quitt()
    {
        // Quitt removes the QCfull object found in Update before leaving.
        Destroy(qc.gameObject);
        SceneManager.LoadScene(man);
    }
    public void Dele()
    {
        PlayerPrefs.DeleteAll();
    }
}
