// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopDisplay
{
    public string id;
    public bool IsVideo { get; }
    public void Setup(ShopData data) { throw new System.NotImplementedException(); }
    public void SetPrice(string price) { throw new System.NotImplementedException(); }
}
