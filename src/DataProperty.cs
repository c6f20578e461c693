// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DataProperty
{
    public bool HasNextLevel { get; }
    public float CurrentValue { get; }
    public float NextValue { get; }
    public int CurrentPower { get; }
    public int NextPower { get; }
    public Price NextPrice { get; }
    public Price NextSkipPrice { get; }
    public int NextDelay { get; }
    public int UpgradeSecondsLeft { get; }
    public bool IsUpgrading() { throw new System.NotImplementedException(); }
    public bool IsUpgradeFinishPending() { throw new System.NotImplementedException(); }
    public void StartUpgrade() { throw new System.NotImplementedException(); }
    public void FinishUpgrade() { throw new System.NotImplementedException(); }
    public void FullUpgrade() { throw new System.NotImplementedException(); }
}
