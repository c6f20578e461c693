// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Device
{
    public static bool CanTilt() { throw new System.NotImplementedException(); }
    public static bool IsConnected() { throw new System.NotImplementedException(); }
    public static float ScreenAspectRaw { get; }
    public static float UIRange { get; }
}
