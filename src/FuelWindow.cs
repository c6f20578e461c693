// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FuelWindow
{
    public bool IsActive() { throw new System.NotImplementedException(); }
    public void Show() { throw new System.NotImplementedException(); }
    public void Hide() { throw new System.NotImplementedException(); }
    public void SetUpgradeActive(bool active) { throw new System.NotImplementedException(); }
}
