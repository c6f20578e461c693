/*
 * A store screen that fills item displays from shop data, shows store prices, and routes clicks to
 * video ads or store purchases. Init subscribes to the store's purchase and initialization events,
 * and WillDestroy removes both handlers. While the pane is shown, the player bar's shop button is
 * disabled and instant video is blocked; hiding restores both. The pane cannot hide while the
 * purchase window is open.
 */
using UnityEngine;

public class ShopPane : Pane
{
    public ShopDisplay[] displays;
    string[] priceStrings;
    public ShopPurchasedWindow purchasedWindow;

    public GameObject animationAnchor;

    public Sprite[] bigSoftSprites;
    public Sprite[] bigHardSprites;

    public Material iconSoftMaterial;
    public Material iconHardMaterial;

    public override void Init()
    {
        base.Init();

        ShopDataManager manager = DataManager.Instance.shopDataManager;
        // Stops at the shorter of the item list and the display array, so any extra items or
        // displays are left unset.
        for (int i = 0; i < manager.shopItems.Length && i < displays.Length; i++)
        {
            displays[i].Setup(manager.shopItems[i]);
        }

        StoreManager.ItemPurchasedEvent += this.ItemPurchased;
        // When the store reports it is initialized, the prices are fetched again.
        StoreManager.Initd += StoreInitialized;
    }

    void StoreInitialized()
    {
        UpdatePrices();
    }

    public void SetPrices(string[] prices)
    {
        priceStrings = prices;
    }

    #region Show Hide

    public override void Show()
    {
        WillShow();

        iTween.Stop(animationAnchor);
        // Slides up from y = -2 to 0 over half a second, and ShowFinished fires when the slide
        // ends.
        animationAnchor.transform.SetLocalPositionY(-2);
        iTween.MoveTo(animationAnchor,
            iTween.Hash("y", 0.0f,
                        "time", 0.5f));

        this.Reinvoke(ShowFinished, 0.5f);
    }

    public override void Hide()
    {
        WillHide();

        iTween.Stop(animationAnchor);
        iTween.MoveTo(animationAnchor,
            iTween.Hash("y", -2f,
                        "time", 0.5f));

        this.Reinvoke(HideFinished, 0.25f);
    }

    protected override void ShowFinished()
    {
        base.ShowFinished();

        // Also set in WillShow; it is set again here once the slide completes.
        PlayerInfoBar.instance.IsShopAllowed = false;
    }

    protected override void HideFinished()
    {
        base.HideFinished();
        // Restored only when the hide finishes, after the 0.25 second delay.
        PlayerInfoBar.instance.IsShopAllowed = true;
    }

    #endregion

    #region Display

    public override void Refresh()
    {
        if (priceStrings != null && priceStrings.Length > 0)
        {
            for (int i = 0; i < displays.Length; i++)
            {
                displays[i].SetPrice(priceStrings[i]);
            }
        }
    }

    #endregion

    #region Purchasing

    public void ItemClicked(string id)
    {
        ShopData data = DataManager.Instance.shopDataManager.GetData(id);

        // Video items never reach the store: they play a rewarded ad when one is ready, or show a
        // notice otherwise.
        if (data.isVideo)
        {
            if (AdManager.IsConnected() &&
                AdManager.IsRewardedVideoReady())
            {
                AdManager.Instance.PlayVideoAd();
            }
            else
            {
                PopupManager.CreatePopup(PopupType.Confirm, null, null, "VIDEO", "UNFORTUNATELY, WE DON'T HAVE\nAN AD FOR YOU AT THE MOMENT");
            }
        }
        else if (!Device.IsConnected())
        {
            // Paid items need a connection; without one, a notice replaces the purchase.
            PopupManager.CreatePopup(PopupType.Confirm, null, null, "PROBLEM", "YOU NEED TO BE CONNECTED\nTO THE INTERNET!");
        }
        else
        {
            StoreManager.PurchaseItem(id);
        }
    }

    public void ItemPurchased(string itemId)
    {
        // The purchase window opens only when the store has set an additional reward; items not
        // found in shop data are ignored.
        if (StoreManager.AdditionalPurchaseReward != null)
        {
            ShopData purchasedItem = DataManager.Instance.shopDataManager.GetData(itemId);
            if (purchasedItem != null)
            {
                purchasedWindow.Show(purchasedItem.IsSoftCurrency() ? ShopPurchasedWindow.CurrencyType.SoftCurrency : ShopPurchasedWindow.CurrencyType.HardCurrency,
                                     purchasedItem.IsSoftCurrency() ? purchasedItem.softReward : purchasedItem.hardReward,
                                     purchasedItem.displayName);
            }
        }
    }

    void UpdatePrices()
    {
        for (int i = 0; i < displays.Length; i++)
        {
            // Video items get an empty price string; all others ask the store by display id.
            string priceStr = displays[i].IsVideo ? string.Empty : StoreManager.GetPriceStringFor(displays[i].id);

            displays[i].SetPrice(priceStr);
        }
    }

    #endregion

    protected override void WillShow()
    {
        base.WillShow();

        UpdatePrices();

        // Not null-checked here, unlike in WillHide, so the instant video instance must exist when
        // the shop opens.
        InstantVideo.instance.SetCanShow(false);

        PlayerInfoBar.instance.IsShopAllowed = false;
    }

    protected override void WillHide()
    {
        base.WillHide();

        if (InstantVideo.instance != null)
        {
            InstantVideo.instance.SetCanShow(true);
        }
    }

    public override bool CanHide()
    {
        // Does not call base.CanHide; only an open purchase window blocks hiding, and
        // PrepareToHide closes that window.
        return !purchasedWindow.IsActive();
    }

    public override void PrepareToHide()
    {
        if (purchasedWindow.IsActive())
        {
            purchasedWindow.Hide();
        }
    }

    public override void WillDestroy()
    {
        base.WillDestroy();

        StoreManager.ItemPurchasedEvent -= this.ItemPurchased;
        StoreManager.Initd -= StoreInitialized;
    }
}
