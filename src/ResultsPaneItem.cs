// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultsPaneItem
{
    public void Show(int position, string playerName, string timeText, string carName, int upgradeCount, bool cancelled) { throw new System.NotImplementedException(); }
    public void Show(int position, string playerName, float time, string carName, int upgradeCount, bool cancelled) { throw new System.NotImplementedException(); }
    public void ShowWithGoal(int position, string playerName, int goalCount, string carName, int upgradeCount, bool cancelled) { throw new System.NotImplementedException(); }
    public void Hide() { throw new System.NotImplementedException(); }
}
