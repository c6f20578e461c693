// Stand-in for Unibill's Unibiller: no store here, so every purchase answers unpaid unless a test says it is paid.
using System;
using System.Collections.Generic;
using System.Globalization;
using MIVEFEN.GoogleDriveAccess;
using Unibill;

public class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchaseFailedEvent> onPurchaseFailed;
    // Nothing is ever paid for outside tests, so nothing is refunded.
#pragma warning disable CS0067
    public static event Action<PurchasableItem> onPurchaseRefunded;
#pragma warning restore CS0067
    public static event Action<bool> onTransactionsRestored;

    static Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
    static bool paidForTests;
    static int transactions;

    /// <summary>
    /// What the store's own dialog said last, for the host's screen.
    /// </summary>
    public static string LastAnswer { get; private set; }

    /// <summary>
    /// Tests only: purchases answer paid from now on.
    /// </summary>
    public static void SetPaidForTests(bool paid)
    {
        paidForTests = paid;
    }

    /// <summary>
    /// Keeps the products, priced as the game's sheets give them, and answers ready at once.
    /// </summary>
    public static void Initialise(List<ProductDefinition> runtimeProducts)
    {
        Dictionary<string, string> iapIds = new Dictionary<string, string>();
        foreach (TSVData.Row row in TSVManager.Instance.LoadTSV("sku"))
            iapIds[row["sku"]] = row["iap_id"];
        Dictionary<string, string> prices = new Dictionary<string, string>();
        foreach (TSVData.Row row in TSVManager.Instance.LoadTSV("prices"))
            prices[row["iap_id"]] = row["iap_price"];

        items.Clear();
        foreach (ProductDefinition product in runtimeProducts)
        {
            string id = product.PlatformSpecificId;
            string iapId, price;
            if (!iapIds.TryGetValue(id, out iapId) || !prices.TryGetValue(iapId, out price))
                price = string.Empty;
            else
                price = "$" + float.Parse(price.Replace(',', '.'), CultureInfo.InvariantCulture).ToString("0.00", CultureInfo.InvariantCulture);
            items[id] = new PurchasableItem(id, price);
        }

        if (onBillerReady != null)
            onBillerReady(UnibillState.SUCCESS);
    }

    /// <summary>
    /// Answers at once, before returning: onPurchaseFailed, or onPurchaseCompleteEvent after SetPaidForTests(true).
    /// </summary>
    public static void initiatePurchase(string purchasableId, string developerPayload)
    {
        PurchasableItem item = GetPurchasableItemById(purchasableId) ?? new PurchasableItem(purchasableId, string.Empty);
        LastAnswer = item.Id + " " + item.localizedPriceString + (paidForTests ? ": PAID" : ": PAYMENT NOT MADE");
        if (paidForTests)
        {
            transactions++;
            if (onPurchaseCompleteEvent != null)
                onPurchaseCompleteEvent(new PurchaseEvent(item, "test-receipt-" + purchasableId, "test-transaction-" + transactions));
        }
        else if (onPurchaseFailed != null)
        {
            onPurchaseFailed(new PurchaseFailedEvent(item));
        }
    }

    public static PurchasableItem GetPurchasableItemById(string unibillPurchasableId)
    {
        PurchasableItem item;
        return items.TryGetValue(unibillPurchasableId, out item) ? item : null;
    }

    /// <summary>
    /// Nothing was bought here, so nothing is restored.
    /// </summary>
    public static void restoreTransactions()
    {
        LastAnswer = "NOTHING TO RESTORE";
        if (onTransactionsRestored != null)
            onTransactionsRestored(true);
    }
}
