/*
 * Checks the ad scene by stepping Host frames and seconds and then reading the panel sizes, the
 * banner, the fullscreen status and the log. The constructor resets the providers' static fields
 * by reflection, so each test begins with no ad created. Each test builds the same scene with
 * Scene and only then steps time.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdsTests : World
{
    /// <summary>
    /// GetField gives null for a wrong or renamed field, so a misspelt name throws
    /// NullReferenceException here.
    /// </summary>
    static void Set(Type t, string field, object value) =>
        t.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);

    /// <summary>
    /// xUnit makes a new instance for each test, but static fields live across tests, so this
    /// constructor runs again before each test and clears them.
    /// </summary>
    public AdsTests()
    {
        AdsManager.BannerEnabled = true;
        Set(typeof(BannerAdsProvider), "created", false);
        Set(typeof(BannerAdsProvider), "ad", null);
        Set(typeof(FullscreenAdsProvider), "created", false);
        Set(typeof(FullscreenAdsProvider), "ad", null);
        Set(typeof(FullscreenAdsProvider), "_lastStatus", Reign.InterstitialAdEvents.Requesting);
        Set(typeof(AdsPrefabController), "created", false);
    }

    /// <summary>
    /// Moves the last-shown time back from now, so the show call sees an ad shown that many seconds
    /// ago, for example 21.
    /// </summary>
    static void LastAdShownSecondsAgo(double seconds) =>
        Set(typeof(FullscreenAdsProvider), "_lastTimeAdsShown", DateTime.Now.Ticks - TimeSpan.FromSeconds(seconds).Ticks);

    static Reign.Ad Banner => (Reign.Ad)typeof(BannerAdsProvider).GetField("ad", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    /// <summary>
    /// Counts only whole log lines equal to the text after trimming, so "Ready" inside a longer
    /// line does not count.
    /// </summary>
    int Logged(string line) => log.ToString().Split('\n').Count(l => l.Trim() == line);

    static RectTransform Panel(string name, float height)
    {
        var panel = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        panel.sizeDelta = new Vector2(0, height);
        return panel;
    }

    GameObject prefab;

    /// <summary>
    /// The two providers are children of the ad prefab, and the panels start with heights -50 and
    /// 50, which the ads code is expected to rescale.
    /// </summary>
    AdsManager Scene()
    {
        prefab = Make<AdsPrefabController>("AdsPrefab").gameObject;
        Make<BannerAdsProvider>("BannerAdsProvider", prefab);
        Make<FullscreenAdsProvider>("FullscreenAdsProvider", prefab);
        var ads = Make<AdsManager>("AdsManager");
        ads.MainPanel = Panel("MainPanel", -50);
        ads.BannerPanel = Panel("BannerPanel", 50);
        return ads;
    }

    [Fact]
    public void AdsSceneFitsTheBannerToTheScreenAndShowsReadyFullscreenAds()
    {
        Screen.width = 1080; Screen.height = 1920; Screen.dpi = 320;
        var ads = Scene();
        Host.Frames(2);
        Assert.Equal(new Vector2(0, -75), ads.MainPanel.sizeDelta);
        Assert.Equal(37.5f, ads.MainPanel.anchoredPosition.y, 3);
        Assert.Equal(75f, ads.BannerPanel.sizeDelta.y, 3);
        Assert.True(Banner.Visible);

        Screen.width = 1920; Screen.height = 1080;
        Host.Frames(2);
        // In landscape the expected banner height is 50 * 2 / 1.35, about 74.07.
        Assert.Equal(50 * 2 / 1.35f, ads.BannerPanel.sizeDelta.y, 3);

        // At 4.8 seconds the ad is still requesting, and it is ready at 5.0. Twenty seconds later
        // only one "Ready" is logged, so the ad is not requested again while it waits.
        Host.Seconds(4.8f);
        Assert.Equal(Reign.InterstitialAdEvents.Requesting, FullscreenAdsProvider.LastStatus);
        Host.Seconds(0.2f);
        Assert.Equal(Reign.InterstitialAdEvents.Ready, FullscreenAdsProvider.LastStatus);
        Host.Seconds(20);
        Assert.Equal(1, Logged("Ready"));

        // 15 seconds after the last ad nothing is shown. After 21 seconds one ad is shown, and the
        // second call straight after it is refused, so the count stays at one.
        LastAdShownSecondsAgo(15);
        ads.ShowFullscreenAdLocal();
        Assert.Equal(0, Logged("Dismissed"));
        LastAdShownSecondsAgo(21);
        ads.ShowFullscreenAdLocal();
        ads.ShowFullscreenAdLocal();
        Assert.Equal(1, Logged("Dismissed"));
        Assert.Equal(Reign.InterstitialAdEvents.Ready, FullscreenAdsProvider.LastStatus);

        // The quit must happen on release: pressing Escape alone leaves QuitRequested false.
        Input.Press("escape");
        Host.Frame();
        Assert.False(Host.QuitRequested);
        Input.Release("escape");
        Host.Frame();
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BannerHeightStepsDownOnSmallScreensOfUnknownDensity()
    {
        Screen.width = 640; Screen.height = 360;
        var ads = Scene();
        Host.Frames(2);
        Assert.Equal(32 / 0.45f, ads.BannerPanel.sizeDelta.y, 3);
        Screen.width = 360; Screen.height = 640;
        Host.Frames(2);
        Assert.Equal(50 / 0.8f, ads.BannerPanel.sizeDelta.y, 3);
    }

    [Fact]
    public void SwitchedOffAdsAreSavedAndNeitherBannerNorFullscreenAdShows()
    {
        Assert.True(AdsProfiler.AdsEnabled);
        AdsProfiler.AdsEnabled = false;
        // Pointing Host at the prefs file makes it read the settings again, so the false read back
        // here shows the switch was saved.
        Host.PrefsFile = prefsFile;
        Assert.False(AdsProfiler.AdsEnabled);

        Screen.width = 1080; Screen.height = 1920; Screen.dpi = 320;
        var ads = Scene();
        Host.Seconds(6);
        Assert.Equal(new Vector2(0, 0), ads.MainPanel.sizeDelta);
        Assert.Equal(new Vector2(0, 0), ads.BannerPanel.sizeDelta);
        Assert.Null(Banner);

        Assert.Equal(Reign.InterstitialAdEvents.Ready, FullscreenAdsProvider.LastStatus);
        LastAdShownSecondsAgo(21);
        AdsManager.ShowFullscreenAd();
        Assert.Equal(0, Logged("Dismissed"));
    }

    [Fact]
    public void AdsPrefabKeepsOneCopyAndANewLevelWithAdsOffHidesTheBanner()
    {
        AdsManager ads = null;
        // LevelBuilder runs again on each load, so ads and prefab are set to the new copies after
        // LoadLevel.
        Host.LevelBuilder = level => ads = Scene();
        Host.LevelBuilder(0);
        var kept = prefab;
        Host.Frames(2);
        Assert.True(Banner.Visible);

        AdsProfiler.AdsEnabled = false;
        Application.LoadLevel(0);
        Host.Frames(2);
        // The first prefab survives the load, and the copy built with the new level counts as
        // destroyed, which leaves one prefab.
        Assert.True(kept);
        Assert.NotSame(kept, prefab);
        Assert.False(prefab);
        Assert.Equal(new Vector2(0, 0), ads.BannerPanel.sizeDelta);
        Assert.False(Banner.Visible);
        Assert.Equal(1, Logged("True"));
        Assert.Empty(Host.Errors);
    }
}
