// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager
{
    public static event Action<AchievementID> AchievementCompleted;
    public static event Action AchievementsClaimed;
    public Achievement[] achievements;
    public bool HasAnyUnclaimed() { throw new System.NotImplementedException(); }
    public void CheckForTrophies() { throw new System.NotImplementedException(); }
    public void IncrementNoDamageRaces() { throw new System.NotImplementedException(); }
}
