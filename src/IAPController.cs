using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Names the products on sale. Buy hands the chosen one to IAPManager.
/// </summary>
public class IAPController : MonoBehaviour
{
    public enum Item
    {
        Money100,
        Money200
    }

    public delegate void BuyCallback(string receipt, bool succeeded);

    /// <summary>
    /// One consumable product per Item.
    /// </summary>
    public static Dictionary<Item, IAPItem> Items = new Dictionary<Item, IAPItem>
    {
        { Item.Money100, new IAPItem("money_100") },
        { Item.Money200, new IAPItem("money_200") }
    };

    public void Buy(Item item)
    {
        IAPManager.instance.Buy(Items[item]);
    }
}
