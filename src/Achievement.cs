// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Achievement : MonoBehaviour
{
    public AchievementID id;
    public int order;
    public string title;
    public string description;
    public Reward reward;
    public bool completed;
    public bool rewardClaimed;
}
