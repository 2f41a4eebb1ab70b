// Stand-in for the interstitial-ad service on "adcallhere": nothing is shown; a request is
// recorded so a run can show it.
using UnityEngine;

public class intersial : MonoBehaviour
{
    public void RequestInterstitial()
    {
        Engine.played.Add("interstitial requested");
    }
}
