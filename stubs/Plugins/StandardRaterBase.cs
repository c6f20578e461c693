// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MIVEFEN.Rater.Standard
{
    public abstract class StandardRaterBase<T>
    {
        public static T Instance { get; }
        public abstract void Init();
        public void Init(Func<int> session, Func<int> gameCounter, Func<int> gameBalance, Func<int> wonInARow, Func<bool> beforeWindowCall, Action displayWindowCall) { throw new System.NotImplementedException(); }
        public void SetAnalyticsAction(Action<string, string> analyticsAction) { throw new System.NotImplementedException(); }
        public bool Show(string trigger) { throw new System.NotImplementedException(); }
        public bool CanShow(string trigger) { throw new System.NotImplementedException(); }
        public void NoAction() { throw new System.NotImplementedException(); }
        public void LowAction() { throw new System.NotImplementedException(); }
        public void HighAction() { throw new System.NotImplementedException(); }
        public string GetDebugString() { throw new System.NotImplementedException(); }
    }
}
