// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No ad network is reached: a request
// for a non-empty unit id loads and an empty one fails, and every result comes on a later frame
// through the engine's loop. A shown interstitial stays open until the host closes or clicks it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public readonly List<string> Keywords = new List<string>();
        public readonly List<string> TestDevices = new List<string>();
        public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();
        public DateTime? Birthday;
        public bool? ChildDirected;

        public class Builder
        {
            private readonly AdRequest m_Request = new AdRequest();

            public Builder AddKeyword(string keyword) => Do(() => m_Request.Keywords.Add(keyword));
            public Builder SetBirthday(DateTime birthday) => Do(() => m_Request.Birthday = birthday);
            public Builder TagForChildDirectedTreatment(bool childDirected) => Do(() => m_Request.ChildDirected = childDirected);
            public Builder AddTestDevice(string deviceId) => Do(() => m_Request.TestDevices.Add(deviceId));
            public Builder AddExtra(string key, string value) => Do(() => m_Request.Extras[key] = value);
            public AdRequest Build() => m_Request;

            private Builder Do(Action change)
            {
                change();
                return this;
            }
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
    /// What every ad format shares: a unit id whose load result comes on a later frame.
    /// </summary>
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected bool m_Loaded;
        private bool m_Destroyed;

        public string UnitId { get; protected set; }

        public bool IsLoaded() => m_Loaded;

        public void Destroy()
        {
            m_Destroyed = true;
            m_Loaded = false;
        }

        protected void Load(string unitId)
        {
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
            });
        }

        protected void Raise(Func<Ad, EventHandler<EventArgs>> handler) => Engine.Later(() => handler(this)?.Invoke(this, EventArgs.Empty));

        protected static EventHandler<EventArgs> Opening(Ad ad) => ad.OnAdOpening;
        protected static EventHandler<EventArgs> Closed(Ad ad) => ad.OnAdClosed;
        protected static EventHandler<EventArgs> Leaving(Ad ad) => ad.OnAdLeavingApplication;
    }

    public class InterstitialAd : Ad
    {
        /// <summary>
        /// The interstitial on screen, for the host to close or click.
        /// </summary>
        public static InterstitialAd Showing { get; internal set; }

        public InterstitialAd(string adUnitId)
        {
            UnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load(UnitId);

        public void Show()
        {
            if (m_Loaded)
            {
                m_Loaded = false;
                Showing = this;
                Raise(Opening);
            }
        }

        /// <summary>
        /// The player closes the shown ad.
        /// </summary>
        public static void Close() => Leave(Closed);

        /// <summary>
        /// The player clicks the shown ad and leaves the app.
        /// </summary>
        public static void Click() => Leave(Leaving);

        private static void Leave(Func<Ad, EventHandler<EventArgs>> handler)
        {
            Showing?.Raise(handler);
            Showing = null;
        }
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
        /// Opening, started, the unit's reward, then closed.
        /// </summary>
        public void Show()
        {
            if (!m_Loaded)
            {
                return;
            }
            m_Loaded = false;
            Raise(Opening);
            Engine.Later(() => OnAdStarted?.Invoke(this, EventArgs.Empty));
            if (Rewards.TryGetValue(UnitId, out Reward reward))
            {
                Engine.Later(() => OnAdRewarded?.Invoke(this, reward));
            }
            Raise(Closed);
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
