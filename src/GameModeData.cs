// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameModeData : MonoBehaviour
{
    public MapData[] maps;
    public int MapCount { get; }
    public float dataSpeedFactor;
    public int levelToUnlock;
    public Price costToUnlock;
    public int previousCompletionToUnlock;
    public string purchaseId;
    public bool isUnlocked;
    public string GetDisplayName() { throw new System.NotImplementedException(); }
    public void Unlock() { throw new System.NotImplementedException(); }
}
