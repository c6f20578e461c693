using System;
using UnityEngine;

/// <summary>
/// Offers the first promo pack whose requirements hold, for its duration from when it was first
/// offered, until it is bought; reqs[0] is for starter packs, reqs[1] for car packs.
/// </summary>
public class PromoPackManager : MonoBehaviour
{
    public PromoPackRequirements[] reqs = { new PromoPackRequirements(), new PromoPackRequirements() };
    public PromoPackData[] packs = new PromoPackData[0];

    void Awake()
    {
        StoreManager.ItemPurchasedEvent += ItemPurchased;
    }

    void OnDestroy()
    {
        StoreManager.ItemPurchasedEvent -= ItemPurchased;
    }

    public bool IsPromoOngoing { get { return CurrentPack != null; } }

    public PromoPackData CurrentPack { get { return Array.Find(packs, IsOffered); } }

    public PromoPackData FindPack(Predicate<PromoPackData> match)
    {
        return Array.Find(packs, match);
    }

    /// <summary>
    /// Seconds until the offer of the pack ends, counted from when it was first offered.
    /// </summary>
    public int SecondsLeft(PromoPackData pack)
    {
        return Mathf.Max(0, PlayerPrefs.GetInt("PromoShown" + pack.id, 0) + pack.durationHours * 3600 - RealTime.Now);
    }

    bool IsOffered(PromoPackData pack)
    {
        CarData car = DataManager.Instance.carDataManager.Find(pack.carId);
        if (PlayerPrefs.GetInt("PromoBought" + pack.id, 0) == 1 || (car && car.isOwned))
        {
            return false;
        }
        string shownKey = "PromoShown" + pack.id;
        if (PlayerPrefs.HasKey(shownKey))
        {
            return SecondsLeft(pack) > 0;
        }
        if (!reqs[pack.isStarter ? 0 : 1].AreMet())
        {
            return false;
        }
        PlayerPrefs.SetInt(shownKey, RealTime.Now);
        PlayerPrefs.Save();
        return true;
    }

    /// <summary>
    /// A bought pack gives its gold, VIP and car, with infinite fuel if the pack says so.
    /// </summary>
    void ItemPurchased(string iapId)
    {
        PromoPackData pack = FindPack(p => p.iapId == iapId);
        if (pack == null)
        {
            return;
        }
        PlayerPrefs.SetInt("PromoBought" + pack.id, 1);
        PlayerData.AddGold(pack.cashAmount);
        PlayerData.AddVip(pack.vipAmount);
        CarData car = DataManager.Instance.carDataManager.Find(pack.carId);
        if (car)
        {
            if (pack.infiniteEnergy)
            {
                car.hitPoints.FullUpgrade();
            }
            car.Buy();
        }
    }
}
