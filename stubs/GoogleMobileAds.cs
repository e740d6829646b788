// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No ad network is reached: a request
// for a non-empty unit id loads and an empty one fails, and the result comes 1 s after the request
// through the engine's loop. A shown interstitial or rewarded video stays open until the host closes
// or clicks it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddKeyword(string keyword) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool childDirected) => this;
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    /// <summary>
    /// What every ad format shares: a unit id whose load result comes 1 s (60 frames) after the
    /// request, and the one ad open on screen.
    /// </summary>
    public abstract class Ad
    {
        private const int LoadFrames = 60;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private bool m_Loaded;
        private bool m_Destroyed;

        /// <summary>
        /// The interstitial or rewarded video on screen, for the host to close or click.
        /// </summary>
        public static Ad Showing { get; internal set; }

        public string UnitId { get; protected set; }

        public bool IsLoaded() => m_Loaded;

        public void Destroy()
        {
            m_Destroyed = true;
            m_Loaded = false;
            if (BannerView.Shown == this)
            {
                BannerView.Shown = null;
            }
        }

        protected void Load(string unitId)
        {
            m_Loaded = false;
            Engine.Later(() =>
            {
                if (m_Destroyed)
                {
                    return;
                }
                if (string.IsNullOrEmpty(unitId))
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
                    return;
                }
                UnitId = unitId;
                m_Loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }, LoadFrames);
        }

        /// <summary>
        /// Opens a loaded ad on screen; false if none is loaded.
        /// </summary>
        protected bool Open()
        {
            if (!m_Loaded)
            {
                return false;
            }
            m_Loaded = false;
            Showing = this;
            Engine.Later(() => OnAdOpening?.Invoke(this, EventArgs.Empty));
            return true;
        }

        /// <summary>
        /// What watching the ad to its end earns; nothing but for a rewarded video.
        /// </summary>
        protected virtual void Watched()
        {
        }

        /// <summary>
        /// The player closes the open ad, having watched it through.
        /// </summary>
        public static void Close()
        {
            Ad ad = Showing;
            Showing = null;
            Engine.Later(() =>
            {
                ad.Watched();
                ad.OnAdClosed?.Invoke(ad, EventArgs.Empty);
            });
        }

        /// <summary>
        /// The player clicks the open ad and leaves the app.
        /// </summary>
        public static void Click()
        {
            Ad ad = Showing;
            Showing = null;
            Engine.Later(() => ad.OnAdLeavingApplication?.Invoke(ad, EventArgs.Empty));
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            UnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load(UnitId);

        public void Show() => Open();
    }

    public class RewardBasedVideoAd : Ad
    {
        internal static RewardBasedVideoAd s_Instance;

        /// <summary>
        /// The reward each unit id is set up with, by the host.
        /// </summary>
        public static readonly Dictionary<string, Reward> Rewards = new Dictionary<string, Reward>();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance => s_Instance ?? (s_Instance = new RewardBasedVideoAd());

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        /// <summary>
        /// Opening, then started; the reward comes when the player closes it.
        /// </summary>
        public void Show()
        {
            if (Open())
            {
                Engine.Later(() => OnAdStarted?.Invoke(this, EventArgs.Empty));
            }
        }

        protected override void Watched()
        {
            if (Rewards.TryGetValue(UnitId, out Reward reward))
            {
                OnAdRewarded?.Invoke(this, reward);
            }
        }
    }

    public class BannerView : Ad
    {
        /// <summary>
        /// The banner on screen, for the host to print.
        /// </summary>
        public static BannerView Shown { get; internal set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            UnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load(UnitId);

        public void Show() => Shown = this;
    }
}
