// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Timer
{
    public static Timer instance;
    public static float time;
    public static string FormatSeconds(int seconds) { throw new System.NotImplementedException(); }
    public static string FormatTime(float time) { throw new System.NotImplementedException(); }
    public void Run() { throw new System.NotImplementedException(); }
    public void Stop() { throw new System.NotImplementedException(); }
}
