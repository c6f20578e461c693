// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Goal
{
    public GoalType type;
    public GoalStep[] steps;
    public GoalTrophy GetTrophy() { throw new System.NotImplementedException(); }
    public Reward GetTotalNotEarnedReward() { throw new System.NotImplementedException(); }
    public class GoalStep
    {
        public Reward reward;
        public GoalTrophy trophy;
        public int value;
    }
}
