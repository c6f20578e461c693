// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExtraVehicleVars
{
    public float bodyTiltAngleMax;
    public float bodyTiltTime;
    public float wheelRotationMax;
    public float wheelRotationMaxTime;
    public CameraVars fppCameraVars;
    public CameraVars tppCameraVars;
    public class CameraVars
    {
        public float rotationTime;
        public float maxRotationAngle;
        public float brakingDelay;
        public float brakingMove;
        public float brakingTime;
        public float brakingReturnTime;
    }
}
