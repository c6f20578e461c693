/*
 * Drives a Rigidbody arcade car in each physics step. It reads throttle, brake, steer and nitro
 * from a controller component that Init adds. It turns these into direct velocity changes along
 * the ground direction that Sensors reports, and it rotates the transform itself for steering.
 * Speed is clamped to limits that depend on nitro, drifting and an outside cap. FixedUpdate runs a
 * fixed order: refresh local velocity, read input, bend velocity toward the heading, compute
 * steering, apply ground or air forces, then steer, level, tilt and limit speed. Collision
 * callbacks record wall contact and the wall normal, which later steps read, and they report hits
 * to Car with cooldowns.
 */
using System.Collections.Generic;
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
    #region Cached vars
    private Rigidbody rb;
    private Transform tf;
    private Wheels wheels;
    private Sensors sensors;
    private Nitro nitro;
    private CarController input;
    private Car car;
    private CarSounds sounds;
    private CarMaterials materials;
    private CarAnimation anim;
    #endregion

    [Header("Stats")]
    public float accelTime;
    public float maxAccelPower;
    public float maxBrakeStrength;
    public float maxReversePower;
    public float maxSteeringAngle;
    /// <summary>
    /// Forward speed cap in physics units per second; LoadParams replaces it with the data maxSpeed
    /// divided by dataSpeedFactor.
    /// </summary>
    public float speedLimit = 300;

    /// <summary>
    /// Largest angle in degrees that CorrectVelocityDirection may turn the velocity in one step; it
    /// is recomputed there every step.
    /// </summary>
    private float maxVeloDeltaAngle = 5;
    private float targetMaxVeloDeltaAngle = 5;
    public float downForceStrength = 3f;

    /// <summary>
    /// Per-step velocity multiplier when coasting forward; 0.995 keeps about 74% of speed after 60
    /// steps.
    /// </summary>
    private float veloDragFactor = 0.995f;
    private float currentSteerAngle;
    private float accelPower;
    private float reversePower;
    private float brakeStrength;

    [Space(20)]
    public float velo;
    private float veloAbs; //velocity.magnitude
    public Vector3 velocity; //local space velo
    private float currentSpeedLimit;
    /// <summary>
    /// Cap set from outside through SetForcedSpeedLimit; the limit in use is the smaller of this
    /// and speedLimit.
    /// </summary>
    private float forcedSpeedLimit;
    private float reverseSpeedLimit;
    [SerializeField]
    private Transform tiltAnchor;
    /// <summary>
    /// Strength of the air push along the ground normal, mass/1000*0.35, so a 1500 kg body gives
    /// 0.525.
    /// </summary>
    private float fallFactor;

    /// <summary>
    /// Set on wall contact in OnCollisionEnter and cleared in OnCollisionExit; while set, steering
    /// rotates in place and acceleration is halved.
    /// </summary>
    private bool isCollidingWithWall;
    private Vector3 hitWallNormal;
    /// <summary>
    /// The same wall normal in the car's local space; CalcSteering compares its x sign with the
    /// steering sign.
    /// </summary>
    private Vector3 localHitWallNormal;
    private bool isTurning;
    public bool canDrift;
    public bool isDrifting;
    public bool forceDrift;
    public bool avoidWalls;
    /// <summary>
    /// 0 at the drift threshold, rising to 1 at full steer; it is only used while isDrifting.
    /// </summary>
    private float driftFactor;

    /// <summary>
    /// Yaw in degrees for this step: CalcSteering writes it, PreventWallHit may add to it, and
    /// ApplySteering smooths and applies it.
    /// </summary>
    private float steeringAngleToApply;
    /// <summary>
    /// Position at the previous LateUpdate, used to get how far the wheels rolled.
    /// </summary>
    private Vector3 lastPos;
    /// <summary>
    /// Bit mask that selects only the TrackWalls layer for the wall raycasts.
    /// </summary>
    private int wallHitMask;

    /// <summary>
    /// Pivot for steering rotation; SetDrivetrainType places it ahead of, at, or behind the centre.
    /// </summary>
    public Transform rotateAroundPoint;

    public bool forcedStop;

    public Transform cog;

    private bool canHitCar = true;
    private float carHitCooldown = 1;
    private bool canHitMovingObject = true;
    private float movingObjectHitCooldown = 1;

    //Mass hack handling
    private float lastRotationAngle;
    /// <summary>
    /// Once set, CalcFallFactor stops recomputing fallFactor from mass.
    /// </summary>
    private bool usingMassHack;
    public Collider myCollider;
    private CarCollider colliderController;
    /// <summary>
    /// Colliders whose collisions with this car were switched off while ignoringColliders was on,
    /// kept so they can be switched back on.
    /// </summary>
    private List<Collider> ignoredColliders = new List<Collider>(10);
    private bool ignoringColliders;

    private float bodyAngle, targetBodyAngle, currentMaxBodyTiltAngle;
    private float steeringWheelRotation, targetSteeringWheelRotation;

    [SerializeField]
    private float lowSpeedFactor;

    /// <summary>
    /// Converts data speeds into physics speeds, and physics speeds back into display speed.
    /// </summary>
    private float dataSpeedFactor;

    private float driftThreshold = 0.5f;
    private float driftMaxSteerFactor = 1.5f;
    private float driftSpeedReductionFactor = 0.2f;
    private float maxBodyTiltAngle = 40;
    private float bodyTiltSpeed = 40;

    //Settings
    private float steeringWheelRotationTime = 1;
    /// <summary>
    /// Speed above which acceleration tapers off; it also scales the thresholds for hit severity
    /// and the launch speed on Reset.
    /// </summary>
    private float highSpeedThreshold = 20;
    private float lowSpeedThresholdMax = 10;

    /// <summary>
    /// Steering wheel position from -1 to 1, eased in Update and passed to the car animation.
    /// </summary>
    public float SteeringWheelRotation
    {
        get
        {
            return steeringWheelRotation;
        }
    }

    /// <summary>
    /// Speeds in the data are divided by dataSpeedFactor; for example, factor 2 and maxSpeed 300
    /// give speedLimit 150 and highSpeedThreshold 10. Player and AI read separate drift settings.
    /// </summary>
    public void LoadParams(CarParams carParams, ExtraVehicleVars extraVars, bool isPlayer = true)
    {
        dataSpeedFactor = carParams.dataSpeedFactor;
        highSpeedThreshold = 20 / dataSpeedFactor;
        DrivetrainParams d = carParams.dtParams;
        // Per-second velocity gain at which full straight-line throttle reaches highSpeedThreshold
        // in about accelTime seconds, since the ratio in GetNextAcceleration is 1 below that
        // speed.
        maxAccelPower = highSpeedThreshold / d.accelTime;
        maxBrakeStrength = d.brakePower;
        maxReversePower = d.revPower;
        maxSteeringAngle = d.steeringAngle;
        speedLimit = d.maxSpeed / dataSpeedFactor;
        driftThreshold = isPlayer ? d.driftThreshold : d.driftThesholdAI;
        driftMaxSteerFactor = isPlayer ? d.driftMaxSteerFactor : d.driftMaxSteerFactorAI;
        driftSpeedReductionFactor = isPlayer ? d.driftSpeedReductionFactor : d.driftSpeedReductionFactorAI;
        // Clearing the forced cap back to speedLimit makes RecalcSpeedLimits yield the plain speed
        // limit.
        forcedSpeedLimit = speedLimit;
        RecalcSpeedLimits();
        CalcFallFactor();

        maxBodyTiltAngle = extraVars.bodyTiltAngleMax;
        // Degrees per second, so a full lean takes bodyTiltTime seconds.
        bodyTiltSpeed = maxBodyTiltAngle / extraVars.bodyTiltTime;
        steeringWheelRotationTime = extraVars.wheelRotationMaxTime;
    }

    /// <summary>
    /// Caches sibling components, initializes Wheels and Sensors before anything reads them, and
    /// adds the input controller last; every FixedUpdate step depends on these references.
    /// </summary>
    public void Init()
    {
        rb = GetComponent<Rigidbody>();
        tf = transform;
        wheels = GetComponent<Wheels>();
        wheels.Init();
        sensors = GetComponent<Sensors>();
        sensors.Init();
        nitro = GetComponent<Nitro>();
        car = GetComponent<Car>();
        sounds = GetComponentInChildren<CarSounds>();
        materials = GetComponent<CarMaterials>();
        anim = GetComponent<CarAnimation>();
        colliderController = myCollider.GetComponent<CarCollider>();

        wallHitMask = 1 << LayerMask.NameToLayer("TrackWalls");
        forcedSpeedLimit = speedLimit;
        RecalcSpeedLimits();
        CalcFallFactor();
        lastPos = tf.position;

        rb.centerOfMass = cog.localPosition;

        // Recomputes acceleration from the accelTime field with the current highSpeedThreshold,
        // which replaces the value derived in LoadParams.
        maxAccelPower = highSpeedThreshold / accelTime;

        InitController();
    }

    private void InitController()
    {
        if (!car.isPlayer)
        {
            AddAIController();
        }
        else
        {
            AddPlayerController();
        }
    }

    private void AddAIController()
    {
        input = gameObject.AddComponent<AICarController>();
    }

    private void AddPlayerController()
    {
        input = gameObject.AddComponent<MobileCarController>();
    }

    /// <summary>
    /// Swaps the current controller for the other kind through its Remove method; switching to
    /// player control also drops any forced speed cap.
    /// </summary>
    public void TogglePlayer(bool shouldBePlayer)
    {
        if (shouldBePlayer)
        {
            input.Remove();
            AddPlayerController();

            forcedSpeedLimit = speedLimit;
            RecalcSpeedLimits();
        }
        else if (!shouldBePlayer)
        {
            input.Remove();
            AddAIController();
        }
    }

    public void ToggleController(bool enable)
    {
        input.Toggle(enable);
    }

    /// <summary>
    /// Moves the steering pivot one unit behind the centre for RWD, to the centre for AWD and one
    /// unit ahead for FWD; ApplySteering rotates around it.
    /// </summary>
    private void SetDrivetrainType(DrivetrainType type)
    {
        switch (type)
        {
            case DrivetrainType.RWD:
                rotateAroundPoint.localPosition = -Vector3.forward;
                break;
            case DrivetrainType.AWD:
                rotateAroundPoint.localPosition = Vector3.zero;
                break;
            case DrivetrainType.FWD:
                rotateAroundPoint.localPosition = Vector3.forward;
                break;
        }
    }

    /// <summary>
    /// Must run again whenever the caps or the nitro state change. For example, speedLimit 150 with
    /// a forced 100 gives 100, and nitro then adds its maxSpeedIncrease on top.
    /// </summary>
    private void RecalcSpeedLimits()
    {
        currentSpeedLimit = Mathf.Min(speedLimit, forcedSpeedLimit);
        reverseSpeedLimit = 1f;
        if (nitro.on)
        {
            AddNitroToSpeedLimits();
        }
    }

    private void CalcFallFactor()
    {
        if (!usingMassHack)
        {
            fallFactor = rb.mass / 1000 * 0.35f;
        }
    }

    /// <summary>
    /// A mass of 15000 would make CalcFallFactor give 5.25, so fallFactor is pinned at 0.35, the
    /// value for 1000 kg, and the flag blocks later recomputation.
    /// </summary>
    public void ApplyPlayerMassHack()
    {
        rb.mass = 15000;
        fallFactor = 0.35f;
        usingMassHack = true;
    }

    public void SetForcedSpeedLimit(float forcedSpeedLimit)
    {
        this.forcedSpeedLimit = forcedSpeedLimit;
        RecalcSpeedLimits();
    }

    private void AddNitroToSpeedLimits()
    {
        currentSpeedLimit += nitro.maxSpeedIncrease;
    }


    /// <summary>
    /// Order matters here. Local velocity must be fresh before input and correction, steering is
    /// computed before it is applied, and velocity is refreshed after the forces so that
    /// LimitVelocity acts on this step's motion.
    /// </summary>
    private void FixedUpdate()
    {
        RefreshLocalVelocity();
        ProcessInputs();
        CorrectVelocityDirection();
        CalcSteering();

        // Ground branch: down force, engine and nitro only when a powered wheel touches, and wall
        // sweeps if enabled. Otherwise the car only gets the air gravity push.
        if (sensors.FindGround())
        {
            ApplyDownForce(downForceStrength);

            if (wheels.AnyPowerWheelOnGround())
            {
                ApplyMotorForces();

                if (nitro.on)
                {
                    ApplyNitro();
                }
            }

            if (avoidWalls)
            {
                sensors.SweepSidesForWalls();
            }

            //Fight tumbling
            rb.angularVelocity = Vector3.Lerp(rb.angularVelocity, Vector3.zero, Time.deltaTime * 5f);
        }
        else
        {
            //Fall
            ApplyGravityForce();
        }

        ApplySteering();
        StabilizeMainBody();
        ApplyTilt();

        RefreshLocalVelocity();
        LimitVelocity();

        if (nitro.on)
        {
            nitro.Tick();
        }

        // Zeroes horizontal velocity but keeps the vertical part and still pushes down, so a
        // stopped car settles onto the ground.
        if (forcedStop)
        {
            Vector3 vel = rb.velocity;
            vel.x = 0;
            vel.z = 0;
            rb.velocity = vel;
            ApplyGravityForce();
        }
    }

    /// <summary>
    /// For example, local velocity (3, 0, -4) gives veloAbs 5 and velo -5; Mathf.Sign returns 1 for
    /// zero, so z of exactly 0 counts as forward.
    /// </summary>
    private void RefreshLocalVelocity()
    {
        //local space velocity
        velocity = tf.InverseTransformDirection(rb.velocity);

        veloAbs = velocity.magnitude;
        velo = veloAbs * Mathf.Sign(velocity.z);
    }

    /// <summary>
    /// Steering lowers the limit: full steer takes off 20%, or driftSpeedReductionFactor while
    /// drifting, and nitro adds back 10%. With limit 100, full steer and no nitro, the limit
    /// becomes 80.
    /// </summary>
    private void LimitVelocity()
    {
        float effectiveSpeedLimit = currentSpeedLimit;

        if (isDrifting)
        {
            effectiveSpeedLimit *= 1f - Mathf.Abs(input.steer) * driftSpeedReductionFactor + (nitro.on ? 0.1f : 0);
        }
        else
        {
            effectiveSpeedLimit *= 1f - Mathf.Abs(input.steer) * 0.2f + (nitro.on ? 0.1f : 0);
        }

        if (velo > effectiveSpeedLimit)
        {
            // Brakes gradually rather than clamping: velo 100, limit 80 and dt 0.02 give a factor
            // of 0.996 per step.
            rb.velocity *= 1f + (effectiveSpeedLimit / velo - 1f) * Time.deltaTime;
        }
        else if (velo < -reverseSpeedLimit)
        {
            // Reverse overspeed is snapped exactly to the limit; velo -2 with limit 1 scales
            // velocity by 0.5.
            rb.velocity *= -reverseSpeedLimit / velo;
        }

        //Refresh velocity values after changing velocity
        RefreshLocalVelocity();
    }

    private void ProcessInputs()
    {
        //Control using input
		accelPower = input.throttle * maxAccelPower * Time.deltaTime;
        // The brake input drives both braking and reverse thrust; ApplyBrakeAndReverse picks
        // between them by forward speed.
        reversePower = input.brake * maxReversePower * Time.deltaTime;
        brakeStrength = input.brake * maxBrakeStrength * Time.deltaTime;
        // Degrees per step, already scaled by dt.
        currentSteerAngle = input.steer * maxSteeringAngle * Time.deltaTime;

        // Activate is called only when nitro is requested, off and not force-stopped; on failure
        // the request is cleared so it is not retried every step.
        if (input.nitro && !nitro.on && !forcedStop && !nitro.Activate())
        {
            input.ResetNitro();
        }

        isTurning = Mathf.Abs(input.steer) > 0.5f;
        isDrifting = canDrift && Mathf.Abs(input.steer) > driftThreshold;
        // For example, threshold 0.5 and steer 0.8 give 0.6.
        driftFactor = (Mathf.Abs(input.steer) - driftThreshold) / (1 - driftThreshold);

        if (nitro.on && !input.nitro)
        {
            DeactivateNitro();
        }

        // Brake lights come on above 10% brake input.
        materials.ToggleLights(input.brake > 0.1f);
    }

    private void CalcSteering()
    {
        // The sign of forward velocity flips steering in reverse; the factor 2 sets the base turn
        // rate.
        float steeringAngle = currentSteerAngle * Mathf.Sign(velocity.z) * 2f;

        if (isCollidingWithWall && velo > 0 && sensors.isNearGround) //Steer away from wall
        {
            // Steering whose sign is opposite the wall normal's sideways part is cut to a
            // twentieth and inverted, and the car is pushed off the wall; stronger steering the
            // other way only gets the push.
            if (Mathf.Sign(steeringAngle) != Mathf.Sign(localHitWallNormal.x) && Mathf.Abs(steeringAngle) > 0.01f)
            {
                steeringAngle /= 20f;
                steeringAngle = -steeringAngle;
                ReboundFromWall();
            }
            else if (Mathf.Abs(steeringAngle) > 0.1f)
            {
                ReboundFromWall();
            }
        }

        // Below 5 the factor rises linearly from 0 (2 gives 1.0). At 5 it jumps to 2.25 with
        // lowSpeedThresholdMax 10, and from 10 upward it is 1.
        if (veloAbs < 5)
        {
            lowSpeedFactor = (veloAbs / 5f) * 2.5f;
        }
        else
        {
            lowSpeedFactor = (1 - Mathf.Clamp(veloAbs, 0, lowSpeedThresholdMax) / lowSpeedThresholdMax) * 2.5f + 1f;
        }

        // No steering in the air.
        if (!sensors.isNearGround)
        {
            steeringAngle = 0;
        }
        else if (isDrifting)
        {
            // Scales steering from 1x at the threshold up to driftMaxSteerFactor at full steer;
            // with 1.5 and driftFactor 0.6 the scale is 1.3.
            steeringAngle *= (driftMaxSteerFactor - 1) * driftFactor + 1;
            float angle = Mathf.Abs(Vector3Helper.AngleSigned(sensors.groundCross, rb.velocity, sensors.groundNormal));
            // Dividing here and multiplying by lowSpeedFactor again at the end leaves drift
            // steering at half strength, whatever the speed; a stationary car does not turn.
            if (lowSpeedFactor > 0)
                steeringAngle /= 2f * lowSpeedFactor;

            // A small slip angle boosts drift steering; with speedLimit 150 and angle 20, the
            // multiplier is 4 - 0.4 = 3.6.
            if (angle < 45)
            {
                steeringAngle *= 4 - angle / (speedLimit / 3);
            }
        }

        // Braking sharpens steering by 20%.
        if (brakeStrength > 0.01)
        {
            steeringAngle *= 1.2f;
        }

        steeringAngleToApply = steeringAngle * lowSpeedFactor;
    }

    /// <summary>
    /// Moves the wheel toward the steer input by at most dt/steeringWheelRotationTime per frame, so
    /// a sweep from 0 to 1 takes steeringWheelRotationTime seconds.
    /// </summary>
    private void CalcSteeringWheelRotation()
    {
        targetSteeringWheelRotation = Mathf.Clamp(input.steer, -1, 1);

        float rotationFactor = Time.deltaTime / steeringWheelRotationTime;
        steeringWheelRotation += Mathf.Clamp(targetSteeringWheelRotation - steeringWheelRotation, -rotationFactor, rotationFactor);
        steeringWheelRotation = Mathf.Clamp(steeringWheelRotation, -1, 1);
    }

    private void ApplySteering()
    {
        // Eases from last step's angle: at dt 0.02 the factor is 0.4, so going from 0 toward 2
        // gives 0.8.
        steeringAngleToApply = Mathf.Lerp(lastRotationAngle, steeringAngleToApply, Time.deltaTime * 20f);

        if (isCollidingWithWall)
        {
            tf.Rotate(0, steeringAngleToApply, 0);
        }
        else
        {
            // Rotating around the pivot also moves the position, so rear or front wheel drive
            // changes how the car swings.
            tf.RotateAround(rotateAroundPoint.position, Vector3.up, steeringAngleToApply);
        }

        lastRotationAngle = steeringAngleToApply;
    }

    [Header("Debug")]
    [SerializeField]
    private float angleToLevel;

    public bool drawDebugLines;

    [SerializeField]
    private bool showDebug;

    /// <summary>
    /// Lean grows with the fraction of the speed limit: max 40 at half speed gives 20, and steer
    /// 0.5 then targets 10. bodyAngle moves toward it at bodyTiltSpeed, and the anchor is rolled by
    /// its measured roll from world up minus bodyAngle.
    /// </summary>
    private void ApplyTilt()
    {
        float angleRatio = Mathf.Clamp01(veloAbs / speedLimit);
        currentMaxBodyTiltAngle = maxBodyTiltAngle * angleRatio;

        targetBodyAngle = Mathf.Clamp(input.steer, -1, 1) * currentMaxBodyTiltAngle;
        angleToLevel = Vector3Helper.AngleSigned(tiltAnchor.up, Vector3.up, tiltAnchor.forward);

        float rotationFactor = bodyTiltSpeed * Time.fixedDeltaTime;
        bodyAngle += Mathf.Clamp(targetBodyAngle - bodyAngle, -rotationFactor, rotationFactor);
        float angle = angleToLevel - bodyAngle;
        tiltAnchor.Rotate(Vector3.forward, angle, Space.Self);

        if (colliderController)
        {
            colliderController.SetTiltAngle(bodyAngle);
        }
    }

    /// <summary>
    /// A second push of throttle size; without throttle it adds only the small turning term from
    /// GetNextAcceleration.
    /// </summary>
    private void ApplyNitro()
    {
        ApplyForwardForce(GetNextAcceleration(accelPower));
    }

    /// <summary>
    /// Rolls the body about its forward axis by its measured roll from world up, so it is levelled
    /// every step.
    /// </summary>
    private void StabilizeMainBody()
    {
        //Pull body down
        float angle = Vector3Helper.AngleSigned(tf.up, Vector3.up, tf.forward);
        tf.Rotate(Vector3.forward, angle, Space.Self);
    }

    /// <summary>
    /// Both nitro callbacks redo the speed limits so that nitro's extra top speed is added or
    /// removed.
    /// </summary>
    public void NitroStarted()
    {
        RecalcSpeedLimits();
        sounds.StartNitro();
    }

    public void NitroStopped()
    {
        RecalcSpeedLimits();
        sounds.StopNitro();
        input.ResetNitro();
    }

    /// <summary>
    /// Brake has priority over throttle, and with neither the car coasts under drag.
    /// </summary>
    private void ApplyMotorForces()
    {
        if (brakeStrength > 0.01)
        {
            ApplyBrakeAndReverse();
        }
        else if (accelPower > 0.01)
        {
            ApplyForwardForce(GetNextAcceleration(accelPower));
        }
        else
        {
            ApplyDrag();
        }
    }

    /// <summary>
    /// VelocityChange ignores mass, so the same input accelerates every car equally.
    /// </summary>
    private void ApplyForwardForce(float forceMagnitude)
    {
        rb.AddForce(sensors.groundCross * forceMagnitude, ForceMode.VelocityChange);
    }

    private void ApplyBrake()
    {
        rb.AddForce(-sensors.groundCross * brakeStrength, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Above 1 unit/s forward the brake slows the car; otherwise the same input drives it backward.
    /// </summary>
    private void ApplyBrakeAndReverse()
    {
        if (velocity.z > 1)
        {
            ApplyBrake();
        }
        else
        {
            rb.AddForce(-sensors.groundCross * GetNextReverseAccel(), ForceMode.VelocityChange);
        }
    }

    /// <summary>
    /// Forward coasting loses 0.5% per step and reverse loses 5%. Below 1 unit/s velocity drops by
    /// 30% per step, bringing the car to rest quickly.
    /// </summary>
    private void ApplyDrag()
    {
        if (rb.velocity.magnitude > 1)
        {
            if (velocity.z > 0)
            {
                rb.velocity *= veloDragFactor;
            }
            else
            {
                rb.velocity *= 0.95f; //different factor for reverse
            }
        }
        else
        {
            rb.velocity *= 0.7f;
        }
    }

    private void ApplyGravityForce()
    {
        rb.AddForce(-sensors.groundNormal * Time.deltaTime * fallFactor, ForceMode.VelocityChange);
    }

    /// <summary>
    /// A direct velocity change that ignores mass: factor 3 at dt 0.02 adds 0.12 per step into the
    /// ground.
    /// </summary>
    private void ApplyDownForce(float factor)
    {
        rb.velocity += -sensors.groundNormal * factor * Time.deltaTime * 2;
    }

    /// <summary>
    /// Above highSpeedThreshold the gain falls linearly to 0 at currentSpeedLimit; threshold 20,
    /// limit 100 and speed 60 give ratio 0.4. Reversing gives 4x and wall contact halves the push.
    /// </summary>
    private float GetNextAcceleration(float torque)
    {
        float ratio;

        //accelerate faster if going slowly
        if (velocity.z > highSpeedThreshold)
        {
            ratio = 1f - velocity.z / currentSpeedLimit;
        }
        else if (velocity.z < 0)
        {
            ratio = 4; //accel faster when going at reverse
        }
        else
        {
            ratio = 1;
        }

        float torqueRatio = torque * ratio;

        if (isCollidingWithWall)
        {
            torqueRatio /= 2; //remove some acceleration if this is a wall
        }

        if (isTurning || isDrifting)
        {
            //compensate when turning or drifting
            float begin = highSpeedThreshold * 0.666f;
            float end = highSpeedThreshold * 2;

            float factor = Mathf.Clamp01((Mathf.Clamp(velocity.z, begin, end) - begin) / (end - begin));
            return Mathf.Lerp(torqueRatio, GetLowAcceleration(), factor);
        }
        else
        {
            return torqueRatio;
        }
    }

    /// <summary>
    /// Full reverse thrust at standstill, half at 0.5 units/s with limit 1, and at 1 unit/s of
    /// either direction the push becomes zero.
    /// </summary>
    private float GetNextReverseAccel()
    {
        //accel based on current speed;
        float ratio = 1 - Mathf.Abs(velocity.z) / reverseSpeedLimit;

        return reversePower * ratio;
    }

    private float GetLowAcceleration()
    {
        return 0.2f * Time.deltaTime;
    }

    /// <summary>
    /// Entry point for a predicted wall hit; it is ignored while drifting.
    /// </summary>
    public void WillHitWall(RaycastHit hit)
    {
        if (!isDrifting)
        {
            PreventWallHit(hit);
        }
    }

    private void PreventWallHit(RaycastHit hit)
    {
        // After the 90 degree shift, a heading parallel to the wall gives 0 and the value grows as
        // the nose turns toward the wall.
        float angle = Vector3Helper.AngleSigned(hit.normal, tf.forward, sensors.groundNormal);
        angle -= Mathf.Sign(angle) * 90;
        float angleAbs = Mathf.Abs(angle);

        // The clamp makes every reduction exactly 5%, since any angle past 10 clamps to 10.
        if (angleAbs > 10)
        {
            //Reduce speed
            rb.velocity *= 1f - Mathf.Clamp(angleAbs, 0, 10) / 10f / 20f;
            RefreshLocalVelocity();
        }

        float ratio = velocity.z / currentSpeedLimit;
        // At dt 0.02 this is -angle*0.286, so a 14 degree heading error steers back 4 degrees.
        float angleCorrection = -angle / 7f * Time.deltaTime * 100;
        float correctionStrength = Mathf.Abs(angleCorrection);

        if (correctionStrength > 2 && hit.distance < 5)
        {
            // Close walls strengthen the correction: strength 4 at distance 1 with speed ratio 0.5
            // gives a factor of 0.75+0.044+0.8+0.25, about 1.84.
            angleCorrection *= 0.75f + correctionStrength / 90f + (5 - hit.distance) / 5f + ratio / 2;
        }

        steeringAngleToApply += angleCorrection;
        CorrectVelocityDirection();
        ReboundFromWall();
    }

    private void ReboundFromWall()
    {
        // Moves the position directly along the last recorded wall normal at 5 units per second,
        // bypassing physics.
        tf.position += hitWallNormal * Time.deltaTime * 5f;
    }

    private void CorrectVelocityDirection()
    {
        //Try to make velocity be the same as forward
        Vector3 currentVelocity = rb.velocity;

        // Angle from the velocity to the ground-aligned heading, using the backward heading when
        // reversing.
        float correctionAngle = -Vector3Helper.AngleSigned(Mathf.Sign(velocity.z) * sensors.groundCross, currentVelocity, sensors.groundNormal);
        float ratio = Mathf.Clamp01(Mathf.Abs(velocity.z) / currentSpeedLimit);

        if (sensors.isNearGround)
        {
            if (isDrifting)
            {
                //Allow less correction
                float factor = Mathf.Clamp01(Mathf.Abs(correctionAngle / 75f));
                // While drifting, the allowed turn grows with the square of the slip: 75 degrees
                // allows 12 degrees per step at dt 0.02, and 37.5 degrees allows 3.
                factor *= factor;
                factor *= 15.0f;
                maxVeloDeltaAngle = 40 * Time.deltaTime * factor;
            }
            else
            {
                // Without drift the limit eases back toward targetMaxVeloDeltaAngle over about
                // three seconds.
                maxVeloDeltaAngle = Mathf.Lerp(maxVeloDeltaAngle, targetMaxVeloDeltaAngle, Time.deltaTime / 3);
            }

            rb.velocity = Quaternion.AngleAxis(Mathf.Clamp(correctionAngle, -maxVeloDeltaAngle, maxVeloDeltaAngle), sensors.groundNormal) * currentVelocity;
        }
        else
        {
            //Jump:

            maxVeloDeltaAngle = 30 * Time.deltaTime * ratio;
            // In the air the nose pitches at 10 degrees per second.
            tf.rotation *= Quaternion.Euler(10f * Time.deltaTime, 0, 0);

            Vector3 euler = Quaternion.AngleAxis(Mathf.Clamp(correctionAngle, -maxVeloDeltaAngle, maxVeloDeltaAngle), sensors.groundNormal).eulerAngles;

            Vector3 newVelocity = Quaternion.Euler(180f * Time.deltaTime, euler.x, euler.z) * currentVelocity;

            //leave the velocity unchanged in y axis
            newVelocity.y = currentVelocity.y;
            // The velocity kept in the air is the current one with only its vertical part lowered
            // by 10 units/s each second.
            newVelocity = new Vector3(currentVelocity.x, currentVelocity.y - 10 * Time.deltaTime, currentVelocity.z);//gravity
            rb.velocity = newVelocity;
        }
    }

    /// <summary>
    /// Raycasts up to 5 units toward the contact on the wall layer for a clean normal. Impact only
    /// counts above 0.8x highSpeedThreshold and when the hit point is in front of the centre.
    /// </summary>
    private void WallHit(ContactPoint contact, float speed)
    {
        RaycastHit wallHit;

        if (Physics.Raycast(tf.position, contact.point - tf.position, out wallHit, 5, wallHitMask))
        {
            hitWallNormal = wallHit.normal;

            localHitWallNormal = tf.InverseTransformDirection(wallHit.normal);

            if (speed > 0.8f * highSpeedThreshold)
            {
                Vector3 localPoint = tf.InverseTransformPoint(wallHit.point);

                if (localPoint.z > 0)
                {
                    //Harder hit
                    float angle = Vector3Helper.AngleSigned(hitWallNormal, tf.forward, sensors.groundNormal);
                    angle -= Mathf.Sign(angle) * 90;
                    float angleToVelocity = Vector3Helper.AngleSigned(hitWallNormal, rb.velocity, sensors.groundNormal);
                    angleToVelocity -= Mathf.Sign(angleToVelocity) * 90;

                    car.WallHit(angleToVelocity, speed);

                    angle = Mathf.Abs(angle);

                    // Up to 22.5 degrees is a glance, with only a 10% loss above the threshold. Up
                    // to 45 keeps 75% of speed with low damage, and beyond that keeps half with
                    // medium damage; nitro is cut in both heavier cases.
                    if (angle > 22.5f)
                    {
                        if (angle < 45)
                        {
                            //Stop half
                            rb.velocity *= 0.75f;
                            if (nitro.on)
                            {
                                DeactivateNitro();
                            }
                            car.HitReceived(QualityLevel.Low, Car.DamageSource.Track);
                        }
                        else
                        {
                            //Stop
                            rb.velocity *= 0.5f;
                            car.HitReceived(QualityLevel.Med, Car.DamageSource.Track);
                            if (nitro.on)
                            {
                                DeactivateNitro();
                            }
                        }
                    }
                    else if (speed > highSpeedThreshold)
                    {
                        rb.velocity *= 0.9f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Enables AI damage on any car contact. Damage needs the contact above centre with local x
    /// greater than |y|; above 1.4x the threshold it is medium and above 0.9x it is low, so slower
    /// hits do nothing.
    /// </summary>
    private void CarHit(ContactPoint contact, float speed)
    {
        car.EnableDamageForAI();

        if (canHitCar && speed > 0.5f * highSpeedThreshold)
        {
            Vector3 localPoint = tf.InverseTransformPoint(contact.point);

            if (localPoint.y > 0 && localPoint.x > Mathf.Abs(localPoint.y))
            {           
                if (speed > highSpeedThreshold * 1.4f)
                {
                    car.HitReceived(QualityLevel.Med, Car.DamageSource.Car);
                    PutCarHitOnCooldown();
                }
                else if (speed > highSpeedThreshold * 0.9f)
                {
                    car.HitReceived(QualityLevel.Low, Car.DamageSource.Car);
                    PutCarHitOnCooldown();
                }
            }
        }
    }

    private void PutCarHitOnCooldown()
    {
        canHitCar = false;
        // Blocks further car hit damage until EnableCarHit runs after carHitCooldown.
        this.Invoke(EnableCarHit, carHitCooldown);
    }

    private void EnableCarHit()
    {
        canHitCar = true;
    }

    /// <summary>
    /// Low damage at most once per cooldown, and only above half of highSpeedThreshold.
    /// </summary>
    private void MovingObjectHit(float speed)
    {
        if (canHitMovingObject && speed > 0.5f * highSpeedThreshold)
        {
            car.HitReceived(QualityLevel.Low, Car.DamageSource.ObstacleCar);
            canHitMovingObject = false;
            this.Invoke(EnableMovingObjectHit, movingObjectHitCooldown);
        }
    }

    private void EnableMovingObjectHit()
    {
        canHitMovingObject = true;
    }

    private void OnCollisionEnter(Collision collInfo)
    {
        // The flags let each kind of hit be handled at most once per collision event, however many
        // contacts it has.
        bool wallHit = false, carHit = false, movingObjHit = false;

        for (int i = 0; i < collInfo.contacts.Length; i++)
        {
            ContactPoint contact = collInfo.contacts[i];

            if (!wallHit && contact.otherCollider.CompareTag("Walls") || contact.thisCollider.CompareTag("Walls"))
            {
                sounds.Crash(collInfo);
  
                isCollidingWithWall = true;

                WallHit(contact, collInfo.relativeVelocity.magnitude);
                wallHit = true;
            }
            else if(!carHit && contact.otherCollider.CompareTag("Cars") && contact.thisCollider.CompareTag("Cars"))
            {
                if (ignoringColliders)
                {
                    //Ignore costly collisions
                    Physics.IgnoreCollision(contact.thisCollider, contact.otherCollider);

                    if (contact.thisCollider == myCollider)
                    {
                        if (!ignoredColliders.Contains(contact.otherCollider))
                        {
                            ignoredColliders.Add(contact.otherCollider);
                        }
                    }
                    else
                    {
                        if (!ignoredColliders.Contains(contact.thisCollider))
                        {
                            ignoredColliders.Add(contact.thisCollider);
                        }
                    }         
                }
                else
                {
                    sounds.Crash(collInfo);
                    CarHit(contact, collInfo.relativeVelocity.magnitude);
                    carHit = true;
                }              
            }
            else if(!movingObjHit)
            {
                Collider col;

                if (contact.otherCollider.CompareTag("MovingObjects"))
                {
                    col = contact.otherCollider;
                }
                else if(contact.thisCollider.CompareTag("MovingObjects"))
                {
                    col = contact.thisCollider;
                }
                else
                {
                    // Contacts with nothing tagged MovingObjects are skipped.
                    continue;
                }

                sounds.Crash(collInfo);
                MovingObjectHit(collInfo.relativeVelocity.magnitude);

                TrackMovingObjectCollider trackCol = col.GetComponent<TrackMovingObjectCollider>();

                if (trackCol)
                {
                    trackCol.Crash();
                }

                movingObjHit = true;
            }
        }
    }

    /// <summary>
    /// Keeps the wall normal current while sliding along a wall, using the first wall contact and a
    /// 3 unit ray from the body position.
    /// </summary>
    private void OnCollisionStay(Collision collInfo)
    {
        for (int i = 0; i < collInfo.contacts.Length; i++)
        {
            ContactPoint contact = collInfo.contacts[i];

            if (contact.otherCollider.CompareTag("Walls") || contact.thisCollider.CompareTag("Walls"))
            {
                RaycastHit wallHit;

                if (Physics.Raycast(rb.position, contact.point - rb.position, out wallHit, 3, wallHitMask))
                {
                    hitWallNormal = wallHit.normal;
                    localHitWallNormal = tf.InverseTransformDirection(wallHit.normal);
                }

                break;
            }
        }
    }

    private void OnCollisionExit(Collision collInfo)
    {
        // An exit carries no contacts, so the wall is told by the collider left.
        if (collInfo.collider.CompareTag("Walls"))
        {
            StoppedCollidingWithWall();
        }
    }

    private void StoppedCollidingWithWall()
    {
        isCollidingWithWall = false;
    }

    /// <summary>
    /// Ends nitro and also clears the controller's nitro request.
    /// </summary>
    private void DeactivateNitro()
    {
        nitro.Deactivate();
        input.ResetNitro();
    }

    private void Update()
    {
        // 0 when moving straight along the nose and 1 at 10 degrees or more; 5 degrees gives 0.5.
        // Skid sound is silent when stopped, reversing or force-stopped.
        float skidIntensity = Mathf.Clamp01(Vector3.Angle(rb.velocity, tf.forward) / 10);
        wheels.SetSkidIntensity(skidIntensity);
        sounds.SetSkidVolume(velo > 1 && !forcedStop ? skidIntensity : 0);
        CalcSteeringWheelRotation();
        UpdateSteeringWheelLook();
    }

    private void LateUpdate()
    {
        UpdateWheelLook();
    }

    private void UpdateWheelLook()
    {
        Vector3 newLastPos = tf.position;
        // Distance rolled since the last frame, negative when reversing.
        wheels.UpdateRotations(0, Vector3.Distance(newLastPos, lastPos) * Mathf.Sign(velocity.z));
        lastPos = newLastPos;
    }

    private void UpdateSteeringWheelLook()
    {
        if (anim)
        {
            anim.steer = steeringWheelRotation;
            anim.tiltFactor = veloAbs / speedLimit;
        }
    }

    /// <summary>
    /// Turning this off switches collisions back on between myCollider and each recorded collider,
    /// then empties the list.
    /// </summary>
    private void ToggleNoCollisions(bool enable)
    {
        ignoringColliders = enable;

        if (!ignoringColliders)
        {
            for(int i = 0; i < ignoredColliders.Count; i++)
            {
                Physics.IgnoreCollision(myCollider, ignoredColliders[i], false);
            }

            ignoredColliders.Clear();
        }
    }

    public void Reset(Transform point, bool withSpeed = true, bool keepSpeed = false)
    {
        float previousVeloAbs = rb.velocity.magnitude;
        // Offsets the car car.id units along the point's right axis; id 2 places it 2 units right.
        tf.position = point.position + point.rotation * new Vector3(car.id, 0, 0);
        tf.rotation = point.rotation;
        velocity = Vector3.zero;
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;

        if (withSpeed)
        {
            // Relaunches at the speed before reset, or at highSpeedThreshold.
            float speed = keepSpeed ? previousVeloAbs : highSpeedThreshold;
            rb.velocity = point.rotation * Vector3.forward * speed;
        }
    }

    public void ToggleDrift(bool enable)
    {
        // forceDrift keeps drifting on whatever is passed.
        isDrifting = enable || forceDrift;

        if (!enable)
        {
            RecalcSpeedLimits();
        }
    }

    public float GetVeloFactor()
    {
        // Signed fraction of speedLimit; it can exceed 1 under nitro.
        return velo / speedLimit;
    }

    public int GetDisplaySpeed()
    {
        // veloAbs*5*dataSpeedFactor, truncated; 30 with factor 2 shows 300, and 0 during a forced
        // stop.
        return forcedStop ? 0 : (int)((veloAbs * 5f) * dataSpeedFactor);
    }

    public string GetDebugString()
    {
        Vector3 localVel = tf.InverseTransformDirection(rb.velocity);

        return localVel.z.ToString("f2") + "\n" + rb.velocity.magnitude.ToString("f2");
    }
}
