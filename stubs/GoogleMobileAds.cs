// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), not rebuilt: ads load at once,
// and showing one writes a line and raises the events it has.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { TopLeft }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    /// <summary>Shows when loaded and on Show; hides on Hide.</summary>
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        /// <summary>
        /// Loads at once and raises OnAdLoaded before returning; the real plug-in loads over the
        /// network and raises the event later.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Show();
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show() { UnityEngine.Engine.Say("banner shown"); }
        public void Hide() { UnityEngine.Engine.Say("banner hidden"); }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        bool loaded;
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        /// <summary>Shows the loaded ad once; it is used up when closed.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            UnityEngine.Engine.Say("interstitial shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The one shared rewarded video.</summary>
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdStarted, OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        /// <summary>
        /// Raises opening, started, rewarded and closed in one call; the real ad raises them while
        /// the viewer watches, and a skipped video gives no reward.
        /// </summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            UnityEngine.Engine.Say("rewarded video shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
