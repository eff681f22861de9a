/*
 * Sets up Google Play Games at scene start and reports the saved "wantedd" value to a leaderboard.
 * Start creates the ad prefab only when no QCfull is found, then activates the platform and asks
 * for sign-in. Showwww opens the leaderboard UI when signed in, or asks for sign-in again.
 */
using GooglePlayGames;

using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class PlayServe : MonoBehaviour
{
    public QCfull qc;
    public GameObject ad;
    string leaderboard = "YOUR_LEADERBOARD_ID";

    void Start()
    {
       
        qc = FindObjectOfType<QCfull>();
        if (qc == null)
        {
            // Creating a copy only when none is found keeps a single QCfull in the scene.
            Instantiate(ad, ad.transform.position, Quaternion.identity);
        }
        PlayGamesPlatform.Activate();
        LogIN();
        // This reads the sign-in state at the moment it runs, so the score is reported only if the
        // user already counts as authenticated.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(PlayerPrefs.GetInt("wantedd"), leaderboard, (bool success) => { });
        }
     
      
    }
    public void LogIN()
    {
    
      
            Social.localUser.Authenticate((bool success) => {
                           if (success)
                           {
                               Debug.Log("You've successfully logged in");
                           }
                           else
                           {
                               Debug.Log("Login failed for some reason");
                           }
                       });
        

    }

    public void Showwww()
    {

        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
        }
        else {
            Social.localUser.Authenticate((bool success) => { });
        }
    }
}
