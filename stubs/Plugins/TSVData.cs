// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MIVEFEN.GoogleDriveAccess
{
    public class TSVData
    {
        public int Count { get; }
        public Row this[int index] { get { throw new System.NotImplementedException(); } }
        public class Row
        {
            public string this[string columnName] { get { throw new System.NotImplementedException(); } }
            public bool TryGetValue(string columnName, out string value) { throw new System.NotImplementedException(); }
            public bool ContainsKey(string columnName) { throw new System.NotImplementedException(); }
        }
    }
}
