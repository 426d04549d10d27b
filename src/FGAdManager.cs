/*
 * Central ad and store-link helper reached through the static instance: it initializes Unity Ads,
 * opens store pages, and forwards banner and interstitial calls to the AdmobAdListener on the
 * object tagged AdManager. The instance is assigned in Start, and the object persists across scene
 * loads.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class FGAdManager : MonoBehaviour
{
    public static FGAdManager instance { get; set; }

    public string UnityID;
    public string RateUsLink;

    string rateuslink;
    string moregameslink = "https://play.google.com/store/apps/developer?id=Example+Studio";

    private void Awake()
    {
        // Test mode is off, so live ads are requested.
        Advertisement.Initialize(UnityID, false);
        // RateUsLink holds only the app id, which is appended to the store details address.
        rateuslink = "https://play.google.com/store/apps/details?id=" + RateUsLink;
    }

    void Start()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void RateUs()
    {
        Application.OpenURL(rateuslink);
    }

    public void HideBanner()
    {
        // The tagged object is looked up on every call rather than cached.
        GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdmobAdListener>().HideBannerAd();
    }

    public void MoreGames()
    {
        Application.OpenURL(moregameslink);
        print("rate us button press");
    }

    public void ShowBanner()
    {
        GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdmobAdListener>().ShowBannerAd();
    }

    public void ShowInterstatial()
    {
        GameObject.FindGameObjectWithTag("AdManager").GetComponent<AdmobAdListener>().ShowInterstital();
    }
    public void ShowUnityAD()
    {
        print("Unity AD");
        // If the video placement is not ready, nothing is shown and no result is reported.
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video", new ShowOptions { resultCallback = HandleShowResult });
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                print("Ad completely seen");
                break;
            case ShowResult.Skipped:
                print("Ad skipped");
                break;
            case ShowResult.Failed:
                print("internet issue ");
                break;
        }
    }

}
