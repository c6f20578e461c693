// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Unibill;

public class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchaseFailedEvent> onPurchaseFailed;
    public static event Action<PurchasableItem> onPurchaseRefunded;
    public static event Action<bool> onTransactionsRestored;
    public static void Initialise(List<ProductDefinition> runtimeProducts) { throw new System.NotImplementedException(); }
    public static void initiatePurchase(string purchasableId, string developerPayload) { throw new System.NotImplementedException(); }
    public static PurchasableItem GetPurchasableItemById(string unibillPurchasableId) { throw new System.NotImplementedException(); }
    public static void restoreTransactions() { throw new System.NotImplementedException(); }
}
