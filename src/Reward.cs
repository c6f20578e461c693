// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Reward
{
    public Reward(int gold, int vip, int exp) { }
    public int Gold { get; }
    public int Vip { get; }
    public int Exp { get; }
    public bool IsEmpty() { throw new System.NotImplementedException(); }
}
