using UnityEngine;

/// <summary>
/// The player's profile: gold, VIP, XP (the level follows from the XP table of the data file) and
/// premium (no ads), saved on every change.
/// </summary>
public static class PlayerData
{
    const string goldKey = "PlayerGold";
    const string vipKey = "PlayerVip";
    const string xpKey = "PlayerXp";
    const string premiumKey = "PlayerPremium";

    static int gold;
    static int vip;
    static int xp;
    static bool premium;

    public static event EventExtensions.EventDelegate ChangedEvent;

    /// <summary>
    /// Without a saved profile the player starts with the data file's gold and VIP.
    /// </summary>
    public static void Load()
    {
        DataManager data = DataManager.Instance;
        gold = PlayerPrefs.GetInt(goldKey, data.startGold);
        vip = PlayerPrefs.GetInt(vipKey, data.startVip);
        xp = PlayerPrefs.GetInt(xpKey, 0);
        premium = PlayerPrefs.GetInt(premiumKey, 0) == 1;
    }

    public static int Gold { get { return gold; } }
    public static int Vip { get { return vip; } }
    public static int Xp { get { return xp; } }

    /// <summary>
    /// Zero-based: the number of XP thresholds reached.
    /// </summary>
    public static int Level
    {
        get
        {
            int[] levelXp = DataManager.Instance.levelXp;
            int level = 0;
            while (level < levelXp.Length && xp >= levelXp[level])
            {
                level++;
            }
            return level;
        }
    }

    /// <summary>
    /// 0 at the start of the current level, 1 at the next; 1 at the last level.
    /// </summary>
    public static float LevelProgress
    {
        get
        {
            int[] levelXp = DataManager.Instance.levelXp;
            int level = Level;
            if (level >= levelXp.Length)
            {
                return 1f;
            }
            int from = level == 0 ? 0 : levelXp[level - 1];
            return (float)(xp - from) / (levelXp[level] - from);
        }
    }

    public static bool IsPremium()
    {
        return premium;
    }

    public static void SetPremium()
    {
        premium = true;
        Changed();
    }

    public static void AddGold(int amount)
    {
        gold += amount;
        Changed();
    }

    public static void AddVip(int amount)
    {
        vip += amount;
        Changed();
    }

    public static void AddExp(int amount)
    {
        xp += amount;
        Changed();
    }

    public static void AddReward(Reward reward)
    {
        gold += reward.Gold;
        vip += reward.Vip;
        xp += reward.Exp;
        Changed();
    }

    public static bool CanSpendResources(Price price)
    {
        return gold >= price.Gold && vip >= price.Vip;
    }

    public static bool TrySpendingResources(Price price)
    {
        if (!CanSpendResources(price))
        {
            return false;
        }
        gold -= price.Gold;
        vip -= price.Vip;
        Changed();
        return true;
    }

    static void Changed()
    {
        PlayerPrefs.SetInt(goldKey, gold);
        PlayerPrefs.SetInt(vipKey, vip);
        PlayerPrefs.SetInt(xpKey, xp);
        PlayerPrefs.SetInt(premiumKey, premium ? 1 : 0);
        PlayerPrefs.Save();
        EventExtensions.EventExtensions.Fire(ChangedEvent);
    }
}
