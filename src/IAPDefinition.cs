/// <summary>
/// A store product entry: its id, sku, consumable kind and reference price.
/// </summary>
public class IAPDefinition
{
    public string id;
    public string sku;
    public IAPType type;
    public float referencePrice;

    public enum IAPType
    {
        Consumable,
        NonConsumable,
    }
}
