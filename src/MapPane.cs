/*
 * Lists one game mode's maps in a horizontal scroll list and routes map clicks to unlocking,
 * cooldown skipping or picking the map. Load must run before the pane shows, because Refresh walks
 * the display array that Load builds. A paid unlock or skip stores the map in a pending field and
 * opens a spend confirmation; the confirm callback reads that field back, spends the price and
 * applies the change. Show and Hide slide the list anchor sideways with iTween.
 */
using UnityEngine;

public class MapPane : Pane
{
    public Transform scrollListAnchor;
    public HorizontalScrollList scrollList;

    MapDisplay[] mapDisplays;

    GameModeData parentMode;

    MapData mapPendingUnlock;
    MapData mapPendingSkip;

    #region Init

    public override void Init()
    {
        scrollList.Init();

        base.Init();
    }

    public void Load(GameModeData parentMode)
    {
        this.parentMode = parentMode;

        // Clears the list before building, so loading another mode does not stack displays on the
        // old ones.
        ClearExisting();
        CreateDisplays();
    }

    public string GetCurrentModeName()
    {
        return parentMode.GetDisplayName();
    }

    #endregion

    #region Show Hide

    protected override void WillShow()
    {
        base.WillShow();

        Refresh();
    }

    public override void Show()
    {
        WillShow();

        // Starts 12 units to the left so the tween slides the list in to x = 0.
        scrollListAnchor.SetLocalPositionX(-12);
        iTween.MoveTo(scrollListAnchor.gameObject,
            iTween.Hash("x", 0.0f,
                        "time", 0.5f));

        // The delay matches the 0.5 second tween, so ShowFinished fires when the slide ends.
        this.Invoke(ShowFinished, 0.5f);

        Refresh();
    }

    public override void Hide()
    {
        WillHide();
        iTween.MoveTo(scrollListAnchor.gameObject,
            iTween.Hash("x", 12f,
                        "time", 0.5f,
                        "easetype", iTween.EaseType.easeInQuint));

        this.Invoke(HideFinished, 0.5f);
    }

    protected override void HideFinished()
    {
        base.HideFinished();

        iTween.Stop(scrollListAnchor.gameObject);
    }

    #endregion

    #region Display

    public override void Refresh()
    {
        // Requires Load to have run first, since the display array is only created there.
        foreach (MapDisplay display in mapDisplays)
        {
            display.Refresh();
        }
    }

    void CreateDisplays()
    {
        mapDisplays = new MapDisplay[parentMode.maps.Length];

        for (int i = 0; i < mapDisplays.Length; i++)
        {
            mapDisplays[i] = MapDisplay.Create();
            mapDisplays[i].Load(this, parentMode.maps[i], scrollList);

            scrollList.AddElement(mapDisplays[i].transform);
        }

        scrollList.FitBoundsToLength();
    }

    void ClearExisting()
    {
        scrollList.Clear();
    }

    #endregion

    #region Unlocking

    /// <summary>
    /// Locked maps are offered for unlock first. Unlocked maps on cooldown offer a skip. Only
    /// unlocked maps without a cooldown are picked.
    /// </summary>
    public void MapClicked(MapData mapData)
    {
        if (!mapData.isUnlocked)
        {
            TryUnlocking(mapData);
        }
        else if (mapData.HasCooldown)
        {
            TrySkippingDelay(mapData);
        }
        else
        {
            ChooseMap(mapData);
        }
    }

    void TryUnlocking(MapData mapData)
    {
        if (!mapData.costToUnlock.HasNoPrices())
        {
            // Remembered because the confirm callback takes no arguments and must find the map
            // later.
            mapPendingUnlock = mapData;

            if (PlayerData.CanSpendResources(mapData.costToUnlock))
            {
                PopupManager.CreateSpendConfirmPopup(mapData.costToUnlock, UnlockPendingMap, null, "UNLOCK", "ARE YOU SURE YOU WANT TO UNLOCK?", "UNLOCK");
            }
            else
            {
                // Nothing is left pending to run here; the popup instead offers a store purchase
                // for the missing currency.
                PopupManager.CreateInsufficientFundsPopup(mapData.costToUnlock);
            }
        }
        else
        {
            Unlock(mapData);
        }
    }

    void UnlockPendingMap()
    {
        // Resources are spent again at confirm time, so the map unlocks only if the price is
        // actually taken.
        if (mapPendingUnlock && PlayerData.TrySpendingResources(mapPendingUnlock.costToUnlock))
        {
            Unlock(mapPendingUnlock);
        }
    }

    void Unlock(MapData mapData)
    {
        mapData.Unlock();
        Refresh();
    }

    #endregion

    #region Skipping

    void TrySkippingDelay(MapData mapData)
    {
        if (!mapData.costToSkipDelay.HasNoPrices())
        {
            mapPendingSkip = mapData;

            if (PlayerData.CanSpendResources(mapData.costToSkipDelay))
            {
                PopupManager.CreateSpendConfirmPopup(mapData.costToSkipDelay, SkipDelayOnPendingMap, null, "SKIP", "ARE YOU SURE YOU WANT TO SKIP?", "SKIP");
            }
            else
            {
                PopupManager.CreateInsufficientFundsPopup(mapData.costToSkipDelay);
            }
        }
        else
        {
            SkipDelay(mapData);
        }
    }

    void SkipDelayOnPendingMap()
    {
        if (mapPendingSkip &&
            PlayerData.TrySpendingResources(mapPendingSkip.costToSkipDelay))
        {
            SkipDelay(mapPendingSkip);
        }
    }

    void SkipDelay(MapData mapData)
    {
        mapData.ClearCooldown();
        // The map is saved right after its cooldown is cleared, then the displays refresh to show
        // it as playable.
        mapData.Save();
        Refresh();
    }

    #endregion

    #region Actions

    public void ChooseMap(MapData mapData)
    {
        MenuControl.instance.MapPicked(mapData);
    }

    public void RewardsAction()
    {
        MenuControl.instance.ShowRewardsForCurrentGameMode();
    }

    #endregion
}
