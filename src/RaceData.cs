// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceData
{
    public static RaceData current;
    public static bool IsCurrentFinished() { throw new System.NotImplementedException(); }
    public static void SetDebugRace(int racerCount) { throw new System.NotImplementedException(); }
    public MapData map;
    public RaceType raceType;
    public int RacerCount { get; }
    public RacePlayerData[] racers;
    public RaceResult[] racerResults;
    public bool isFinished;
    public bool playerReceivedAnyDamage;
    public int GoldAcquiredByPlayer;
    public int ExpAcquiredByPlayer;
    public void RandomRacers() { throw new System.NotImplementedException(); }
    public string GetTrackSceneName() { throw new System.NotImplementedException(); }
    public CarParams GetParamsForRacer(int racerId) { throw new System.NotImplementedException(); }
    public bool ArePositionsCountedUpwards() { throw new System.NotImplementedException(); }
    public void SetResult(int racerId, int position, float time) { throw new System.NotImplementedException(); }
    public void SetDestroyed(int racerId, int position, float time) { throw new System.NotImplementedException(); }
    public void SetCancelled(int racerId, int position) { throw new System.NotImplementedException(); }
    public int GetPlayerResultIndex() { throw new System.NotImplementedException(); }
    public void SetPlayerReceivedDamage(bool received) { throw new System.NotImplementedException(); }
    public void SetFinished() { throw new System.NotImplementedException(); }
    public Reward GetTotalReward() { throw new System.NotImplementedException(); }
    public void MarkRewardAsCollected() { throw new System.NotImplementedException(); }
}
