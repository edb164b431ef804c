/*
 * Assigns purchase-result callbacks to the Money100 and Money200 entries of IAPController.Items;
 * both success branches are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPExample : MonoBehaviour
{
  void Start()
  {
     IAPController.Items[IAPController.Item.Money100].Callback = (receipt, succeeded) =>
	 {
	    if (succeeded)
        {
        }
     };
     IAPController.Items[IAPController.Item.Money200].Callback = (receipt, succeeded) =>
	 {
        if (succeeded)
        {
        }
    };
  }
}
