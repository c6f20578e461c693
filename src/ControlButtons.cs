// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControlButtons : MonoBehaviour
{
    public static ControlButtons instance;
    public bool Brake { get; }
    public bool Drift { get; }
    public bool Nitro { get; }
    public void Reset() { throw new System.NotImplementedException(); }
    public void Toggle(bool enable) { throw new System.NotImplementedException(); }
}
