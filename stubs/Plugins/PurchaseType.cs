// Stand-in for Unibill's PurchaseType: how the store treats a product.
namespace Unibill
{
    public enum PurchaseType
    {
        Consumable,
        NonConsumable,
    }
}
