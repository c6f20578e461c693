// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PromoPackData
{
    public bool isStarter;
    public string id;
    public string carId;
    public int minimumRace;
    public int cashAmount;
    public int vipAmount;
    public int durationHours;
    public bool infiniteEnergy;
    public string iapId;
}
