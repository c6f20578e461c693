/*
 * Keeps one car's shop data and the player's state of it, and writes that state to PlayerPrefs
 * under keys prefixed by saveKey. The five upgradable stats are DataProperty objects that Upgrades
 * gathers for power sums, timers and finishing; hitPoints is also the fuel tank, whose size is its
 * value at the current level. UseEnergy spends fuel, and Refresh returns it over time through
 * energyTimer unless the last tank level gives infinite energy. Refresh marks the car dirty only
 * when it changes something, so Save(false) writes only then, while direct state changes call
 * Save(true).
 */
using System;
using UnityEngine;

/// <summary>
/// One car of the garage: its data from the data file and the sheets, and the player's state of it
/// (owned, upgrades, fuel, paint), saved under saveKey.
/// </summary>
public class CarData : MonoBehaviour
{
    public string id;
    public int order;
    public string displayName;
    public CarModel model;
    public int basePower;
    public Price buyCost = new Price();
    public string prefabPath;
    public string saveKey;
    public DrivetrainData dtData = new DrivetrainData();
    public NitroData nitroData = new NitroData();
    // The fuel tank: each level's value is the tank size.
    public IntDataProperty hitPoints = new IntDataProperty();
    public ExtraFuelData[] extraFuelData = new ExtraFuelData[0];
    public bool lastUpgradeIsInfiniteEnergy;
    // The fuel left.
    public int currentHitPointsForPlayer;
    public string purchaseId;
    public string upgradePurchaseId;
    public bool disableAdsWhenPurchasedViaIAP;
    public bool disableAdsWhenUpgradedViaIAP;
    public ExtraVehicleVars extraVars = new ExtraVehicleVars();
    public bool isOwned;
    public bool isNew;
    public bool isUnlocked;
    public Price unlockCost = new Price();
    public int unlockLevel;
    public EnergyTimer energyTimer = new EnergyTimer();

    public Color[] menuColors = new Color[0];
    public Color[] decalColors = new Color[0];
    public Texture[] decals = new Texture[0];
    public int colorIndex;
    public int decalColorIndex;
    public int decalIndex;

    /// <summary>
    /// Set when Refresh finishes an upgrade or changes the fuel or refill time; cleared by every
    /// Save that writes.
    /// </summary>
    bool dirty;

    #region State

    public bool IsOwned { get { return isOwned; } }

    /// <summary>
    /// Owning a car counts as unlocked even if the unlocked flag was never saved.
    /// </summary>
    public bool IsUnlocked { get { return isUnlocked || isOwned; } }

    public bool CanAutoUnlock(int playerLevel)
    {
        // A negative unlockLevel never auto-unlocks; for example, unlockLevel 3 unlocks at player
        // level 3 or above.
        return !IsUnlocked && unlockLevel >= 0 && playerLevel >= unlockLevel;
    }

    public void Unlock()
    {
        isUnlocked = true;
        Save(true);
    }

    public void Buy()
    {
        isOwned = true;
        isNew = true;
        // A bought car starts with a full tank and no refill pending.
        currentHitPointsForPlayer = Tank;
        energyTimer.nextRefillTime = 0;
        Save(true);
    }

    public void SetNotNew()
    {
        isNew = false;
        Save(true);
    }

    /// <summary>
    /// Finishes the upgrades whose time is up and brings back the fuel due by now.
    /// </summary>
    public void Refresh(bool save)
    {
        foreach (DataProperty property in Upgrades)
        {
            // Upgrades whose timers have run out are finished here, on the next refresh, not at
            // the moment the timer ends.
            if (property.IsUpgradeFinishPending())
            {
                property.FinishUpgrade();
                dirty = true;
            }
        }
        int fuel = currentHitPointsForPlayer;
        int refillTime = energyTimer.nextRefillTime;
        // At infinite energy the tank is kept full and the refill clock is cleared.
        if (HasInfiniteEnergy)
        {
            currentHitPointsForPlayer = Tank;
            energyTimer.nextRefillTime = 0;
        }
        else
        {
            // Advance gets the current fuel, the tank size and the level's refillSeconds, and its
            // result becomes the fuel.
            currentHitPointsForPlayer = energyTimer.Advance(fuel, Tank, CurrentFuelData.refillSeconds);
        }
        // A change to the fuel or the refill time counts as dirty even when no upgrade finished.
        dirty |= fuel != currentHitPointsForPlayer || refillTime != energyTimer.nextRefillTime;
        if (save)
        {
            Save(false);
        }
    }

    #endregion

    #region Upgrades

    DataProperty[] Upgrades
    {
        // A new array on each read; hitPoints, the tank, is included, so its power adds to the
        // car's total.
        get { return new DataProperty[] { dtData.maxSpeed, dtData.accelTime, nitroData.maxSpeed, nitroData.tanks, hitPoints }; }
    }

