// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MIVEFEN.GoogleDriveAccess
{
    public class TSVManager
    {
        public static TSVManager Instance { get; }
        public TSVData LoadTSV(string fileName) { throw new System.NotImplementedException(); }
    }
}
