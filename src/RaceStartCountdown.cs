// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceStartCountdown
{
    public void Init() { throw new System.NotImplementedException(); }
    public void Play(int seconds) { throw new System.NotImplementedException(); }
}
