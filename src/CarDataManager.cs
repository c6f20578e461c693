// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarDataManager : MonoBehaviour
{
    public CarData[] datas;
    public float defaultGyroLimit;
    public float steeringDampenFactor;
    public float steeringDampenThreshold;
    public CarData LastChosen { get; set; }
    public int Count { get; }
    public CarData this[int index] { get { throw new System.NotImplementedException(); } }
    public CarData Find(string id) { throw new System.NotImplementedException(); }
    public CarData Find(Predicate<CarData> match) { throw new System.NotImplementedException(); }
}
