/*
 * Button handler that buys its configured item through the assigned IAPController.
 */
using UnityEngine;

public class BuyIAPButtonController : MonoBehaviour {
  public IAPController IapController;
  public IAPController.Item Item;

  public void Click()
  {
    IapController.Buy(Item);
  }
}
