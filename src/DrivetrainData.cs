// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrivetrainData
{
    public FloatDataProperty maxSpeed;
    public FloatDataProperty accelTime;
    public FloatDataProperty revPower;
    public FloatDataProperty brakePower;
    public FloatDataProperty steeringAngle;
    public float driftThreshold;
    public float driftMaxSteerFactor;
    public float driftSpeedReductionFactor;
}
