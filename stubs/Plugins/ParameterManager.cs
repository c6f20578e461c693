// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MIVEFEN.ProjectPluginParameters
{
    public class ParameterManager
    {
        public static ParameterManager Instance { get; }
        public string Get(string key) { throw new System.NotImplementedException(); }
    }
}
