/*
 * Finds shop items by id or by the currency they give, and keeps the current platform's store
 * products, an empty array until set.
 */
using System;
using UnityEngine;

public class ShopDataManager : MonoBehaviour
{
    public ShopData[] shopItems;
    IAPDefinition[] iaps = new IAPDefinition[0];

    public ShopData GetData(string id)
    {
        // The first item with that id, or null if none has it.
        return Array.Find(shopItems, s => s.id == id);
    }

    /// <summary>
    /// The item flagged as best to offer when the player lacks this currency.
    /// </summary>
    public ShopData GetBestDataWhenInsufficientResources(CurrencyType currencyType)
    {
        bool soft = currencyType == CurrencyType.SoftCurrency;
        // Any currency other than SoftCurrency matches items without a gold reward; the first
        // flagged match wins, or null.
        return Array.Find(shopItems, s => s.isBestWhenNotEnoughCurrency && s.IsSoftCurrency() == soft);
    }

    public void SetCurrentPlatformIAPs(IAPDefinition[] iaps)
    {
        this.iaps = iaps;
    }

    public IAPDefinition[] GetCurrentPlatformIAPs()
    {
        return iaps;
    }
}
