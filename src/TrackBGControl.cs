// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrackBGControl : MonoBehaviour
{
    public static TrackBGControl instance;
    public void SetPlayerCamera(Camera camera) { throw new System.NotImplementedException(); }
}
