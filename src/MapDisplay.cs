// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapDisplay : MonoBehaviour
{
    public static MapDisplay Create() { throw new System.NotImplementedException(); }
    public void Load(MapPane pane, MapData mapData, HorizontalScrollList scrollList) { throw new System.NotImplementedException(); }
    public void Refresh() { throw new System.NotImplementedException(); }
}
