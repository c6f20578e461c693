// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RollerIntButton : MonoBehaviour
{
    public virtual void OnTouchDown() { throw new System.NotImplementedException(); }
    public virtual void OnTouchDrag() { throw new System.NotImplementedException(); }
    public virtual void OnTouchUp() { throw new System.NotImplementedException(); }
}
