// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapRewardGroupDisplay : MonoBehaviour
{
    public static MapRewardGroupDisplay Create(MapData mapData) { throw new System.NotImplementedException(); }
    public float GetHeight() { throw new System.NotImplementedException(); }
    public void Refresh() { throw new System.NotImplementedException(); }
}
