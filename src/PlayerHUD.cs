// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHUD : MonoBehaviour
{
    public static PlayerHUD instance;
    public void Init() { throw new System.NotImplementedException(); }
    public void Toggle(bool enable) { throw new System.NotImplementedException(); }
    public void SetTarget(Car car) { throw new System.NotImplementedException(); }
    public void RacerEliminated(int racerId) { throw new System.NotImplementedException(); }
    public void CollectedGold(int amount) { throw new System.NotImplementedException(); }
    public void ShowWrongWay() { throw new System.NotImplementedException(); }
    public void HideWrongWay() { throw new System.NotImplementedException(); }
    public void ToggleResetButton(bool enable, ResetSourceID source) { throw new System.NotImplementedException(); }
    public void BestLapAchieved(float lapTime) { throw new System.NotImplementedException(); }
}
