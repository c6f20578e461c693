/*
 * Tells the player they lack a currency and offers a store item to cover it. Init(Price) picks the
 * currency. The currency overload shows the matching group and looks up a suggested shop item. The
 * base confirm and close actions are then wired to start or cancel that purchase, carrying an
 * optional event override to the store.
 */
using System;
using UnityEngine;

public class InsufficientFundsPopup : Popup
{
    public GameObject goldGroup;
    public GameObject vipGroup;
    string customEvent;

    public void Init(Price price, string customEvent = null)
    {
        this.customEvent = customEvent;
        // A price with any gold part counts as soft currency; any other price uses the
        // hard-currency layout.
        Init(price.HasGoldPrice() ? CurrencyType.SoftCurrency : CurrencyType.HardCurrency);
    }

    public void Init(CurrencyType currencyType)
    {
        if (currencyType == CurrencyType.SoftCurrency)
        {
            goldGroup.SetActive(true);
            vipGroup.SetActive(false);
        }
        else
        {
            goldGroup.SetActive(false);
            vipGroup.SetActive(true);
        }

        ShopData shopData = DataManager.Instance.shopDataManager.GetBestDataWhenInsufficientResources(currencyType);
        if (shopData != null)
        {
            Init(() => { InitiatePurchase(shopData.id); },
                 () => { CancelPurchase(); });
        }
        else
        {
            base.Init(null, null);
        }
    }

    void InitiatePurchase(string id)
    {
        if (!String.IsNullOrEmpty(customEvent))
        {
            StoreManager.CurrencyEventOverride = customEvent;
        }

        StoreManager.PurchaseItem(id);
    }

    void CancelPurchase()
    {
        if (!String.IsNullOrEmpty(customEvent))
        {
            StoreManager.CurrencyEventOverride = null;
        }
    }
}
