// Stand-in for the IronSource ad SDK (not its code): there is no ad network here. loadInterstitial makes one
// interstitial ready and showInterstitial shows it and uses it up; init makes a rewarded video available.
using System;
using UnityEngine;

public class IronSource
{
    private bool m_InterstitialReady;
    private bool m_RewardedVideoAvailable;

    public static IronSource Agent { get; } = new IronSource();

    /// <summary>
    /// Availability is set and its event fires inside this call; the real SDK reports it later,
    /// once an ad has loaded.
    /// </summary>
    public void init(string appKey)
    {
        Debug.Log("ad SDK started with app key " + appKey);
        m_RewardedVideoAvailable = true;
        IronSourceEvents.AvailabilityChanged(true);
    }

    public void loadInterstitial()
    {
        m_InterstitialReady = true;
    }

    public bool isInterstitialReady()
    {
        return m_InterstitialReady;
    }

    public void showInterstitial()
    {
        Debug.Log(m_InterstitialReady ? "ad: interstitial shown" : "ad: no interstitial ready");
        m_InterstitialReady = false;
    }

    public bool isRewardedVideoAvailable()
    {
        return m_RewardedVideoAvailable;
    }

    public void showRewardedVideo()
    {
        IronSourceEvents.ShowRewardedVideo(m_RewardedVideoAvailable);
    }
}

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    internal static void AvailabilityChanged(bool available)
    {
        onRewardedVideoAvailabilityChangedEvent?.Invoke(available);
    }

    /// <summary>
    /// All the events of one view fire here at once, with an empty placement.
    /// </summary>
    internal static void ShowRewardedVideo(bool available)
    {
        if (!available)
        {
            onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError());
            return;
        }
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdStartedEvent?.Invoke();
        Debug.Log("ad: rewarded video shown");
        onRewardedVideoAdEndedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement());
        onRewardedVideoAdClosedEvent?.Invoke();
    }
}

public class IronSourcePlacement
{
}

public class IronSourceError
{
}