    public DataProperty GetStatData(CarStatType statType)
    {
        switch (statType)
        {
            case CarStatType.Acceleration:
                return dtData.accelTime;
            case CarStatType.MaxSpeed:
                return dtData.maxSpeed;
            case CarStatType.NitroSpeed:
                return nitroData.maxSpeed;
            case CarStatType.NitroAmount:
                return nitroData.tanks;
            default:
                return hitPoints;
        }
    }

    public int GetCurrentPower()
    {
        int power = basePower;
        foreach (DataProperty property in Upgrades)
        {
            power += property.CurrentPower;
        }
        return power;
    }

    public int GetMaxPower()
    {
        int power = basePower;
        foreach (DataProperty property in Upgrades)
        {
            power += property.MaxPower;
        }
        return power;
    }

    public bool HasUpgradeDelay()
    {
        return Array.Exists(Upgrades, p => p.IsUpgrading());
    }

    public int LongestUpgradeDelay
    {
        get
        {
            int seconds = 0;
            foreach (DataProperty property in Upgrades)
            {
                // The largest time left over all upgrades; 0 when none is running.
                seconds = Mathf.Max(seconds, property.UpgradeSecondsLeft);
            }
            return seconds;
        }
    }

    public void UpgradeToMax()
    {
        foreach (DataProperty property in Upgrades)
        {
            property.FullUpgrade();
        }
        // The fuel is filled to the tank size at the new level, and the forced save in
        // RefillEnergy also writes the upgrades.
        RefillEnergy();
    }

    #endregion

    #region Fuel

    // Refuelling costs the fuel level's skip-refill price for a full tank, scaled to the fuel
    // missing and rounded up; an empty tank is being refuelled (a repair delay) until a unit comes
    // back, which the player may skip by paying for a full tank.

    int Tank { get { return hitPoints.levelValues[hitPoints.level]; } }

    /// <summary>
    /// Levels past the last ExtraFuelData entry reuse that last entry; for example, level 4 with 3
    /// entries reads entry 2.
    /// </summary>
    ExtraFuelData CurrentFuelData { get { return extraFuelData[Mathf.Min(hitPoints.level, extraFuelData.Length - 1)]; } }

    /// <summary>
    /// Only a tank at its final level can give infinite energy, and only when
    /// lastUpgradeIsInfiniteEnergy is set.
    /// </summary>
    public bool HasInfiniteEnergy { get { return lastUpgradeIsInfiniteEnergy && !hitPoints.HasNextLevel; } }

    public int RemainingPlayerHitpoints { get { return currentHitPointsForPlayer; } }

    public bool HasFullHitpoints()
    {
        return HasInfiniteEnergy || currentHitPointsForPlayer >= Tank;
    }

    public bool CanRepair()
    {
        return !HasFullHitpoints();
    }

    public bool HasAnythingToRepair()
    {
        return !HasFullHitpoints();
    }

    public bool HasRepairDelay()
    {
        // Only an empty tank without infinite energy waits on the refill clock.
        return !HasInfiniteEnergy && currentHitPointsForPlayer <= 0;
    }

    public int RepairDelay { get { return HasRepairDelay() ? energyTimer.NextRefillSeconds : 0; } }

    public Price GetRepairPrice()
    {
        Price full = CurrentFuelData.skipRefillPrice;
        // The missing amount is never negative, so an overfull tank costs nothing.
        int missing = Mathf.Max(0, Tank - currentHitPointsForPlayer);
        return new Price(Scale(full.Gold, missing), Scale(full.Vip, missing));
    }

    int Scale(int fullPrice, int missing)
    {
        // Integer division rounded up: a full price of 100, a tank of 30 and 7 missing give (700 +
        // 29) / 30 = 24.
        return (fullPrice * missing + Tank - 1) / Tank;
    }

    public Price GetRepairSkipPrice()
    {
        return CurrentFuelData.skipRefillPrice;
    }

    public void RefillEnergy()
    {
        currentHitPointsForPlayer = Tank;
        // Clearing the refill time stops the clock once the tank is full.
        energyTimer.nextRefillTime = 0;
        Save(true);
    }

    public void FinishRepair()
    {
        RefillEnergy();
    }

    /// <summary>
    /// Takes the fuel a race costs and starts the refill clock.
    /// </summary>
    public void UseEnergy(int amount)
    {
        if (!HasInfiniteEnergy)
        {
            // Fuel floors at 0; for example, 2 left minus 3 gives 0.
            currentHitPointsForPlayer = Mathf.Max(0, currentHitPointsForPlayer - amount);
            // Refresh runs the timer on the lowered fuel without saving, and the forced save then
            // writes everything once.
            Refresh(false);
            Save(true);
        }
    }

