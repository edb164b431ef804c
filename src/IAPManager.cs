using UnityEngine;


/// <summary>
/// Persistent singleton that registers IAPController.Items with Reign, fills in store prices and
/// runs purchases.
/// </summary>
public class IAPManager : MonoBehaviour 
{
    public string Base64Key;
    public bool IsLog=false;
    private UnityEngine.UI.Text _logText;
  public delegate void BuyCallbackMethod(string inAppID, string receipt, bool succeeded);

  private IAPManager () {}
  
  /**
    * Define a static class variable that can be accessed from any other class
    */
  private static IAPManager Instance;
  
  /**
    * Access the single instance of the IAPManager class
    */
  public static IAPManager instance
  {
    get
    {
      return Instance;
    }
  }

  /// <summary>
  /// Appends to a Text on the object named TextLog only while IsLog is on. The lookup repeats until
  /// that object is found.
  /// </summary>
  public void Log(string text)
  {
      if (IsLog)
      {
          if (_logText == null)
          {
              GameObject logObject = GameObject.Find("TextLog");
              if (logObject != null)
              {
                  _logText = logObject.GetComponent<UnityEngine.UI.Text>();
              }
          }
          if (_logText != null)
          {
              _logText.text += "\n" + text;
          }
      }
  }

  /// <summary>
  /// Set only on the instance that owns Instance, so a destroyed duplicate never clears it.
  /// </summary>
  private bool canDestroy;
  
  /**
    * Put all your initialization logic in here
    */
  void Awake()
  {
      // Implement a singleton and only create and store the instance if
      // the instance is null.
      if (Instance != null)
      {
          canDestroy = false;
          Destroy(gameObject);
          return;
      }
      
      canDestroy = true;
      Instance = this ;

      // Everything beyond this point will only be executed in the instance instigator.

      // Make this game object global persistent in Unity and avoid destroying it between scenes
      DontDestroyOnLoad(gameObject);

      Log("IAPController.Items.Count = " + IAPController.Items.Count);
      // Array order follows IAPController.Items.Values.
      var iAPList = new Reign.InAppPurchaseID[IAPController.Items.Count];
      int k = 0;
      foreach (var item in IAPController.Items.Values)
      {
          // Every item is passed with 1.99 and "$". Durable maps to NonConsumable. FormattedPrice
          // is filled later from store product info.
          iAPList[k] = new Reign.InAppPurchaseID(item.Id, (decimal)1.99, "$", item.IapItemType == IAPItem.IAPItemType.Consumable ? Reign.InAppPurchaseTypes.Consumable : Reign.InAppPurchaseTypes.NonConsumable);
          k++;
          Log("item.Id = " + item.Id);
      }


        //set settings
        desc = new Reign.InAppPurchaseDesc();
        desc.Testing = false;
        desc.ClearNativeCache = false;
        desc.Editor_InAppIDs = iAPList;
        desc.WinRT_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.MicrosoftStore;
        desc.WinRT_MicrosoftStore_InAppIDs = iAPList;
        desc.WP8_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.MicrosoftStore;
        desc.WP8_MicrosoftStore_InAppIDs      = iAPList;
        desc.BB10_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.BlackBerryWorld;
        desc.BB10_BlackBerryWorld_InAppIDs = iAPList;
        desc.iOS_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.AppleStore;
        desc.iOS_AppleStore_InAppIDs = iAPList;
        desc.iOS_AppleStore_SharedSecretKey = string.Empty;
        desc.Android_InAppPurchaseAPI = Reign.InAppPurchaseAPIs.GooglePlay;
        desc.Android_GooglePlay_InAppIDs = iAPList;
        desc.Android_GooglePlay_Base64Key = Base64Key;
        // Logs only whether a key is present, never the key itself.
        Log("Base64 key set = " + !string.IsNullOrEmpty(Base64Key));
        desc.Android_Amazon_InAppIDs = iAPList;
        desc.Android_Samsung_InAppIDs         = iAPList;
        desc.Android_Samsung_ItemGroupID = string.Empty;


        // Store init runs 2 seconds after Awake, once desc is filled.
        Invoke("_init", 2);
  }

    private void _init()
    {
        Reign.InAppPurchaseManager.Init(desc , createdCallback);
    }

  /**
   * BuyIAP
   */
  public static void BuyIAP(string itemId, BuyCallbackMethod callback)
  {
  }
  
  /**
    * When the instance is destroyed, clean up the static object global reference so we ensure that the IAPManager will be
    * re-initialized when the Awake() function is called again.
    */
void OnDestroy()
{
    // A duplicate destroyed in Awake leaves the live Instance in place.
    if(!canDestroy)
        return;
    Instance = null ;
}
    
    /// <summary>
    /// Product info is requested whatever succeeded holds.
    /// </summary>
    void createdCallback(bool succeeded)
    {
        Log("IAP Init Success");
        //get product info
        Reign.InAppPurchaseManager.MainInAppAPI.GetProductInfo (ProductInfoCallback);

    }

  public void Start()
  {

  }

    /// <summary>
    /// Matches store IDs to item IDs. Items without a match keep their previous FormattedPrice.
    /// </summary>
    void ProductInfoCallback(Reign.InAppPurchaseInfo[] priceInfos, bool succeeded)
    {
        Log("ProductInfoCallback status = " + succeeded);
        foreach (var item in IAPController.Items.Values)
        {
            foreach (var info in priceInfos)
            {
                if (info.ID.Equals(item.Id))
                {
                    item.FormattedPrice = info.FormattedPrice;
                    instance.Log(item.Id + ":" + item.FormattedPrice);
                    break;
                }
            }
        }       
    }

    private Reign.InAppPurchaseDesc desc;

    public void Buy(IAPItem item)
    {
        // The outcome reaches the item's own Callback with the receipt and status.
        Reign.InAppPurchaseManager.MainInAppAPI.Buy(item.Id, (id, receipt, succeeded) =>
        {
            Log("Callback id = " + id + "; status = " + succeeded + "; recipt = " + receipt);
            item.Callback.Invoke(receipt, succeeded);
        });
    }
}
