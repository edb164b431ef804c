// Stand-in for the Reign plug-in's ads and in-app purchases. No ad network or store is reached:
// banners keep their visibility, an interstitial is ready as soon as it is cached and dismissed as
// soon as it is shown, and the store answers every purchase unpaid.
using System.Globalization;
using System.Linq;

namespace Reign
{
    public enum AdAPIs { None, AdMob, iAd, MicrosoftAdvertising, BlackBerryAdvertising }
    public enum AdGravity { CenterBottom }
    public enum AdEvents { }
    public enum WinRT_MicrosoftAdvertising_AdSize { Auto }
    public enum WP8_MicrosoftAdvertising_AdSize { Size480x80 }
    public enum WP8_AdMob_AdSize { Banner }
    public enum BB10_BlackBerryAdvertising_AdSize { Banner }
    public enum iOS_AdMob_AdSize { Landscape, Portrait }
    public enum Android_AdMob_AdSize { Banner }
    public enum Android_AmazonAds_AdSize { Banner }

    public delegate void AdEventCallbackMethod(AdEvents adEvent, string eventMessage);
    public delegate void AdCreatedCallbackMethod(bool succeeded);

    public class AdDesc
    {
        public bool Testing, Visible, UseClassicGUI, GUIOverrideEnabled;
        public AdEventCallbackMethod EventCallback;
        public int UnityUI_SortIndex;
        public float Editor_AdScale, BB10_AdScale;
        public AdAPIs Editor_AdAPI, WinRT_AdAPI, WP8_AdAPI, BB10_AdAPI, iOS_AdAPI, Android_AdAPI;
        public AdGravity Editor_AdGravity, Editor_MillennialMediaAdvertising_AdGravity, WinRT_MicrosoftAdvertising_AdGravity,
            WP8_MicrosoftAdvertising_AdGravity, WP8_AdMob_AdGravity, BB10_BlackBerryAdvertising_AdGravity,
            BB10_MillennialMediaAdvertising_AdGravity, iOS_iAd_AdGravity, iOS_AdMob_AdGravity, Android_AdMob_AdGravity,
            Android_AmazonAds_AdGravity;
        public string Editor_MillennialMediaAdvertising_APID, WinRT_MicrosoftAdvertising_ApplicationID, WinRT_MicrosoftAdvertising_UnitID,
            WP8_MicrosoftAdvertising_ApplicationID, WP8_MicrosoftAdvertising_UnitID, WP8_AdMob_UnitID, BB10_BlackBerryAdvertising_ZoneID,
            BB10_MillennialMediaAdvertising_APID, iOS_AdMob_UnitID, Android_AdMob_UnitID, Android_AmazonAds_ApplicationKey;
        public WinRT_MicrosoftAdvertising_AdSize WinRT_MicrosoftAdvertising_AdSize;
        public WP8_MicrosoftAdvertising_AdSize WP8_MicrosoftAdvertising_AdSize;
        public WP8_AdMob_AdSize WP8_AdMob_AdSize;
        public BB10_BlackBerryAdvertising_AdSize BB10_BlackBerryAdvertising_AdSize;
        public iOS_AdMob_AdSize iOS_AdMob_AdSize;
        public Android_AdMob_AdSize Android_AdMob_AdSize;
        public Android_AmazonAds_AdSize Android_AmazonAds_AdSize;
    }

    public class Ad
    {
        public readonly AdDesc Desc;

        internal Ad(AdDesc desc)
        {
            Desc = desc;
            Visible = desc.Visible;
        }

        public bool Visible { get; set; }

        /// <summary>Asks the network for a new ad; there is none to ask.</summary>
        public void Refresh() { }
    }

    public static class AdManager
    {
        public static Ad CreateAd(AdDesc desc, AdCreatedCallbackMethod createdCallback)
        {
            var ad = new Ad(desc);
            createdCallback?.Invoke(true);
            return ad;
        }
    }

    public enum InterstitialAdAPIs { AdMob }
    public enum InterstitialAdEvents { Requesting, Ready, NoAd, Dismissed, Clicked }

    public delegate void InterstitialAdEventCallbackMethod(InterstitialAdEvents adEvent, string eventMessage);
    public delegate void InterstitialAdCreatedCallbackMethod(bool success);

    public class InterstitialAdDesc
    {
        public bool Testing, UseClassicGUI, GUIOverrideEnabled;
        public InterstitialAdEventCallbackMethod EventCallback;
        public int UnityUI_SortIndex;
        public InterstitialAdAPIs WP8_AdAPI, iOS_AdAPI, Android_AdAPI;
        public string WP8_AdMob_UnitID, iOS_AdMob_UnitID, Android_AdMob_UnitID, Android_Amazon_ApplicationKey;
    }

