// Stand-in for the Vungle ad network plugin, written from the game's calls: an ad plays at once and
// reports that it started and finished, so the rewards run.
using System;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    /// <summary>Starts a session of the ad network; listeners of an earlier session are dropped.</summary>
    public static void init(string androidAppId, string iosAppId)
    {
        onAdStartedEvent = null;
        onAdFinishedEvent = null;
        Debug.Log("[Vungle] initialized");
    }

    public static void playAd(bool incentivized, string user, int orientation)
    {
        Debug.Log("[Vungle] ad played");
        onAdStartedEvent?.Invoke();
        onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = true });
    }
}
