// Stand-in for the phone plugin behind the sign-in and leaderboard service and the banner ad, which
// can't run here: it signs in a local player, keeps the posted score and shows or hides the banner,
// printing each. It reaches no service and shows no ad.
using System;
using UnityEngine;

[Serializable]
public class androidPlugin : MonoBehaviour
{
    public bool loggedIn;
    public int postedScore;
    public bool bannerShown;

    public void login()
    {
        loggedIn = true;
        Debug.Log("login: local player");
    }

    public void postScore(int score)
    {
        postedScore = score;
        Debug.Log("postScore " + score);
    }

    public void bannerShow()
    {
        bannerShown = true;
        Debug.Log("bannerShow");
    }

    public void bannerHide()
    {
        bannerShown = false;
        Debug.Log("bannerHide");
    }
}
