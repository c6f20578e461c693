// Stand-in for Unibill's PurchaseEvent: a paid purchase with its receipt.
namespace Unibill
{
    public class PurchaseEvent
    {
        public PurchasableItem PurchasedItem { get; private set; }
        public string Receipt { get; private set; }
        public string TransactionId { get; private set; }

        internal PurchaseEvent(PurchasableItem item, string receipt, string transactionId)
        {
            PurchasedItem = item;
            Receipt = receipt;
            TransactionId = transactionId;
        }
    }
}
