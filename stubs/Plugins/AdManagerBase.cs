// Stand-in for MoPubLib AdManagerBase: no ad network here, so no interstitial or video is ever ready.
using System;
using UnityEngine;

namespace MIVEFEN.MoPubLib
{
    public abstract class AdManagerBase<T> where T : AdManagerBase<T>, new()
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                    instance = new T();
                return instance;
            }
        }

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

        static bool? wasConnected;

        int entryTimes;
        string interstitialEntryId;
        string interstitialInsessionId;
        string rewardedVideoId;
        int gameCounter;

        public abstract void Init();

        public abstract bool AdsEnabled { get; }

        public void Init(int entryTimes, string interstitialEntryId, string interstitialInsessionId, string rewardedVideoId, string bannerId, string nativeAdId, bool interstitialRandom, bool interstitialFromExitButton, bool interstitialOnLoadStart, bool interstitialOnGameStart)
        {
            this.entryTimes = entryTimes;
            this.interstitialEntryId = interstitialEntryId;
            this.interstitialInsessionId = interstitialInsessionId;
            this.rewardedVideoId = rewardedVideoId;
        }

        public void IncrementGameCounter()
        {
            gameCounter++;
        }

        public bool TryShowInGameInterstitial()
        {
            return false;
        }

        public void ShowRewardedVideo()
        {
            if (RewardedVideoFailedToPlayEvent != null)
                RewardedVideoFailedToPlayEvent();
        }

        public void DisposeEntryInterstitial()
        {
        }

        /// <summary>
        /// Reads the device's reachability; a change since the last call raises NetworkStateChangedEvent.
        /// </summary>
        public static bool IsConnected()
        {
            bool connected = Application.internetReachability != NetworkReachability.NotReachable;
            if (wasConnected.HasValue && wasConnected.Value != connected && NetworkStateChangedEvent != null)
                NetworkStateChangedEvent(connected);
            wasConnected = connected;
            return connected;
        }

        public static bool IsInterstitialReady()
        {
            return false;
        }

        public static bool IsRewardedVideoReady()
        {
            return false;
        }

        public static bool TryShowEntryInterstitial()
        {
            return false;
        }
    }
}
