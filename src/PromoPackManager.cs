// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PromoPackManager
{
    public PromoPackRequirements[] reqs;
    public PromoPackData[] packs;
    public bool IsPromoOngoing { get; }
    public PromoPackData CurrentPack { get; }
    public PromoPackData FindPack(Predicate<PromoPackData> match) { throw new System.NotImplementedException(); }
}
