// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HorizontalScrollList
{
    public void Init() { throw new System.NotImplementedException(); }
    public void AddElement(Transform element) { throw new System.NotImplementedException(); }
    public void FitBoundsToLength() { throw new System.NotImplementedException(); }
    public void Clear() { throw new System.NotImplementedException(); }
}
