// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceFinishedOverlay
{
    public void SetText(string text) { throw new System.NotImplementedException(); }
    public void Show(bool show) { throw new System.NotImplementedException(); }
}
