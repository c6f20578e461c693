// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PromoPackRequirements
{
    public void Set(int minSession, int minGames, int minGameBalance, int maxSessionAsk) { throw new System.NotImplementedException(); }
}
