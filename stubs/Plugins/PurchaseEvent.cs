// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Unibill;
using Object = UnityEngine.Object;

namespace Unibill
{
    public class PurchaseEvent
    {
        public PurchasableItem PurchasedItem { get; }
        public string Receipt { get; }
        public string TransactionId { get; }
    }
}
