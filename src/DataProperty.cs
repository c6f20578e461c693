using System;
using UnityEngine;

/// <summary>
/// One upgradable car stat: a value per level (level 0 is the stock stat), and for every level the
/// price, time, skip price and power gain of upgrading to it.
/// </summary>
[Serializable]
public abstract class DataProperty
{
    public int level;
    public Price[] upgradePrices = new Price[1];
    public int[] upgradeTimes = new int[1];
    public Price[] skipPrices = new Price[1];
    public int[] powerGains = new int[1];
    // RealTime second when the running upgrade ends; 0 when none runs.
    public int upgradeEndTime;

    public abstract int LevelCount { get; }

    protected abstract float ValueAt(int index);

    public bool HasNextLevel { get { return level < LevelCount - 1; } }
    public float CurrentValue { get { return ValueAt(level); } }
    public float NextValue { get { return HasNextLevel ? ValueAt(level + 1) : CurrentValue; } }
    public int CurrentPower { get { return PowerAt(level); } }
    public int NextPower { get { return HasNextLevel ? PowerAt(level + 1) : CurrentPower; } }
    public int MaxPower { get { return PowerAt(LevelCount - 1); } }
    public Price NextPrice { get { return HasNextLevel ? upgradePrices[level + 1] : new Price(); } }
    public Price NextSkipPrice { get { return HasNextLevel ? skipPrices[level + 1] : new Price(); } }
    public int NextDelay { get { return HasNextLevel ? upgradeTimes[level + 1] : 0; } }

    public int UpgradeSecondsLeft
    {
        get { return IsUpgrading() ? Mathf.Max(0, upgradeEndTime - RealTime.Now) : 0; }
    }

    /// <summary>
    /// The power gains of every level up to the given one.
    /// </summary>
    int PowerAt(int index)
    {
        int power = 0;
        for (int i = 0; i <= index && i < powerGains.Length; i++)
        {
            power += powerGains[i];
        }
        return power;
    }

    public bool IsUpgrading()
    {
        return upgradeEndTime != 0;
    }

    public bool IsUpgradeFinishPending()
    {
        return IsUpgrading() && RealTime.Now >= upgradeEndTime;
    }

    /// <summary>
    /// Starts the clock towards the next level; an upgrade without delay is applied at once.
    /// </summary>
    public void StartUpgrade()
    {
        if (NextDelay <= 0)
        {
            FinishUpgrade();
        }
        else
        {
            upgradeEndTime = RealTime.Now + NextDelay;
        }
    }

    public void FinishUpgrade()
    {
        upgradeEndTime = 0;
        if (HasNextLevel)
        {
            level++;
        }
    }

    public void FullUpgrade()
    {
        upgradeEndTime = 0;
        level = LevelCount - 1;
    }

    protected void SetupCommon(int index, Price upgradePrice, int upgradeSeconds, Price skipPrice, int powerGain)
    {
        Grow(ref upgradePrices, index);
        Grow(ref upgradeTimes, index);
        Grow(ref skipPrices, index);
        Grow(ref powerGains, index);
        upgradePrices[index] = upgradePrice;
        upgradeTimes[index] = upgradeSeconds;
        skipPrices[index] = skipPrice;
        powerGains[index] = powerGain;
    }

    protected static void Grow<T>(ref T[] array, int index)
    {
        if (array.Length <= index)
        {
            Array.Resize(ref array, index + 1);
        }
    }

    public void Save(string key)
    {
        PlayerPrefs.SetInt(key + "Level", level);
        PlayerPrefs.SetInt(key + "UpgradeEnd", upgradeEndTime);
    }

    public void Load(string key)
    {
        level = Mathf.Clamp(PlayerPrefs.GetInt(key + "Level", level), 0, LevelCount - 1);
        upgradeEndTime = HasNextLevel ? PlayerPrefs.GetInt(key + "UpgradeEnd", 0) : 0;
    }
}
