// Stand-in for Unibill's ProductDefinition: a product the game offers, given to Unibiller.Initialise.
namespace Unibill
{
    public class ProductDefinition
    {
        public string PlatformSpecificId { get; private set; }
        public PurchaseType Type { get; private set; }

        public ProductDefinition(string id, PurchaseType type)
        {
            PlatformSpecificId = id;
            Type = type;
        }
    }
}
