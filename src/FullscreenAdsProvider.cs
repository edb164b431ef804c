/*
 * Creates one Reign interstitial ad on the first Start, using the inspector AdMob unit ids for iOS
 * and Android. The static event callback records every event in LastStatus and caches a new ad
 * after Requesting, Dismissed or Clicked events. ShowFullscreenAd shows the ad only when
 * LastStatus is Ready and more than 20 seconds have passed since the last show. AdsManager reads
 * LastStatus to decide when to call CacheAds. Update also quits the app on Escape.
 */
using UnityEngine;

public class FullscreenAdsProvider : MonoBehaviour 
{
	private const float PER_AD_DELAY = 20;

  public string IOSFullscreenId;
  public string AndroidFullscreenId; 

	static bool created;
	
  private static Reign.InterstitialAdEvents _lastStatus = Reign.InterstitialAdEvents.Requesting;
  public static Reign.InterstitialAdEvents LastStatus
  {
      get{ return _lastStatus;}
  }
	
  /// <summary>
  /// Set when the class is first used, so no ad can show in the first 20 seconds after that.
  /// </summary>
  private static long _lastTimeAdsShown = System.DateTime.Now.Ticks;

	void Start () 
	{
		// Later copies skip creation but still run Update.
		if(created)
			return;
		created = true;
		
		Reign.InterstitialAdDesc desc = new Reign.InterstitialAdDesc();
        desc.Testing  = false;
		
		// Define an event callback
		desc.EventCallback = eventCallback;
		
		desc.UseClassicGUI = false;
		desc.GUIOverrideEnabled = false;
		desc.UnityUI_SortIndex = 1001;
		
		// Platform specific settings for Windows Phone devs
		desc.WP8_AdAPI = Reign.InterstitialAdAPIs.AdMob;
		desc.WP8_AdMob_UnitID = string.Empty;
		

		desc.iOS_AdAPI = Reign.InterstitialAdAPIs.AdMob;
		desc.iOS_AdMob_UnitID = IOSFullscreenId;
		
		// Platform specific settings for Android devs
		desc.Android_AdAPI = Reign.InterstitialAdAPIs.AdMob;
		desc.Android_AdMob_UnitID = AndroidFullscreenId;
		desc.Android_Amazon_ApplicationKey = string.Empty;
		
		// create ad after we set up the desc
		ad = Reign.InterstitialAdManager.CreateAd(desc, this.createdCallback);
	}
	
	void showAdClicked()
	{
            ad.Cache();
	}
        
        
	/// <summary>
	/// Needs the ad that the first Start created.
	/// </summary>
	public void CacheAds(){
            ad.Cache();
	}

	public void ShowFullscreenAd(){
                
             
                if (_lastStatus == Reign.InterstitialAdEvents.Ready)
                {
                    long ticks = System.DateTime.Now.Ticks;
                    // If the last show was 25 seconds ago, 25 > 20 and the ad shows; exactly 20
                    // seconds does not.
                    if( System.TimeSpan.FromTicks( ticks - _lastTimeAdsShown).TotalSeconds>PER_AD_DELAY )
                    {
		    ad.Show();
                    _lastTimeAdsShown = ticks;
                    }
                }
	}

	void backClicked()
	{
		Application.LoadLevel("MainDemo");
	}
	
	private void createdCallback(bool success)
	{
        Debug.Log(success);
		if (!success)
			Debug.LogError("Failed to create InterstitialAd!");
	}
	
	private static void eventCallback(Reign.InterstitialAdEvents adEvent, string eventMessage)
	{	
        Debug.Log(adEvent);
        // Any later event replaces Ready, which blocks showing until Ready arrives again.
        _lastStatus = adEvent;
		if (adEvent == Reign.InterstitialAdEvents.NoAd)
            Debug.LogError(eventMessage);
        if (adEvent == Reign.InterstitialAdEvents.Requesting)
        {
            ad.Cache();
        }
        if (adEvent == Reign.InterstitialAdEvents.Dismissed)
        {
            ad.Cache();
        }
        if(adEvent == Reign.InterstitialAdEvents.Clicked)
        {
            ad.Cache();
        }
        
	}

    private static Reign.InterstitialAd ad;

    void Update()
    {
        if( Input.GetKeyUp(KeyCode.Escape) )
            Application.Quit();
    }
}
