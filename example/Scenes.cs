// The scene layouts, one method a scene, as the editor would lay them out: each public field of a
// script holds an object named after the field, with the components the script uses on it.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes.Clear();
        Add(0, "Splash", Splash);
        Add(1, "MainMenu", () => { });
        Add(2, "Menu", () => { });
        Add(3, "Penalty", () => { });
        Add(4, "TimeMode", () => { });
        Add(5, "Match", () => { });
    }

    static void Add(int number, string name, Action layout)
    {
        Engine.Scenes.Add(new Scene { number = number, name = name, layout = layout });
    }

    /// <summary>Scene 0: the ad manager, the Unity Ads start and the loading screen.</summary>
    public static void Splash()
    {
        var ads = new GameObject("AdManager") { tag = "AdManager" };
        var manager = ads.AddComponent<FGAdManager>();
        manager.UnityID = "1234567";
        manager.RateUsLink = "com.example.keeper";
        var admob = ads.AddComponent<AdmobAdListener>();
        admob.admobBannerID = "banner-id";
        admob.admobInterstitalID = "interstitial-id";
        new GameObject("TorvonoUnityAd").AddComponent<TorvonoUnityAd>();
        var first = new GameObject("FirstScene").AddComponent<FirstScene>();
        first.Loading = new GameObject("Loading");
        first.fill = Image("fill");
    }

    static GameObject Image(string name)
    {
        var o = new GameObject(name);
        o.AddComponent<Image>();
        return o;
    }
}
