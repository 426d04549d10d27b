/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video behind a few public Show and
 * Hide methods. An interstitial is requested in Awake, and a fresh one is requested after every
 * show attempt, so one is usually loading or ready. Banners and rewarded videos are requested
 * lazily, on the first Show call that finds nothing to show. The object survives scene loads, so
 * its ads and registered handlers last for the whole session.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobAdListener : MonoBehaviour
{
    private AdRequest interstitalRequest;
    private BannerView bannerView;
    /// <summary>
    /// Set once the singleton rewarded video has its handlers, so repeated requests do not add them
    /// again.
    /// </summary>
    private bool rewardBasedEventHandlersSet;
    private bool firstTimeBannerLoad = false;
    private InterstitialAd interstitial;
    private InterstitialAd interstitialVideo;
    private RewardBasedVideoAd rewardBasedVideo;
    private AdRequest request;
    private string admobRewardedID = string.Empty;
    public string admobBannerID = string.Empty;
    public string admobInterstitalID = string.Empty;


    private void Awake()
    {
        //Request Admob Interstatial Ad
        RequestInterstital();
    }


    private void Start()
    {
        // Passing the component still keeps its GameObject, and so the loaded ads, alive across
        // scene changes.
        DontDestroyOnLoad(this);
    }

    //Banner Ad Code

    public void RequestBannerAd()
    {
        // Each call builds a new top-left banner and replaces the field, so calling it again drops
        // the reference to the earlier view.
        bannerView = new BannerView(admobBannerID, AdSize.Banner, AdPosition.TopLeft);
        // Load the banner with an empty ad request.
        bannerView.LoadAd(new AdRequest.Builder().Build());
        bannerView.OnAdLoaded += Banner_OnAdLoaded;
    }

    public void ShowBannerAd()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
        else
        {
            // With no banner yet, this call creates and loads one instead of calling Show.
            RequestBannerAd();
        }
    }
    //Hd Banner Ad


    public void HideBannerAd()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    private void Banner_OnAdLoaded(object sender, System.EventArgs e)

    {
    }

    //Intrstatial Ad Code
    private void RequestInterstital()
    {
        // The ID comes from the inspector-set public field, which Unity fills before Awake runs.
        interstitial = new InterstitialAd(admobInterstitalID);
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
        interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
        interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstital()
    {
        if (interstitial != null)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }
        // Runs whether or not an ad was shown, replacing the field with a new ad that starts
        // loading, so the next call has a fresh one.
        RequestInterstital();
    }

    private void Interstitial_OnAdLoaded(object sender, System.EventArgs e)
    {
    }

    private void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
    }

    private void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
    }

    //Rewarded Ad Code

    private void RequestAdmobRewardedAd()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, admobRewardedID);

        if (!rewardBasedEventHandlersSet)
        {
            // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedEventHandlersSet = true;
        }
    }

    public void ShowRewardedAd()
    {
        // The first call always takes the else branch because the field is still null, so a
        // rewarded ad is shown only on a later call after loading finishes.
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            RequestAdmobRewardedAd();
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
    }
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
    }
    public void HandleRewardBasedVideoFailedToLoad(object sender, System.EventArgs args)
    {
    }
    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
    }
    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
    }
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
    }
}
