// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarDetailsUpgradeWindow
{
    public CarData Car { get; }
    public bool IsActive() { throw new System.NotImplementedException(); }
    public void Show(CarData carData) { throw new System.NotImplementedException(); }
    public void Hide() { throw new System.NotImplementedException(); }
    public void HPUpgradeFinished() { throw new System.NotImplementedException(); }
    public void SaveCar() { throw new System.NotImplementedException(); }
    public void UpgradeChanged() { throw new System.NotImplementedException(); }
}
