// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapAIData
{
    public int recommendedPower;
    public float skill;
    public float skillModifier;
    public float nitroFactor;
    public MapAICarData[] aiCars;
}
