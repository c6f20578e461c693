// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static Hashtable Hash(params object[] args) { throw new System.NotImplementedException(); }
    public static void MoveTo(GameObject target, Hashtable args) { throw new System.NotImplementedException(); }
    public static void FadeTo(GameObject target, float alpha, float time) { throw new System.NotImplementedException(); }
    public static void FadeTo(GameObject target, Hashtable args) { throw new System.NotImplementedException(); }
    public static void ScaleFrom(GameObject target, Vector3 scale, float time) { throw new System.NotImplementedException(); }
    public static void Stop(GameObject target) { throw new System.NotImplementedException(); }
    public enum EaseType
    {
        easeInCubic,
        easeInQuint,
        easeOutBack,
        easeInBack,
    }
}
