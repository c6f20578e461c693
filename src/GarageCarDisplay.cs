// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GarageCarDisplay : MonoBehaviour
{
    public static GarageCarDisplay Create() { throw new System.NotImplementedException(); }
    public void Load(CarData carData, HorizontalScrollList scrollList) { throw new System.NotImplementedException(); }
    public void Refresh() { throw new System.NotImplementedException(); }
}
