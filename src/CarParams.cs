// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarParams
{
    public CarData data;
    public string displayName;
    public int upgradeCount;
    public int hitPoints;
    public int currentHitPoints;
    public float dataSpeedFactor;
    public Color color;
    public Color decalColor;
    public Texture decal;
    public DrivetrainParams dtParams;
    public NitroParams nitroParams;
}
