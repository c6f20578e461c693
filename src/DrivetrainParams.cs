// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrivetrainParams
{
    public float accelTime;
    public float brakePower;
    public float revPower;
    public float steeringAngle;
    public float maxSpeed;
    public float driftThreshold;
    public float driftThesholdAI;
    public float driftMaxSteerFactor;
    public float driftMaxSteerFactorAI;
    public float driftSpeedReductionFactor;
    public float driftSpeedReductionFactorAI;
}
