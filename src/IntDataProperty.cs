// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntDataProperty : DataProperty
{
    public int[] levelValues;
    public void SetupLevel(int level, Price upgradePrice, int value, int upgradeSeconds, Price skipPrice, int powerGain) { throw new System.NotImplementedException(); }
}