    public class InterstitialAd
    {
        readonly InterstitialAdDesc desc;

        internal InterstitialAd(InterstitialAdDesc desc) { this.desc = desc; }

        public void Cache() => desc.EventCallback?.Invoke(InterstitialAdEvents.Ready, null);

        public void Show() => desc.EventCallback?.Invoke(InterstitialAdEvents.Dismissed, null);
    }

    public static class InterstitialAdManager
    {
        public static InterstitialAd CreateAd(InterstitialAdDesc desc, InterstitialAdCreatedCallbackMethod createdCallback)
        {
            var ad = new InterstitialAd(desc);
            createdCallback?.Invoke(true);
            return ad;
        }
    }

    public enum InAppPurchaseAPIs { MicrosoftStore, BlackBerryWorld, AppleStore, GooglePlay }
    public enum InAppPurchaseTypes { Consumable, NonConsumable }

    public class InAppPurchaseID
    {
        public string ID, CurrencySymbol;
        public decimal Price;
        public InAppPurchaseTypes Type;

        public InAppPurchaseID(string id, decimal price, string currencySymbol, InAppPurchaseTypes type)
        {
            ID = id;
            Price = price;
            CurrencySymbol = currencySymbol;
            Type = type;
        }
    }

    public class InAppPurchaseInfo
    {
        public string ID, FormattedPrice;
    }

    public class InAppPurchaseDesc
    {
        public bool Testing, ClearNativeCache;
        public InAppPurchaseID[] Editor_InAppIDs, WinRT_MicrosoftStore_InAppIDs, WP8_MicrosoftStore_InAppIDs, BB10_BlackBerryWorld_InAppIDs,
            iOS_AppleStore_InAppIDs, Android_GooglePlay_InAppIDs, Android_Amazon_InAppIDs, Android_Samsung_InAppIDs;
        public InAppPurchaseAPIs WinRT_InAppPurchaseAPI, WP8_InAppPurchaseAPI, BB10_InAppPurchaseAPI, iOS_InAppPurchaseAPI, Android_InAppPurchaseAPI;
        public string iOS_AppleStore_SharedSecretKey, Android_GooglePlay_Base64Key, Android_Samsung_ItemGroupID;
    }

    public delegate void InAppPurchaseCreatedCallbackMethod(bool succeeded);
    public delegate void InAppPurchaseGetProductInfoCallbackMethod(InAppPurchaseInfo[] priceInfos, bool succeeded);
    public delegate void InAppPurchaseBuyCallbackMethod(string inAppID, string receipt, bool succeeded);

    public interface IInAppPurchaseAPI
    {
        void GetProductInfo(InAppPurchaseGetProductInfoCallbackMethod callback);
        void Buy(string inAppID, InAppPurchaseBuyCallbackMethod callback);
    }

    public static class InAppPurchaseManager
    {
        public static IInAppPurchaseAPI MainInAppAPI { get; set; }

        public static void Init(InAppPurchaseDesc desc, InAppPurchaseCreatedCallbackMethod createdCallback)
        {
            // Only Editor_InAppIDs is read here. The per-platform ID lists and store choices in
            // the desc are ignored, where Reign uses the set for the platform it runs on.
            MainInAppAPI = new UnpaidStore(desc.Editor_InAppIDs);
            createdCallback?.Invoke(true);
        }
    }

    /// <summary>Knows the registered products and their prices; no purchase is ever paid.</summary>
    class UnpaidStore : IInAppPurchaseAPI
    {
        readonly InAppPurchaseID[] ids;

        public UnpaidStore(InAppPurchaseID[] ids) { this.ids = ids ?? new InAppPurchaseID[0]; }

        /// <summary>
        /// Prices come from the registered IDs rather than from a store. The currency symbol is
        /// followed by the price to two decimals, so "$" and 0.99 give "$0.99".
        /// </summary>
        public void GetProductInfo(InAppPurchaseGetProductInfoCallbackMethod callback) =>
            callback(ids.Select(id => new InAppPurchaseInfo
            {
                ID = id.ID,
                FormattedPrice = id.CurrencySymbol + id.Price.ToString("0.00", CultureInfo.InvariantCulture)
            }).ToArray(), true);

        public void Buy(string inAppID, InAppPurchaseBuyCallbackMethod callback) => callback(inAppID, null, false);
    }
}
