// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PromoPackMainDisplay
{
    public void Refresh() { throw new System.NotImplementedException(); }
}
