// Stand-in for Unibill's PurchaseFailedEvent: a purchase that was not paid.
namespace Unibill
{
    public class PurchaseFailedEvent
    {
        public PurchasableItem PurchasedItem { get; private set; }

        internal PurchaseFailedEvent(PurchasableItem item)
        {
            PurchasedItem = item;
        }
    }
}
