// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager Instance { get; }
    public static void Init() { throw new System.NotImplementedException(); }
    public CarDataManager carDataManager;
    public ChapterDataManager chapterDataManager;
    public AchievementManager achievementManager;
    public PromoPackManager promoPackManager;
    public ShopDataManager shopDataManager;
    public void SetFileVersion(string fileName, string version) { throw new System.NotImplementedException(); }
}
