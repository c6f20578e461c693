// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopDataManager : MonoBehaviour
{
    public ShopData[] shopItems;
    public ShopData GetData(string id) { throw new System.NotImplementedException(); }
    public ShopData GetBestDataWhenInsufficientResources(CurrencyType currencyType) { throw new System.NotImplementedException(); }
    public void SetCurrentPlatformIAPs(IAPDefinition[] iaps) { throw new System.NotImplementedException(); }
    public IAPDefinition[] GetCurrentPlatformIAPs() { throw new System.NotImplementedException(); }
}
