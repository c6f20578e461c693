// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class MultiTouchable : MonoBehaviour
{
    public abstract void OnTouchDown(Vector2 position);
    public abstract void OnTouchDrag(Vector2 position);
    public abstract void OnTouchUp();
}
