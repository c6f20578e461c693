/*
 * Configures the inherited ad base with three placement IDs read from ParameterManager, leaving
 * the banner and native IDs empty. It then subscribes handlers to the base's events. Interstitial
 * dismiss and load failure are re-raised as this class's static events, and rewarded-video results
 * go to InstantVideo. AdsEnabled turns ads off for premium players, and CameBackFromGame checks it
 * before trying an in-game interstitial. Init is meant to run once, and Global.Init guards that.
 */
using UnityEngine;
using MIVEFEN.ProjectPluginParameters;
using MIVEFEN.MoPubLib;

public class AdManager : AdManagerBase<AdManager>
{
    public bool Initialized
    {
        get;
        private set;
    }

    private static string logTag = "[AdManager]";

    /// <summary>
    /// Both static events start with an empty delegate, so the handlers below can invoke them
    /// without a null check even when nothing has subscribed.
    /// </summary>
    public static event System.Action InterstitialReceiveFailed = delegate
    {
    };

    public static event System.Action InterstitialClosed = delegate
    {
    };

    public override void Init()
    {
        int entryTimes = 2;

        var parameterManager = ParameterManager.Instance;

        string interstitialEntryId = parameterManager.Get("ads_mopub_fs_entry");
        string interstitialInsessionId = parameterManager.Get("ads_mopub_fs_ingame");
        string rewardedVideoId = parameterManager.Get("ads_mopub_fs_video");
        // Empty IDs are passed for banner and native ads.
        string bannerId = string.Empty;
        string nativeAdId = string.Empty;
        bool interstitialRandom = true;
        bool interstitialFromExitButton = false;
        bool interstitialOnLoadStart = false;
        bool interstitialOnGameStart = false;

        base.Init(entryTimes,
            interstitialEntryId,
            interstitialInsessionId,
            rewardedVideoId,
            bannerId,
            nativeAdId,
            interstitialRandom,
            interstitialFromExitButton,
            interstitialOnLoadStart,
            interstitialOnGameStart);

        // Subscriptions use +=, so a second Init call would attach every handler again and each
        // event would then run its handler twice.
        ListenToRewardedVideoEvents();

        IncrementGameCounter();
        // Initialized becomes true only after the base setup, the subscriptions and the counter
        // increment have all run.
        Initialized = true;
    }

    /// <summary>
    /// Wires up the interstitial, rewarded-video and network-state events, not only the video ones.
    /// </summary>
    private void ListenToRewardedVideoEvents()
    {
        InterstitialReceivedEvent += HandleInterstitialReceivedEvent;
        InterstitialExpiredEvent += HandleInterstitialExpiredEvent;
        InterstitialDismissedEvent += HandleInterstitialDismissedEvent;
        InterstitialReceiveFailedEvent += HandleInterstitialReceiveFailedEvent;

        // Register rewarded video events.
        RewardedVideoReceivedEvent += HandleVideoAdReceived;
        RewardedVideoReceiveFailedEvent += HandleVideoAdReceiveFailed;
        RewardedVideoDismissedEvent += HandleVideoInterstitialAdDismissed;
        RewardedVideoShownEvent += HandleVideoAdFinished;
        RewardedVideoFailedToPlayEvent += HandleVideoInterstitialShowFailed;

        NetworkStateChangedEvent += HandleConnectionStateChangedEvent;
    }

    public override bool AdsEnabled
    {
        get
        {
            return !PlayerData.IsPremium();
        }
    }

    private void HandleConnectionStateChangedEvent(bool available)
    {
        // Unity's object truthiness skips a missing or destroyed InstantVideo, so events that
        // arrive while no video screen exists are dropped.
        if (InstantVideo.instance)
        {
            InstantVideo.instance.ConnectionStateChanged(available);
        }
    }

    private void HandleInterstitialReceivedEvent()
    {
    }

    private void HandleInterstitialExpiredEvent()
    {
    }

    private void HandleInterstitialDismissedEvent()
    {
        InterstitialClosed();
    }

    private void HandleInterstitialReceiveFailedEvent()
    {
        InterstitialReceiveFailed();
    }

    private void HandleVideoAdReceived()
    {
        if (InstantVideo.instance)
        {
            InstantVideo.instance.SetHasAd(true);
        }
    }

    private void HandleVideoAdReceiveFailed()
    {
    }

    private void HandleVideoInterstitialAdDismissed()
    {
        if (InstantVideo.instance)
        {
            InstantVideo.instance.SetHasAd(false);
        }
    }

    private void HandleVideoAdFinished()
    {
        // HandleShowResult is static, so the result is reported whether or not an InstantVideo
        // instance exists: true when the video was shown, false when it failed to play.
        InstantVideo.HandleShowResult(true);
    }

    private void HandleVideoInterstitialShowFailed()
    {
        InstantVideo.HandleShowResult(false);
    }

    /// <summary>
    /// Returns true if image interstitial ad will be shown
    /// </summary>
    public bool CameBackFromGame()
    {
        if (AdsEnabled)
        {
            // Returns whatever TryShowInGameInterstitial reports, which is the value callers use
            // to know that an image interstitial will appear.
            return TryShowInGameInterstitial();
        }
        else
        {
            return false;
        }
    }

    public void PlayVideoAd()
    {
        ShowRewardedVideo();
        // The view is counted as soon as ShowRewardedVideo returns, whatever the later playback
        // outcome.
        SessionInfo.AddVideoAdView();
    }
}
