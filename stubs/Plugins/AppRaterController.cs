// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MIVEFEN.Rater.Controller
{
    public static class AppRaterController
    {
        public static bool CanShowRaterForTrigger(string trigger) { throw new System.NotImplementedException(); }
    }
}
