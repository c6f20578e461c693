// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InstantVideo : MonoBehaviour
{
    public static InstantVideo instance;
    public static void HandleShowResult(bool success) { throw new System.NotImplementedException(); }
    public void SetCanShow(bool canShow) { throw new System.NotImplementedException(); }
    public void SetHasAd(bool hasAd) { throw new System.NotImplementedException(); }
    public void ConnectionStateChanged(bool available) { throw new System.NotImplementedException(); }
}
