// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckpointSet : MonoBehaviour
{
    public int CheckpointCount { get; }
    public void Init(float checkpointTimeout) { throw new System.NotImplementedException(); }
    public void RaceStarted() { throw new System.NotImplementedException(); }
}
