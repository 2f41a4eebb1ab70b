// Stand-in for the AdColony reward-video service: no ads are fetched or shown. Configure readies
// one video for its zones, IsVideoAvailable tells whether a readied one waits, and ShowVideoAd
// records the showing and uses the video up.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    static readonly HashSet<string> ready = new HashSet<string>();

    public static void Configure(string version, string appId, string[] zoneIds)
    {
        foreach (string zone in zoneIds) ready.Add(zone);
    }

    public static bool IsVideoAvailable(string zoneId) { return ready.Contains(zoneId); }

    public static bool ShowVideoAd(string zoneId)
    {
        if (!ready.Remove(zoneId)) return false;
        Engine.played.Add("video ad " + zoneId);
        return true;
    }
}
