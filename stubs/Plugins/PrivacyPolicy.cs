// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MIVEFEN.Other.Info
{
    public class PrivacyPolicy : MonoBehaviour
    {
        public static event Action<bool> onClosed;
        public void Close() { throw new System.NotImplementedException(); }
    }
}
