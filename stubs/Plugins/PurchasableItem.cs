// Stand-in for Unibill's PurchasableItem: a store product with the price the store shows.
namespace Unibill
{
    public class PurchasableItem
    {
        public string Id { get; private set; }
        public string localizedPriceString { get; private set; }

        internal PurchasableItem(string id, string price)
        {
            Id = id;
            localizedPriceString = price;
        }
    }
}
