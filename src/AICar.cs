/*
 * Drives an AI car by writing steering, throttle, brake, drift and nitro values into public fields
 * every frame once the race has started. Init, run from Start, pulls the Car, Drivetrain and
 * Sensors components, the racer's track data and skill settings, and creates two helper waypoint
 * objects. Each Update refreshes the path points ahead of the racer's current track point and
 * raycasts for obstacles and a player car alongside. It then rescales skill by distance to the
 * player, resets the car when stuck and aims at a sideways-offset waypoint. Lane picks from
 * AIManager every three seconds move that offset, eased in frame by frame.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AICar : MonoBehaviour
{
    [SerializeField]
    private float steerObstacleOffset;

    [SerializeField]
    private float steerAiOffset;

    /// <summary>
    /// Lane offset chosen by ChangeLane; steerAiOffset eases toward it by 2% of the remaining gap
    /// per frame in Update.
    /// </summary>
    [SerializeField]
    private float targetSteerAiOffset;

    [SerializeField]
    private float targetOutputSteer;

    public float outputSteer;
    public float outputThrottle = 1f;
    public float outputBrake;
    public bool outputDrift;
    public float aiSkillModifierBase = 1f;
    public float aiSkillModifier = 1f;
    private float aiSkillThrottleFactor = 1f;
    private float aiSkillMaxSpeedFactor = 1f;
    /// <summary>
    /// Gain on the shaped steer ratio in CalcSteer: a ratio of 0.2 already gives a steer value of
    /// 1.
    /// </summary>
    private float aiSkillSteerFactor = 5f;
    private float aiSkillModifyFactor = 1f;
    /// <summary>
    /// An obstacle ahead is ignored when its speed exceeds this fraction of our own; at our speed
    /// 30 the cutoff is 28.2.
    /// </summary>
    private float speedDifParameter = 0.94f;
    /// <summary>
    /// How many track points ahead of the racer's current point the steering target sits.
    /// </summary>
    private int pathPointOffset = 2;
    private int currentPathIndex = 1;
    private int nextPathIndex = 2;

    // Universal Stuff
    private int carMask;
    private int obstacleMask;

    private Transform tf;
    private Car car;
    private Drivetrain dt;
    private TrackController trackController;
    private TrackController.RacerData racerData;
    private Transform[] path;
    private bool isObstacleDetected;
    private bool isAnyObstacleLeft;
    private bool isAnyObstacleRight;
    private bool isAnyObstacleFront;
    public bool isSideCollision;
    private bool isPlayerLeft;
    private bool isPlayerRight;
    private bool isGoingToCollideWithPlayer;
    private readonly float minSideDistance = 2f;

    private Transform leftRayPoint;
    private Transform rightRayPoint;
    private Transform centralPoint;
    private float baseMaxSpeed = 50.0f;

    private float aiNitroFactor;

    private Transform currentPathPoint;
    private Transform nextPathPoint;
    private Transform mainWayPoint;
    private Transform steerWayPoint;
    private float steerX;
    private float stuckTime;
    private float timeUntilStuck = 3f;
    private bool raceStarted;
    private AILane currentLane;
    private float trackAngle;
    private float trackCurvinessFactor = 1f;
    private float steerOffsetOverride;

    public bool nitro;

    private void Awake()
    {
        tf = transform;
        // Bit masks for Physics.Raycast: obstacle rays also hit the moving-object layer, while
        // side checks hit cars only.
        carMask = 1 << LayerMask.NameToLayer("Car");
        obstacleMask = 1 << LayerMask.NameToLayer("Car") | 1 << LayerMask.NameToLayer("TrackMovingObjects");
    }

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        car = GetComponent<Car>();
        dt = GetComponent<Drivetrain>();

        // Captured once, so RefreshMaxSpeed scales from this stored value each frame.
        baseMaxSpeed = dt.speedLimit;

        trackController = TrackController.instance;
        racerData = trackController.GetRacerData(car.id);

        var skill = AIManager.instance.GetSkillData(car.id);
        SetBaseSkill(skill.baseSkill);
        aiSkillModifyFactor = skill.modifier;
        aiNitroFactor = skill.nitroFactor;

        // The helper waypoints are separate scene objects, not children of the car, so they do not
        // move with it and OnDestroy removes them.
        var wayPointObject = new GameObject("AIMainWayPoint|" + name);
        mainWayPoint = wayPointObject.transform;

        var steerWayPointObject = new GameObject("AISteerWayPoint|" + name);
        steerWayPoint = steerWayPointObject.transform;

        // May disable this component when the track has too few points.
        RefreshPath();

        CreateRaycastOrigins();
        RefreshMaxSpeed();

        raceStarted = GameController.instance.raceStarted;
        // Subscribe only while waiting; RaceStarted removes itself once it fires.
        if (!raceStarted)
        {
            GameController.RaceStartedEvent += RaceStarted;
        }
    }

    private void RaceStarted()
    {
        raceStarted = true;
        GameController.RaceStartedEvent -= RaceStarted;

        // The first nitro comes 2 to 10 seconds after the start; lane picks begin at once and
        // repeat every 3 seconds.
        this.Invoke(StartNitro, UnityEngine.Random.Range(2.0f, 10.0f));
        this.InvokeRepeating(ChangeLane, 0f, 3f);
    }

    private void StartNitro()
    {
        nitro = true;
        // Nitro lasts 2 × nitroFactor seconds (1.5 gives 3 s); EndNitro then waits 8 to 15 s
        // before calling this again, so the two methods loop.
        this.Invoke(EndNitro, 2.0f * aiNitroFactor);
    }

    private void EndNitro()
    {
        nitro = false;
        this.Invoke(StartNitro, UnityEngine.Random.Range(8.0f, 15.0f));
    }

    public void SetBaseSkill(float baseSkill)
    {
        aiSkillModifierBase = baseSkill;
        SetSkill(1f);
    }

    public void SetSkill(float mod)
    {
        aiSkillModifier = mod * aiSkillModifierBase;
        // 1f + (m - 1f) equals m, so the throttle and max-speed factors match: base 1.2 with mod
        // 0.75 gives 0.9 for both, held within 0.25–1.75.
        aiSkillThrottleFactor = Mathf.Clamp(1f + (aiSkillModifier - 1f), 0.25f, 1.75f);
        aiSkillMaxSpeedFactor = Mathf.Clamp(aiSkillModifier, 0.25f, 1.75f);
    }

    private void CreateRaycastOrigins()
    {
        var sensors = GetComponent<Sensors>();

        leftRayPoint = sensors.proxSensorLeft;
        rightRayPoint = sensors.proxSensorRight;
        centralPoint = sensors.proxSensorCenter;
    }

    private void RefreshPath()
    {
        var points = TrackController.instance.points;
        // With three points or fewer, or none, the component disables itself and Update stops
        // running.
        if (points == null || points.Length <= 3)
        {
            enabled = false;
        }
        else
        {
            path = points;
            RefreshPathPoints();
        }
    }

    private void Update()
    {
        if (raceStarted)
        {
            RefreshPathPoints();

            // Order matters: obstacle flags and the player-side override must be set before
            // CalcSteer reads them, and skill must be updated before its throttle factor is copied
            // below.
            LookForAllObstacles(tf.position, GetMaxObstacleDistance(), minSideDistance);
            ModifyAIForProximityWithPlayer();
            HandleBeingStuck();
            CalcSteer();
            outputThrottle = aiSkillThrottleFactor;
        }
        else
        {
            // Before the start, hold full throttle and clear all steering and detection state so
            // nothing stale carries into the first race frame.
            outputThrottle = 1f;
            outputBrake = 0f;
            outputSteer = 0f;
            targetOutputSteer = 0f;
            isAnyObstacleLeft = false;
            isAnyObstacleRight = false;
            isAnyObstacleFront = false;
            isSideCollision = false;
            isObstacleDetected = false;
            isPlayerLeft = false;
            isPlayerRight = false;
            isGoingToCollideWithPlayer = false;
        }

        // These easings run in both branches, so before the start outputSteer decays toward zero.
        steerAiOffset = Mathf.Lerp(steerAiOffset, targetSteerAiOffset, 0.02f);

        // Curvier track gives a faster steer response: factor 0.3 on straights moves 15% of the
        // gap per frame, 1.0 in bends moves 50%.
        float lerpMult = trackCurvinessFactor * 0.5f;
        outputSteer = Mathf.Lerp(outputSteer, targetOutputSteer, lerpMult);

        RefreshMaxSpeed();
    }

    private float GetMaxObstacleDistance()
    {
        // Look-ahead is twice the speed with a floor of 20: speed 15 gives 30, speed 6 gives 20.
        float distance = dt.velo * 2.0f;

        if (distance <= 20.0f)
        {
            distance = 20.0f;
        }

        return distance;
    }

    private void LookForAllObstacles(Vector3 currentPosition, float forwardDistance, float sideDistance)
    {
        isAnyObstacleFront = LookForObstacles(centralPoint.position, centralPoint.forward, forwardDistance);
        isAnyObstacleLeft = LookForObstacles(leftRayPoint.position, leftRayPoint.forward, forwardDistance);
        isAnyObstacleRight = LookForObstacles(rightRayPoint.position, rightRayPoint.forward, forwardDistance);
        isObstacleDetected = (isAnyObstacleFront || isAnyObstacleLeft || isAnyObstacleRight);

        var currentForward = centralPoint.forward;
        // Each side is probed from one unit ahead of and one behind the centre sensor, over
        // minSideDistance (2); a player hit also sets steerOffsetOverride.
        isPlayerLeft = LookForPlayerOnSide(centralPoint.position + currentForward, -centralPoint.right, minSideDistance, 1f) ||
                       LookForPlayerOnSide(centralPoint.position - currentForward, -centralPoint.right, minSideDistance, 1f);
        isPlayerRight = LookForPlayerOnSide(centralPoint.position + currentForward, centralPoint.right, minSideDistance, -1f) ||
                        LookForPlayerOnSide(centralPoint.position - currentForward, centralPoint.right, minSideDistance, -1f);

        isGoingToCollideWithPlayer = isPlayerLeft || isPlayerRight;
    }

    private bool LookForObstacles(Vector3 originPosition, Vector3 direction, float distance)
    {
        RaycastHit hit;
        if (Physics.Raycast(originPosition, direction, out hit, distance, obstacleMask))
        {
            // Hits on our own transform are skipped; any other hit counts unless IsOpponentFaster
            // reports it pulling away.
            if (hit.transform == tf)
            {
            }
            else if (!IsOpponentFaster(hit))
            {
                return true;
            }
        }

        return false;
    }

    private bool LookForPlayerOnSide(Vector3 originPosition, Vector3 direction, float distance, float avoidMult)
    {
        RaycastHit hit;
        if (Physics.Raycast(originPosition, direction, out hit, distance, carMask))
        {
            if (hit.transform == tf)
            {
            }
            else
            {
                var carCollider = hit.collider.GetComponent<CarCollider>();
                if (carCollider && carCollider.car.isPlayer)
                {
                    // Aim beside the player's path offset by the side distance: a player on the
                    // left at offset 1 gives 1 + 2 = 3, one on the right gives 1 − 2 = −1.
                    steerOffsetOverride = trackController.GetRacerData(carCollider.car.id).offsetFromPath + distance * avoidMult;
                    return true;
                }
            }
        }
        else
        {
        }

        return false;
    }

    private string PrintPath(Transform tf)
    {
        return tf.parent ? PrintPath(tf.parent) + "/" + tf.name : tf.name;
    }

    private bool IsOpponentFaster(RaycastHit opponentHit)
    {
        if (opponentHit.transform == null)
        {
            return false;
        }

        bool opponentIsFaster = false;

        // Hits without a Drivetrain never count as faster, so they always count as obstacles.
        var opponentDt = opponentHit.transform.GetComponent<Drivetrain>();
        if (opponentDt == null)
        {
            return false;
        }

        float opponentVelo = opponentDt.velo;

        if (opponentVelo > (speedDifParameter * dt.velo))
        {
            opponentIsFaster = true;
        }

        return opponentIsFaster;
    }

    private void RefreshMaxSpeed()
    {
        SetMaxSpeed(baseMaxSpeed * aiSkillMaxSpeedFactor);
    }

    private void HandleBeingStuck()
    {
        // The timer grows only while speed stays under 2 and the drivetrain is not force-stopped;
        // any faster frame clears it, so three unbroken slow seconds trigger a reset.
        if (dt.velo < 2.0f && !dt.forcedStop)
        {
            stuckTime += Time.deltaTime;
            if (stuckTime > timeUntilStuck)
            {
                GameController.instance.ResetCar(car.id);
                stuckTime = 0.0f;
            }
        }
        else
        {
            stuckTime = 0.0f;
        }
    }

    private void ModifyAIForProximityWithPlayer()
    {
        var distanceFromPlayer = trackController.GetPointDistanceFromPlayer(car.id);
        // Distance is divided by 5, clamped to −1..0.5 and halved, giving −0.5..0.25: distance 10
        // yields skill 1 − 0.25 × modifier, distance −10 yields 1 + 0.5 × modifier.
        float multiplier = Mathf.Clamp(distanceFromPlayer / 5f, -1f, 0.5f) * 0.5f;

        SetSkill(1f - multiplier * aiSkillModifyFactor);
    }

    private void CalcSteer()
    {
        if (path == null || currentPathPoint == null)
        {
            return;
        }

        if (isObstacleDetected)
        {
            // Only a left-side hit steers to −3; front or right hits alone steer to +3.
            steerObstacleOffset = (isAnyObstacleLeft ? -3.0f : 3.0f);
        }
        else
        {
            steerObstacleOffset = 0.0f;
        }

        // A player alongside overrides both the obstacle and lane offsets.
        float offset = isGoingToCollideWithPlayer ? steerOffsetOverride : steerObstacleOffset + steerAiOffset;

        RefreshMainWaypoint();
        CalcTrackCurviness();

        // Shift the interpolated waypoint sideways along its own right axis by the chosen offset.
        var offsetedWayPoint = mainWayPoint.position + mainWayPoint.rotation * new Vector3(offset, 0f, 0f);
        steerWayPoint.position = offsetedWayPoint;
        var relWayPoint = tf.InverseTransformPoint(offsetedWayPoint);

        if (!isObstacleDetected)
        {
            // Under 2 units the lateral error is halved and squared with its sign kept (1 → 0.25);
            // beyond 2 it loses 1 (3 → 2). Both give 1 at 2, so the curve is continuous and small
            // errors are damped.
            steerX = relWayPoint.x;
            if (Mathf.Abs(steerX) < 2.0f)
            {
                steerX /= 2.0f;
                steerX *= steerX * Mathf.Sign(steerX);
            }
            else
            {
                steerX -= Mathf.Sign(steerX) * 1.0f;
            }

            // Dividing by the distance to the waypoint turns lateral error into a ratio before the
            // gain; above 0.8 drift is requested.
            targetOutputSteer = (steerX / relWayPoint.magnitude);
            targetOutputSteer *= aiSkillSteerFactor;
            outputDrift = Mathf.Abs(targetOutputSteer) > 0.8f;
        }
        else
        {
            // While avoiding, steering uses the raw ratio × 1.2 without shaping, and outputDrift
            // keeps its last value.
            targetOutputSteer = ((relWayPoint.x / relWayPoint.magnitude) * 1.2f);
        }
    }

    private void CalcTrackCurviness()
    {
        var maxAngle = 5f;
        var minFactor = 0.3f;
        var point = path[racerData.pointIndex]; // get current track point
        trackAngle = Vector3Helper.AngleSigned(point.forward, currentPathPoint.forward, Vector3.up);

        var resultAngle = Mathf.Clamp(trackAngle, -maxAngle, maxAngle);

        // Signed yaw is clamped to ±5° and mapped linearly onto 0.3–1: 0° gives 0.3, 2.5° gives
        // 0.65, 5° or more gives 1.
        trackCurvinessFactor = Mathf.Abs(resultAngle) / maxAngle * (1f - minFactor) + minFactor;
    }

    private void RefreshMainWaypoint()
    {
        float distanceBetweenWayPoints = (nextPathPoint.position - currentPathPoint.position).magnitude;
        float carDistFromCurrentWayPoint = (currentPathPoint.position - car.transform.position).magnitude;

        // With d the car's distance to the current point and D the point spacing, the waypoint
        // sits at the next point when d ≤ D, at the current point when d ≥ 2D, and halfway at d =
        // 1.5D.
        float multiplier = 1f - Mathf.Clamp01((carDistFromCurrentWayPoint - distanceBetweenWayPoints) / distanceBetweenWayPoints);

        mainWayPoint.position = Vector3.Lerp(currentPathPoint.position, nextPathPoint.position, multiplier);
        mainWayPoint.rotation = Quaternion.Slerp(currentPathPoint.rotation, nextPathPoint.rotation, multiplier);
    }

    private void ChangeLane()
    {
        // AIManager releases the old lane and occupies the new one; the first call, with a null
        // lane, gets the racer's starting lane.
        currentLane = AIManager.instance.OccupyRandomLane(currentLane, car.id);
        targetSteerAiOffset = currentLane.offset;
    }

    private void SetMaxSpeed(float newMaxSpeed)
    {
        dt.SetForcedSpeedLimit(newMaxSpeed);
    }

    private void RefreshCurrentPathPoint()
    {
        // The target is two points ahead of the racer; past the end it restarts at index 2, not 0,
        // so with 10 points and the racer at 8 it becomes 2.
        currentPathIndex = racerData.pointIndex + pathPointOffset;
        if (currentPathIndex >= path.Length)
        {
            currentPathIndex = pathPointOffset;
        }

        currentPathPoint = path[currentPathIndex];
    }

    private void RefreshNextPathPoint()
    {
        // The next point wraps to 0 after the last index.
        nextPathIndex = currentPathIndex + 1;
        if (nextPathIndex >= path.Length)
        {
            nextPathIndex = 0;
        }

        nextPathPoint = path[nextPathIndex];
    }

    private void RefreshPathPoints()
    {
        RefreshCurrentPathPoint();
        RefreshNextPathPoint();
    }

    public void ForcePointRefresh()
    {
        RefreshPathPoints();
    }

    private void OnDestroy()
    {
        // Removing a handler that is not subscribed does nothing in C#; the helper waypoints would
        // otherwise stay in the scene.
        GameController.RaceStartedEvent -= RaceStarted;
        if (mainWayPoint)
            Destroy(mainWayPoint.gameObject);
        if (steerWayPoint)
            Destroy(steerWayPoint.gameObject);
    }

    private int Sign(float val)
    {
        return (val > 0.0f) ? 1 : ((val < 0.0f) ? -1 : 0);
    }
}