    /// <summary>
    /// The soonest time something changes: a fuel unit coming back or an upgrade finishing.
    /// </summary>
    public float GetShorterDelay()
    {
        int seconds = int.MaxValue;
        // A refill is counted only while the tank is not full and the timer has time left.
        if (!HasFullHitpoints() && energyTimer.NextRefillSeconds > 0)
        {
            seconds = energyTimer.NextRefillSeconds;
        }
        foreach (DataProperty property in Upgrades)
        {
            if (property.UpgradeSecondsLeft > 0)
            {
                seconds = Mathf.Min(seconds, property.UpgradeSecondsLeft);
            }
        }
        // With nothing pending it returns 1 second, not int.MaxValue.
        return seconds == int.MaxValue ? 1f : seconds;
    }

    #endregion

    #region Paint

    /// <summary>
    /// The index wraps by modulo, and an empty list gives white (or null for decals).
    /// </summary>
    public Color CurrentPlayerMenuColor { get { return menuColors.Length > 0 ? menuColors[colorIndex % menuColors.Length] : Color.white; } }

    public Color CurrentPlayerDecalColor { get { return decalColors.Length > 0 ? decalColors[decalColorIndex % decalColors.Length] : Color.white; } }

    public Texture CurrentPlayerDecal { get { return decals.Length > 0 ? decals[decalIndex % decals.Length] : null; } }

    public void CycleColorForward()
    {
        // Max(1, …) avoids a modulo by zero when the list is empty, which leaves the index at 0.
        colorIndex = (colorIndex + 1) % Mathf.Max(1, menuColors.Length);
        Save(true);
    }

    public void CycleDecalsColorForward()
    {
        decalColorIndex = (decalColorIndex + 1) % Mathf.Max(1, decalColors.Length);
        Save(true);
    }

    public void CycleDecalsForward()
    {
        decalIndex = (decalIndex + 1) % Mathf.Max(1, decals.Length);
        Save(true);
    }

    #endregion

    #region Save Load

    /// <summary>
    /// Writes the car's state; unless forced, only when a refresh changed it.
    /// </summary>
    public void Save(bool force)
    {
        // A non-forced save after a Refresh that changed nothing writes nothing.
        if (!force && !dirty)
        {
            return;
        }
        dirty = false;
        PlayerPrefs.SetInt(saveKey + "Owned", isOwned ? 1 : 0);
        PlayerPrefs.SetInt(saveKey + "New", isNew ? 1 : 0);
        PlayerPrefs.SetInt(saveKey + "Unlocked", isUnlocked ? 1 : 0);
        PlayerPrefs.SetInt(saveKey + "Fuel", currentHitPointsForPlayer);
        PlayerPrefs.SetInt(saveKey + "Refill", energyTimer.nextRefillTime);
        PlayerPrefs.SetInt(saveKey + "Color", colorIndex);
        PlayerPrefs.SetInt(saveKey + "DecalColor", decalColorIndex);
        PlayerPrefs.SetInt(saveKey + "Decal", decalIndex);
        // Each upgrade stores itself under saveKey plus its own suffix.
        dtData.maxSpeed.Save(saveKey + "Speed");
        dtData.accelTime.Save(saveKey + "Accel");
        nitroData.maxSpeed.Save(saveKey + "Nitro");
        nitroData.tanks.Save(saveKey + "Tanks");
        hitPoints.Save(saveKey + "Tank");
        PlayerPrefs.Save();
    }

    public void Load()
    {
        // A missing key keeps isOwned as set in the data, so a car can start out owned.
        isOwned = PlayerPrefs.GetInt(saveKey + "Owned", isOwned ? 1 : 0) == 1;
        isNew = PlayerPrefs.GetInt(saveKey + "New", 0) == 1;
        isUnlocked = PlayerPrefs.GetInt(saveKey + "Unlocked", 0) == 1;
        dtData.maxSpeed.Load(saveKey + "Speed");
        dtData.accelTime.Load(saveKey + "Accel");
        nitroData.maxSpeed.Load(saveKey + "Nitro");
        nitroData.tanks.Load(saveKey + "Tanks");
        hitPoints.Load(saveKey + "Tank");
        // This is read after the tank level is loaded, because a missing fuel key defaults to the
        // full tank at that level.
        currentHitPointsForPlayer = PlayerPrefs.GetInt(saveKey + "Fuel", Tank);
        energyTimer.nextRefillTime = PlayerPrefs.GetInt(saveKey + "Refill", 0);
        colorIndex = PlayerPrefs.GetInt(saveKey + "Color", 0);
        decalColorIndex = PlayerPrefs.GetInt(saveKey + "DecalColor", 0);
        decalIndex = PlayerPrefs.GetInt(saveKey + "Decal", 0);
    }

    #endregion
}
