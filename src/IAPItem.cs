/// <summary>
/// A purchasable product: its store id, its type (consumable unless stated), price text filled in
/// later, and a callback for the purchase result.
/// </summary>
public class IAPItem
{
    public IAPItem(string id) : this(id, IAPItemType.Consumable)
    {
    }

  public IAPItem(string id, IAPItemType type)
  {
    IapItemType = type;
    Id = id;
    // The no-op default lets the callback be invoked without a null check.
    Callback = (receipt, succeeded) => { };
  }

  public string Id { get; set; }

  public string FormattedPrice { get; set; }

  public IAPController.BuyCallback Callback { get; set; }

  public IAPItemType IapItemType { get; set; }

  public enum IAPItemType
  {
    Consumable,
    Durable
  }
}
