/*
 * Tests the in-app purchase flow on the Reign purchase API. The constructor clears shared static
 * state: the manager singleton, the store API, and each item's price and callback, so no test sees
 * another's leftovers. PayingStore stands in for a store whose every purchase succeeds with a
 * receipt built from the product id. The tests check price loading and logging, failed and paid
 * purchases through a buy button, and that only the first IAPManager survives a level reload.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests : World
{
    /// <summary>A store that takes the money: every purchase succeeds with a receipt.</summary>
    class PayingStore : Reign.IInAppPurchaseAPI
    {
        public void GetProductInfo(Reign.InAppPurchaseGetProductInfoCallbackMethod callback) => callback(new Reign.InAppPurchaseInfo[0], true);
        public void Buy(string inAppID, Reign.InAppPurchaseBuyCallbackMethod callback) => callback(inAppID, "receipt-" + inAppID, true);
    }

    static IAPItem Item(IAPController.Item item) => IAPController.Items[item];

    public PurchaseTests()
    {
        // This clears the private static Instance through reflection, so the next IAPManager built
        // counts as the first.
        typeof(IAPManager).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Reign.InAppPurchaseManager.MainInAppAPI = null;
        foreach (IAPItem item in IAPController.Items.Values)
        {
            item.FormattedPrice = null;
            item.Callback = (receipt, succeeded) => { };
        }
    }

    [Fact]
    public void BuyButtonBuysFromTheStoreAndTheItemHearsItsAnswer()
    {
        Make<IAPManager>("IAPManager").IsLog = true;
        var logText = Make<Text>("TextLog");
        var controller = Make<IAPController>("IAPController");
        Make<IAPExample>("IAPExample");
        var button = Make<BuyIAPButtonController>("BuyMoney200");
        button.IapController = controller;
        button.Item = IAPController.Item.Money200;
        var initial = Item(IAPController.Item.Money100).Callback;

        Host.Seconds(1.9f);
        // By 1.9 s the controller has replaced the item's callback, but prices arrive only after 2
        // s.
        Assert.NotSame(initial, Item(IAPController.Item.Money100).Callback);
        Assert.Null(Item(IAPController.Item.Money100).FormattedPrice);
        Host.Seconds(0.2f);
        Assert.Equal("$1.99", Item(IAPController.Item.Money100).FormattedPrice);
        Assert.Equal("$1.99", Item(IAPController.Item.Money200).FormattedPrice);
        Assert.Contains("IAPController.Items.Count = 2", logText.text);
        Assert.Contains("money_200:$1.99", logText.text);

        // The receipt starts non-null so that Assert.Null below proves the failure callback ran.
        string receipt = "";
        bool? paid = null;
        Item(IAPController.Item.Money200).Callback = (r, succeeded) => { receipt = r; paid = succeeded; };
        button.Click();
        // With no store API set, a click reports failure with a null receipt.
        Assert.False(paid);
        Assert.Null(receipt);
        Assert.Contains("Callback id = money_200; status = False", logText.text);

        Reign.InAppPurchaseManager.MainInAppAPI = new PayingStore();
        button.Click();
        Assert.True(paid);
        Assert.Equal("receipt-money_200", receipt);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnlyTheFirstManagerIsKeptAndItLogsOnlyWhenAsked()
    {
        IAPManager built = null;
        Text logText = null;
        Host.LevelBuilder = level =>
        {
            built = Make<IAPManager>("IAPManager");
            logText = Make<Text>("TextLog");
        };
        Host.LevelBuilder(0);
        var first = built;
        Host.Frame();
        // Reloading level 0 runs LevelBuilder again and builds a second manager. Unity's bool
        // conversion is false once it is destroyed, while the first stays as instance.
        Application.LoadLevel(0);
        Host.Seconds(3);
        Assert.False(built);
        Assert.Same(first, IAPManager.instance);
        Assert.Equal("$1.99", Item(IAPController.Item.Money200).FormattedPrice);
        // IsLog was never set, so nothing is written to the log text.
        Assert.Equal("", logText.text);

        Object.Destroy(first.gameObject);
        Host.Frame();
        Assert.Null(IAPManager.instance);
    }
}
