/*
 * Keeps a bottom banner strip sized and shown next to the main UI panel, and keeps retrying to
 * cache fullscreen ads. Awake settles whether banners are on and collapses the strip to zero when
 * they are off. FixedUpdate watches the screen aspect, and on a landscape/portrait flip
 * ChangeOrientation refreshes the banner through UpdateBanner and resizes both panels through
 * SetBannerSize. A self-rescheduling timer asks the FullscreenAdsProvider, found by object name,
 * to cache ads whenever its last status is not Ready.
 */
#region
using UnityEngine;

#endregion

public class AdsManager : MonoBehaviour
{
    #region -------------Public fields
    public RectTransform BannerPanel;
    public RectTransform MainPanel;
    #endregion

    #region -------------Private fields
    //FullscreenAds
    private ScreenOrientation _currentOrientation;
  //Fullscreen Ads
  private FullscreenAdsProvider _fullscreenAdsProvider;
  #endregion

    #region -------------Main behaviour methods
    /// <summary>
    /// Screen density relative to 160 dpi; it stays 1 when the platform reports 0 dpi.
    /// </summary>
    private float dpxRatio = 1.0f;
    /// <summary>
    /// Static, so it is shared by every instance and scene; Awake only reassigns it while it is
    /// true, so here it can go from true to false but not back.
    /// </summary>
    public static bool BannerEnabled = true;

    private void Awake()
    {
                if(BannerEnabled)
                {
                    BannerEnabled = AdsProfiler.AdsEnabled;
                }

                if(!BannerEnabled)
                {
                    SetBannerSize(0);
                    UpdateBanner();
                }

        // The guard keeps the ratio from becoming zero; for example, 320 dpi gives 2.
        if( Screen.dpi != 0 )
            dpxRatio = Screen.dpi / 160.0f;

      //FullscreenAds
      GameObject adProvider = GameObject.Find("FullscreenAdsProvider");
      if (adProvider != null)
      {
          _fullscreenAdsProvider = adProvider.GetComponent<FullscreenAdsProvider>();
      }

      // The first ad check runs 5 seconds after Awake.
      Invoke("_adsLoadedAssurer", 5f);
    }

    private void _adsLoadedAssurer()
    {
        if (_fullscreenAdsProvider != null && FullscreenAdsProvider.LastStatus != Reign.InterstitialAdEvents.Ready)
        {
            _fullscreenAdsProvider.CacheAds();
        }

        // Rescheduling itself makes the check repeat every 10 seconds while this component lives.
        Invoke("_adsLoadedAssurer", 10f);
    }

    public void ShowFullscreenAdLocal()
    {
        AdsManager.ShowFullscreenAd();
    }
    #endregion

    #region -------------Public auxiliary methods

    //FullscreenAds

    public static void ShowFullscreenAd()
    {
                // Static: the provider is looked up by name on each call, and nothing happens when
                // ads are off or no provider exists.
                if(!AdsProfiler.AdsEnabled)
                {
                    return;
                }

        GameObject adProvider = GameObject.Find("FullscreenAdsProvider");
        if (adProvider != null)
        {
            FullscreenAdsProvider faProv = adProvider.GetComponent<FullscreenAdsProvider>();
            faProv.ShowFullscreenAd();
        }
    }

    //Orientation & Banner

    private void FixedUpdate()
    {
                if(!BannerEnabled)
                {
                    return;
                }

        // The stored orientation makes ChangeOrientation run once per flip, not every frame; a
        // square screen triggers neither branch.
        if( _currentOrientation != ScreenOrientation.LandscapeLeft && Screen.width > Screen.height )
            ChangeOrientation(ScreenOrientation.LandscapeLeft);
        else if( _currentOrientation != ScreenOrientation.Portrait && Screen.width < Screen.height )
            ChangeOrientation(ScreenOrientation.Portrait);
    }

    /// <summary>
    /// Hides first and re-shows only when BannerEnabled, so with banners off this just hides the
    /// banner.
    /// </summary>
    public static void UpdateBanner()
    {
        GameObject bannerAdProvider = GameObject.Find("BannerAdsProvider");
        if( bannerAdProvider != null )
        {
            BannerAdsProvider bannerProv = bannerAdProvider.GetComponent<BannerAdsProvider>();
            bannerProv.HideBanner();
                        if(BannerEnabled)
                        {
                            bannerProv.ShowBanner();
                        }
        }
    }
    #endregion

    #region -------------Non-public auxiliary methods

    private void ChangeOrientation(ScreenOrientation orientation)
    {
        AdsManager.UpdateBanner();

        _currentOrientation = orientation;

        // Height in density-independent units: 1920 px at 480 dpi (ratio 3) gives 640, which falls
        // in the 400–720 band and picks 50.
        var height = Screen.height / dpxRatio;

        var size = 0f;

        if( height > 720 )
            size = 90;
        else if( height > 400 )
            size = 50;
        else
            size = 32;

        SetBannerSize(size * ScreenUtils.DpxRatio() / ScreenUtils.ScaleRatio());
    }


    private void SetBannerSize(float size)
    {
        // The main panel loses size in height and moves up by half of it while the banner panel
        // gets height size; size 0 removes the strip.
        MainPanel.sizeDelta = new Vector2(0, -size);

        MainPanel.localPosition = new Vector3(MainPanel.localPosition.x, size / 2);
        MainPanel.anchoredPosition = new Vector2(MainPanel.anchoredPosition.x, size / 2);

        BannerPanel.sizeDelta = new Vector2(0, size);
    }
    #endregion
}
