// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class EscapeButtonHandler
{
    public static void Init() { throw new System.NotImplementedException(); }
    public static void Register(IEscapeBackable backable) { throw new System.NotImplementedException(); }
    public static void Deregister(IEscapeBackable backable) { throw new System.NotImplementedException(); }
}
