// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceResult
{
    public int racerID;
    public float time;
    public int otherGoalCount;
    public bool cancelled;
    public bool destroyed;
}
