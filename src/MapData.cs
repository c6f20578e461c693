// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapData : MonoBehaviour
{
    public GameModeData parent;
    public RaceType raceType;
    public string displayName;
    public int laps;
    public bool isReverse;
    public int pathVariant;
    public bool showTutorial;
    public Goal goal;
    public MapAIData mapAIData;
    public MapBonusSet bonusSet;
    public int energyCost;
    public int levelToUnlock;
    public int prevTrophysToUnlock;
    public bool isUnlocked;
    public Price costToUnlock;
    public Price costToSkipDelay;
    public string checkpointsPrefabName;
    public int checkpointTimeout;
    public string startSetPrefabName;
    public string movingObjectSetPrefabName;
    public bool HasCooldown { get; }
    public bool HasStartSet() { throw new System.NotImplementedException(); }
    public bool HasBonuses() { throw new System.NotImplementedException(); }
    public bool HasMovingObjects() { throw new System.NotImplementedException(); }
    public int GetCollectableGold() { throw new System.NotImplementedException(); }
    public int GetCollectableHitPoints() { throw new System.NotImplementedException(); }
    public int GetCollectableExp() { throw new System.NotImplementedException(); }
    public void Unlock() { throw new System.NotImplementedException(); }
    public void StartCooldown() { throw new System.NotImplementedException(); }
    public void ClearCooldown() { throw new System.NotImplementedException(); }
    public void Save() { throw new System.NotImplementedException(); }
}
