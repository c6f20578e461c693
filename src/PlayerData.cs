// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PlayerData
{
    public static event EventExtensions.EventDelegate ChangedEvent;
    public static void Load() { throw new System.NotImplementedException(); }
    public static int Gold { get; }
    public static int Vip { get; }
    public static int Xp { get; }
    public static int Level { get; }
    public static float LevelProgress { get; }
    public static bool IsPremium() { throw new System.NotImplementedException(); }
    public static void SetPremium() { throw new System.NotImplementedException(); }
    public static void AddGold(int amount) { throw new System.NotImplementedException(); }
    public static void AddVip(int amount) { throw new System.NotImplementedException(); }
    public static void AddExp(int amount) { throw new System.NotImplementedException(); }
    public static void AddReward(Reward reward) { throw new System.NotImplementedException(); }
    public static bool CanSpendResources(Price price) { throw new System.NotImplementedException(); }
    public static bool TrySpendingResources(Price price) { throw new System.NotImplementedException(); }
}
