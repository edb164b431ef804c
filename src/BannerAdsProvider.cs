/*
 * Creates one Reign banner ad, centred at the bottom, using AdMob on Android with the inspector
 * unit id, and lets AdsManager show or hide it. The ad handle and the created flag are static, so
 * the banner outlives scene reloads. The first enabled Start builds the description and creates
 * the ad, and later instances only make the existing ad visible. Nothing happens when
 * AdsManager.BannerEnabled is false.
 */
using UnityEngine;

public class BannerAdsProvider : MonoBehaviour 
{
  public string AdMobBannerId = "xx";

  private static BannerAdsProvider singleton;
	
	/// <summary>
	/// Set before CreateAd is called, so later Starts never try to create again, even when creation
	/// did not succeed.
	/// </summary>
	static bool created;
	
	void Start () 
	{

        if (!AdsManager.BannerEnabled)
        {
            return;
        }
        
		singleton = this;
		if(created)
		{
			// The ad can still be null if creation has not returned a handle.
			if(ad != null)
				ad.Visible = true;
			return;
		}  else {
			created = true;
			Reign.AdDesc desc = new Reign.AdDesc();

            desc.Testing = false;
			desc.Visible = true;
		
			desc.EventCallback = eventCallback;
			desc.UseClassicGUI = false;
			desc.GUIOverrideEnabled = false;
			desc.UnityUI_SortIndex = 1000;
			desc.Editor_AdAPI = Reign.AdAPIs.None;
			desc.Editor_AdGravity = Reign.AdGravity.CenterBottom;
			desc.Editor_AdScale = 2;
			desc.Editor_MillennialMediaAdvertising_APID = string.Empty;
			desc.Editor_MillennialMediaAdvertising_AdGravity = Reign.AdGravity.CenterBottom;
			desc.WinRT_AdAPI = Reign.AdAPIs.MicrosoftAdvertising;
			desc.WinRT_MicrosoftAdvertising_ApplicationID = string.Empty;
			desc.WinRT_MicrosoftAdvertising_UnitID = string.Empty;
			desc.WinRT_MicrosoftAdvertising_AdGravity = Reign.AdGravity.CenterBottom;
			desc.WinRT_MicrosoftAdvertising_AdSize = Reign.WinRT_MicrosoftAdvertising_AdSize.Auto;
			desc.WP8_AdAPI = Reign.AdAPIs.MicrosoftAdvertising;
			desc.WP8_MicrosoftAdvertising_ApplicationID = string.Empty;
			desc.WP8_MicrosoftAdvertising_UnitID = string.Empty;
			desc.WP8_MicrosoftAdvertising_AdGravity = Reign.AdGravity.CenterBottom;
			desc.WP8_MicrosoftAdvertising_AdSize = Reign.WP8_MicrosoftAdvertising_AdSize.Size480x80;
			desc.WP8_AdMob_UnitID = string.Empty;
			desc.WP8_AdMob_AdGravity = Reign.AdGravity.CenterBottom;
			desc.WP8_AdMob_AdSize = Reign.WP8_AdMob_AdSize.Banner;
			desc.BB10_AdAPI = Reign.AdAPIs.BlackBerryAdvertising;
			desc.BB10_BlackBerryAdvertising_ZoneID = string.Empty;
			desc.BB10_BlackBerryAdvertising_AdGravity = Reign.AdGravity.CenterBottom;
			desc.BB10_BlackBerryAdvertising_AdSize = Reign.BB10_BlackBerryAdvertising_AdSize.Banner;
			desc.BB10_MillennialMediaAdvertising_APID = string.Empty;
			desc.BB10_MillennialMediaAdvertising_AdGravity = Reign.AdGravity.CenterBottom;
			desc.BB10_AdScale = 2;
			desc.iOS_AdAPI = Reign.AdAPIs.iAd;
			desc.iOS_iAd_AdGravity = Reign.AdGravity.CenterBottom;
			desc.iOS_AdMob_AdGravity = Reign.AdGravity.CenterBottom;
			desc.iOS_AdMob_UnitID = string.Empty;
			// The iOS AdMob size is chosen from the orientation at creation only; a later rotation
			// does not change it.
			desc.iOS_AdMob_AdSize = Screen.width > Screen.height ? Reign.iOS_AdMob_AdSize.Landscape : Reign.iOS_AdMob_AdSize.Portrait;
			desc.Android_AdAPI = Reign.AdAPIs.AdMob;
            desc.Android_AdMob_UnitID = AdMobBannerId;

			desc.Android_AdMob_AdGravity = Reign.AdGravity.CenterBottom;
			desc.Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.Banner;
			desc.Android_AmazonAds_ApplicationKey = string.Empty;
			desc.Android_AmazonAds_AdSize = Reign.Android_AmazonAds_AdSize.Banner;
			desc.Android_AmazonAds_AdGravity = Reign.AdGravity.CenterBottom;

			// create ad after we set up the desc
			ad = Reign.AdManager.CreateAd(desc, this.adCreatedCallback);

		}
	}

  void refreshClicked()
	{
		if(ad != null)
			ad.Refresh();
	}

	void visibilityClicked()
	{
		if(ad != null)
			ad.Visible = !ad.Visible;
		// can also just use Visible = false for simplicity
	}

  /// <summary>
  /// Hide and show act on the shared static ad, so any instance controls the same banner, and both
  /// do nothing before the ad exists.
  /// </summary>
  public void HideBanner()
  {
    if (ad != null)
      ad.Visible = false;
  }

  public void ShowBanner()
  {
    if (ad != null)
      ad.Visible = true;
  }

	// Reign Events
	private static Reign.Ad ad;
	
	private void adCreatedCallback(bool succeeded)
	{
	}
	
	private static void eventCallback(Reign.AdEvents adEvent, string eventMessage)
	{
	}
}
