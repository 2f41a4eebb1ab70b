// Stand-in for the interstitial-ad service on "adcallhere": nothing is shown; a request is
// recorded so a run can show it.
using UnityEngine;

public class intersial : MonoBehaviour
{
    public int requests;

    public void RequestInterstitial()
    {
        requests++;
        Engine.played.Add("interstitial requested");
    }
}
