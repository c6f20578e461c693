// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloatDataProperty : DataProperty
{
    public float[] levelValues;
    public void SetupLevel(int level, Price upgradePrice, float value, int upgradeSeconds, Price skipPrice, int powerGain) { throw new System.NotImplementedException(); }
}
