// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarStatBar
{
    public CarStatType statType;
    public void SetForActual(DataProperty property) { throw new System.NotImplementedException(); }
    public void SetForActual(DataProperty property, int currentValue) { throw new System.NotImplementedException(); }
    public void SetForNext(DataProperty property) { throw new System.NotImplementedException(); }
    public void SetForNext(DataProperty property, int currentValue) { throw new System.NotImplementedException(); }
    public void SetForUpgrade(DataProperty property) { throw new System.NotImplementedException(); }
    public void SetForUpgrade(DataProperty property, int currentValue) { throw new System.NotImplementedException(); }
    public void SetForMax() { throw new System.NotImplementedException(); }
    public void SetForInf() { throw new System.NotImplementedException(); }
}
