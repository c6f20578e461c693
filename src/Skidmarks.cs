// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
    public static Skidmarks CreateSkidmarks(string ownerName, Material material, float groundOffset) { throw new System.NotImplementedException(); }
    public int AddSkidMark(Vector3 position, Vector3 normal, float intensity, int lastIndex) { throw new System.NotImplementedException(); }
}
