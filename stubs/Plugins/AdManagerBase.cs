// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MIVEFEN.MoPubLib
{
    public abstract class AdManagerBase<T>
    {
        public static T Instance { get; }
        public abstract void Init();
        public abstract bool AdsEnabled { get; }
        public void Init(int entryTimes, string interstitialEntryId, string interstitialInsessionId, string rewardedVideoId, string bannerId, string nativeAdId, bool interstitialRandom, bool interstitialFromExitButton, bool interstitialOnLoadStart, bool interstitialOnGameStart) { throw new System.NotImplementedException(); }
        public static event Action InterstitialReceivedEvent;
        public static event Action InterstitialExpiredEvent;
        public static event Action InterstitialDismissedEvent;
        public static event Action InterstitialReceiveFailedEvent;
        public static event Action RewardedVideoReceivedEvent;
        public static event Action RewardedVideoReceiveFailedEvent;
        public static event Action RewardedVideoDismissedEvent;
        public static event Action RewardedVideoShownEvent;
        public static event Action RewardedVideoFailedToPlayEvent;
        public static event Action<bool> NetworkStateChangedEvent;
        public void IncrementGameCounter() { throw new System.NotImplementedException(); }
        public bool TryShowInGameInterstitial() { throw new System.NotImplementedException(); }
        public void ShowRewardedVideo() { throw new System.NotImplementedException(); }
        public void DisposeEntryInterstitial() { throw new System.NotImplementedException(); }
        public static bool IsConnected() { throw new System.NotImplementedException(); }
        public static bool IsInterstitialReady() { throw new System.NotImplementedException(); }
        public static bool IsRewardedVideoReady() { throw new System.NotImplementedException(); }
        public static bool TryShowEntryInterstitial() { throw new System.NotImplementedException(); }
    }
}
