// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapBonusSet
{
    public MapBonus goldBonus;
    public MapBonus expBonus;
    public MapBonus nitroBonus;
    public MapBonus repairBonus;
}
