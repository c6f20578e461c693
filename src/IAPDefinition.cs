// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAPDefinition
{
    public string id;
    public string sku;
    public IAPType type;
    public float referencePrice;
    public enum IAPType
    {
        Consumable,
        NonConsumable,
    }
}
