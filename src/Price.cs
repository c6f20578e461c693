// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Price
{
    public Price() { }
    public Price(int gold, int vip) { }
    public static Price WithVip(int vip) { throw new System.NotImplementedException(); }
    public int Gold { get; }
    public int Vip { get; }
    public bool HasGoldPrice() { throw new System.NotImplementedException(); }
    public bool HasVipPrice() { throw new System.NotImplementedException(); }
    public bool HasBothPrices() { throw new System.NotImplementedException(); }
    public bool HasNoPrices() { throw new System.NotImplementedException(); }
}
