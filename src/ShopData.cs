// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopData
{
    public string id;
    public int order;
    public int softReward;
    public int hardReward;
    public bool disablesAds;
    public bool isVideo;
    public string shopHeader;
    public string shopLabel;
    public int picIndex;
    public string displayName;
    public bool isBestWhenNotEnoughCurrency;
    public bool IsSoftCurrency() { throw new System.NotImplementedException(); }
}
