/*
 * Tests of the splash scene and the ad manager, checked through Engine.Log lines; Play.Launch
 * loads scene 0 without waiting, so each test advances time itself.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class SplashAndAdsTests
{
    [Fact]
    public void SplashFillsBarShowsBannerAndLoadsMenuAfterFiveSeconds()
    {
        Play.Launch();
        Engine.Run(1);
        float early = Play.Find("fill").GetComponent<Image>().fillAmount;
        Engine.Run(3);
        // Between 1 s and 4 s the bar's fill must grow more than tenfold, with the banner shown
        // once and the menu not yet loaded.
        Assert.True(Play.Find("fill").GetComponent<Image>().fillAmount > early * 10);
        Assert.Equal(1, Play.Said("banner shown"));
        Assert.Equal(0, Play.Said("scene 1 MainMenu"));

        // By 5.1 s the menu has loaded, FirstScene is gone, and the AdManager-tagged object still
        // carries its AdmobAdListener.
        Engine.Run(1.1f);
        Assert.Equal(1, Play.Said("scene 1 MainMenu"));
        Assert.Null(Play.Find("FirstScene"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdmobAdListener>());
    }

    [Fact]
    public void AdManagerShowsEachAdAndOpensLinks()
    {
        Play.Launch();
        Engine.Frame();
        var ads = FGAdManager.instance;
        ads.ShowBanner();
        ads.HideBanner();
        Assert.Equal(new[] { "banner shown", "banner hidden" }, Engine.Log.GetRange(Engine.Log.Count - 2, 2));

        ads.ShowInterstatial();
        ads.ShowInterstatial();
        Assert.Equal(2, Play.Said("interstitial shown"));

        var admob = ads.GetComponent<AdmobAdListener>();
        // The first call must show no rewarded video and the second must show one.
        admob.ShowRewardedAd();
        Assert.Equal(0, Play.Said("rewarded video shown"));
        admob.ShowRewardedAd();
        Assert.Equal(1, Play.Said("rewarded video shown"));

        ads.ShowUnityAD();
        Assert.Equal(1, Play.Said("Unity ad shown: video"));
        Assert.Equal(1, Play.Said("Ad completely seen"));
        // With gameId cleared, ShowUnityAD must log no further video.
        Advertisement.gameId = null;
        ads.ShowUnityAD();
        Assert.Equal(1, Play.Said("Unity ad shown: video"));

        ads.RateUs();
        ads.MoreGames();
        Assert.Equal(1, Play.Said("opened https://play.google.com/store/apps/details?id=com.example.keeper"));
        Assert.Equal(1, Play.Said("opened https://play.google.com/store/apps/developer?id=Example+Studio"));
    }
}
