// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarData : MonoBehaviour
{
    public string id;
    public int order;
    public string displayName;
    public CarModel model;
    public int basePower;
    public Price buyCost;
    public string prefabPath;
    public string saveKey;
    public DrivetrainData dtData;
    public NitroData nitroData;
    public IntDataProperty hitPoints;
    public ExtraFuelData[] extraFuelData;
    public bool lastUpgradeIsInfiniteEnergy;
    public int currentHitPointsForPlayer;
    public string purchaseId;
    public string upgradePurchaseId;
    public bool disableAdsWhenPurchasedViaIAP;
    public bool disableAdsWhenUpgradedViaIAP;
    public ExtraVehicleVars extraVars;
    public bool isOwned;
    public bool IsOwned { get; }
    public bool isNew;
    public bool IsUnlocked { get; }
    public Price unlockCost;
    public int unlockLevel;
    public bool HasInfiniteEnergy { get; }
    public int RemainingPlayerHitpoints { get; }
    public int RepairDelay { get; }
    public int LongestUpgradeDelay { get; }
    public EnergyTimer energyTimer;
    public Color CurrentPlayerMenuColor { get; }
    public Color CurrentPlayerDecalColor { get; }
    public Texture CurrentPlayerDecal { get; }
    public void Refresh(bool save) { throw new System.NotImplementedException(); }
    public void Save(bool force) { throw new System.NotImplementedException(); }
    public void SetNotNew() { throw new System.NotImplementedException(); }
    public bool HasRepairDelay() { throw new System.NotImplementedException(); }
    public bool HasUpgradeDelay() { throw new System.NotImplementedException(); }
    public bool CanRepair() { throw new System.NotImplementedException(); }
    public bool HasFullHitpoints() { throw new System.NotImplementedException(); }
    public bool HasAnythingToRepair() { throw new System.NotImplementedException(); }
    public float GetShorterDelay() { throw new System.NotImplementedException(); }
    public bool CanAutoUnlock(int playerLevel) { throw new System.NotImplementedException(); }
    public void Unlock() { throw new System.NotImplementedException(); }
    public void Buy() { throw new System.NotImplementedException(); }
    public void UpgradeToMax() { throw new System.NotImplementedException(); }
    public void RefillEnergy() { throw new System.NotImplementedException(); }
    public void FinishRepair() { throw new System.NotImplementedException(); }
    public Price GetRepairPrice() { throw new System.NotImplementedException(); }
    public Price GetRepairSkipPrice() { throw new System.NotImplementedException(); }
    public int GetCurrentPower() { throw new System.NotImplementedException(); }
    public int GetMaxPower() { throw new System.NotImplementedException(); }
    public DataProperty GetStatData(CarStatType statType) { throw new System.NotImplementedException(); }
    public void CycleColorForward() { throw new System.NotImplementedException(); }
    public void CycledecalsColorForward() { throw new System.NotImplementedException(); }
    public void CycleDecalsForward() { throw new System.NotImplementedException(); }
}
