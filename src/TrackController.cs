/*
 * Tracks each racer's progress around an ordered ring of path points and turns it into lap counts,
 * lap times and race positions. Init reads RaceData.current and builds the point ring, rotated so
 * the start is index 0 and optionally reversed. It also spawns bonuses, checkpoints, elimination
 * control and moving objects where the map calls for them. SetupCars must then fill racerDatas
 * before Update can track progress. Each frame Update moves a racer's pointIndex by at most one
 * step, which drives LapFinished and the lap bookkeeping in RacerData, and every fifth frame a
 * sort assigns currentPosition; racer 0 is the one whose progress drives the player HUD calls.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;


public class TrackController : MonoBehaviour
{
    /// <summary>
    /// Set in Init rather than Awake, so it is only valid after Init has run.
    /// </summary>
    public static TrackController instance;

    public TrackStartingLocations startLocations;
    /// <summary>
    /// Indexed in car order from SetupCars; element 0 is the racer whose wrong-way, best-lap and
    /// finish checks reach the player HUD.
    /// </summary>
    public TrackController.RacerData[] racerDatas;

    private LapDisplay lapDisplay;
    private TimeDisplay timeDisplay;
    private PositionDisplay positionDisplay;

    public bool useDebugPoints;
    /// <summary>
    /// With useDebugPoints set these serialized points are used as they stand; otherwise InitPoints
    /// replaces them with the chosen path variant. After InitPoints index 0 is the start and each
    /// point faces the next.
    /// </summary>
    public Transform[] points;

    private int pointCount;

    private bool isLoop;

    /// <summary>
    /// False when the ring has three points or fewer; then Update skips progress tracking, moving
    /// objects are not spawned, the track length keeps its default and CanReset returns false.
    /// </summary>
    protected bool positionUpdateEnabled;
    private PositionResolverData[] positionResolveDatas;
    /// <summary>
    /// Counts the player's backward point steps since the last forward step; see
    /// AddPlayerWrongWayPoint.
    /// </summary>
    private int wrongWayPointNum;
    /// <summary>
    /// Frame countdown; positions are re-sorted when it reaches zero, which happens on every fifth
    /// Update.
    /// </summary>
    private int positionUpdateFrame = 5;
    /// <summary>
    /// Stays 1000 unless EstimateTrackLength measures the ring; feeds estimated finishing times and
    /// GetApproximateRacerDistance.
    /// </summary>
    private float estimatedTrackLength = 1000f;

    public int racerCount;
    public int lapCount;

    public TrackPaths paths;

    public int endPoint = -1;

    private CheckpointSet checkpointSet;

    private bool positionsCountUpwards;

    //elimination variables
    private bool isElimination;

    private bool reverse;
    public bool Reverse {
        get { return reverse; }
    }

    private TrackStartSet startSet;

    /// <summary>
    /// Thresholds on wrongWayPointNum; Init lowers the reset threshold to 1 for checkpoint races.
    /// </summary>
    private int pointsWrongForReset = 10;
    private int pointsWrongForDisplay = 1;

    /// <summary>
    /// Starts as lapCount * pointCount; in elimination races UpdatePositions raises it to the
    /// furthest racer's totalPointIndex.
    /// </summary>
    public int totalRacePoints;

    public RaceType raceType;

    private bool movingObjectsEnabled;


    /// <summary>
    /// Puts all child rigidbodies to sleep and subscribes to the race start event; OnDestroy
    /// removes the handler so the static event keeps no reference to a destroyed controller.
    /// </summary>
    void Awake()
    {
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in rigidbodies)
        {
            rb.Sleep();
        }
        

        GameController.RaceStartedEvent += RaceStarted;
    }

    void OnDestroy()
    {
        GameController.RaceStartedEvent -= RaceStarted;
    }

    public virtual void Init()
    {
        instance = this;

        RaceData raceData = RaceData.current;

        MapData mapData = raceData.map;
        lapCount = mapData.laps;
        reverse = mapData.isReverse;

        raceType = raceData.raceType;
        racerCount = raceData.RacerCount;
        racerDatas = new RacerData[racerCount];

        positionResolveDatas = new PositionResolverData[racerCount];

        for (int p = 0; p < racerCount; p++)
        {
            positionResolveDatas[p] = new PositionResolverData();
        }

        // SpawnStartSet must run before InitPoints, because FindStartIndex reads startSet to
        // choose which point becomes index 0.
        SpawnBonuses(mapData);
        SpawnStartSet(mapData);

        startLocations.Init(racerCount);

        InitPoints(mapData.pathVariant);

        if (raceType == RaceType.Checkpoints)
        {
            InitCheckpoints(mapData.checkpointsPrefabName, mapData.checkpointTimeout);
            // With a reset threshold of 1 the second backward step clears the counter before it
            // can pass pointsWrongForDisplay, so in checkpoint races AddPlayerWrongWayPoint never
            // reaches ShowWrongWay.
            pointsWrongForReset = 1;
        }

        positionsCountUpwards = raceData.ArePositionsCountedUpwards();

        isElimination = raceType == RaceType.Elimination;
        if (isElimination)
        {
            CreationHelper.SpawnScriptInstance<EliminationControl>(transform);
        }

        // Needs the reordered points and pointCount, so it must follow InitPoints.
        EstimateTrackLength();

        if (movingObjectsEnabled && mapData.HasMovingObjects())
        {
            SpawnMovingObjects(mapData.movingObjectSetPrefabName);
        }

        // Computed last because pointCount is only set by InitPoints; 3 laps of 50 points give
        // 150.
        totalRacePoints = lapCount * pointCount;
    }

    private void InitPoints(int pathVariant)
    {
        if (!useDebugPoints)
        {
            paths.Setup(pathVariant);
            points = paths.GetPoints();
        }
        else
        {
            paths.Disable();
        }

        // The start index is found in the array before reordering; ReorderPoints then rotates that
        // point to index 0.
        int startPoint = FindStartIndex();

        positionUpdateEnabled = points.Length > 3;

        if (positionUpdateEnabled)
        {
            ReorderPoints(reverse, startPoint);
        }

        // Taken after reordering, which leaves the length unchanged.
        pointCount = points.Length;
    }

    private void SpawnStartSet(MapData mapData)
    {
        if (mapData.HasStartSet())
        {
            startSet = TrackStartSet.Create(mapData.startSetPrefabName);
        }
    }

    private int FindStartIndex()
    {
        if (startSet != null)
        {
            return GetNearestPointIndex(startSet.startPoint.position);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Rotates the ring so startPoint comes first, walking backwards when reverse is set; for 5
    /// points and startPoint 2, forward gives 2,3,4,0,1 and reverse gives 2,1,0,4,3.
    /// </summary>
    private void ReorderPoints(bool reverse, int startPoint)
    {
        Transform[] newPoints = new Transform[points.Length];
        startPoint = Mathf.Clamp(startPoint, 0, points.Length - 1);

        int newPointNum = 0;

        if (reverse)
        {
            for (int i = startPoint; i >= 0; i--)
            {
                newPoints[newPointNum++] = points[i];
            }
            for (int i = points.Length - 1; i > startPoint; i--)
            {
                newPoints[newPointNum++] = points[i];
            }
        }
        else
        {
            for (int i = startPoint; i < points.Length; i++)
            {
                newPoints[newPointNum++] = points[i];
            }
            for (int i = 0; i < startPoint; i++)
            {
                newPoints[newPointNum++] = points[i];
            }
        }

        points = newPoints;

        // Each point is turned toward the next and the last toward the first, so a point's yaw is
        // the driving direction; GetTrackAngleForPlayer and the moving objects rely on these
        // rotations.
        for (int i = 0; i < points.Length - 1; i++)
        {
            points[i].LookAt(points[i + 1]);
        }
        points[points.Length - 1].LookAt(points[0], Vector3.up);

        Transform startPointTransform = startLocations.transform;

        // The start-location object is dropped onto whatever the ray down from point 0 hits,
        // lifted 0.1 along the surface normal and given point 0's rotation; with no hit it copies
        // point 0 unchanged.
        RaycastHit hit;
        if (Physics.Raycast(points[0].position, -points[0].up, out hit))
        {
            startPointTransform.position = hit.point + hit.normal * 0.1f;
            startPointTransform.rotation = points[0].rotation;
        }
        else
        {
            startPointTransform.CopyPosRotFrom(points[0]);
        }
    }

    private void InitCheckpoints(string checkpointPrefabName, float checkpointTimeout)
    {
        checkpointSet = CreationHelper.Spawn<CheckpointSet>("TrackLayouts/Checkpoints/" + checkpointPrefabName, Vector3.zero);
        checkpointSet.Init(checkpointTimeout);
    }

    /// <summary>
    /// Sums the segment lengths around the closed ring, last point back to first included, then
    /// scales by 1.6; segments totalling 800 give 1280.
    /// </summary>
    private void EstimateTrackLength()
    {
        if (positionUpdateEnabled)
        {
            estimatedTrackLength = 0;
            for (int i = 0; i < pointCount - 1; i++)
            {
                estimatedTrackLength += Vector3.Distance(points[i].position, points[i + 1].position);
            }
            estimatedTrackLength += Vector3.Distance(points[pointCount - 1].position, points[0].position);
            estimatedTrackLength *= 1.6f;
        }
    }

    private void SpawnBonuses(MapData mapData)
    {
        if (mapData.HasBonuses())
        {
            TrackBonusSet.Create(racerCount, mapData.bonusSet);
        }
    }

    /// <summary>
    /// Each placement in the set spawns one moving object that starts at the track point nearest
    /// the placement and drives in the placement's direction.
    /// </summary>
    private void SpawnMovingObjects(string setPrefabName)
    {
        if (positionUpdateEnabled)
        {
            TrackMovingObjectSet movingObjectSet = TrackMovingObjectSet.Create(setPrefabName);
            for (int i = 0; i < movingObjectSet.Count; i++)
            {
                TrackMovingObjectPlacement movingObjectPlacement = movingObjectSet[i];
                TrackMovingObject.Create(points, GetNearestPointIndex(movingObjectPlacement.transform.position), movingObjectPlacement.forward);
            }
        }
    }

    /// <summary>
    /// Car i takes start slot cars.Length - 1 - i, so with four cars car 0 gets slot 3 and car 3
    /// gets slot 0. racerDatas[i] keeps car i's transform, which UpdatePositions reads every frame.
    /// </summary>
    public virtual void SetupCars(Car[] cars)
    {
        RaceData raceData = RaceData.current;

        for (int i = 0; i < cars.Length; i++)
        {
            RacerData rd = new RacerData(cars[i].id, lapCount);
            racerDatas[i] = rd;

            rd.pointIndex = 0;
            Transform startPosRot = startLocations.points[cars.Length - 1 - i];
            cars[i].transform.CopyPosRotFrom(startPosRot);
            
            rd.transform = cars[i].transform;
            cars[i].LoadParams(raceData.GetParamsForRacer(i));
        }
    }

    /// <summary>
    /// Forwards the event only when Init spawned a checkpoint set.
    /// </summary>
    private void RaceStarted()
    {
        if (IsCheckpointRace())
        {
            checkpointSet.RaceStarted();
        }
    }

    void Update()
    {
        if (positionUpdateEnabled)
        {
            UpdatePositions();
        }
    }

    private void UpdatePositions()
    {
        // Once every five calls the counter hits zero, marking a ranking pass, and is refilled.
        positionUpdateFrame--;
        bool finalPassThisFrame = positionUpdateFrame <= 0;

        if (positionUpdateFrame <= 0)
        {
            positionUpdateFrame = 5;
        }

        // pointIndex is the point a racer is heading for. It is compared with that point's two
        // ring neighbours: if the following point is closer the racer advances one step, otherwise
        // if the preceding one is closer it steps back.
        for (int i = 0; i < racerCount; i++)
        {
            RacerData racerData = racerDatas[i];

            Vector3 position = racerData.transform.position;
            int pointIndex = racerData.pointIndex;

            float nextSqrDist = (points[pointIndex].position - position).sqrMagnitude;
            int prevPointNum = pointIndex > 0 ? pointIndex - 1 : pointCount - 1;
            float prevSqrDist = (points[prevPointNum].position - position).sqrMagnitude;
            int nextPointNum = (pointIndex < pointCount - 1) ? pointIndex + 1 : 0;
            float nextNextSqrDist = (points[nextPointNum].position - position).sqrMagnitude;

            // isNextPoint is tested first, so when both neighbours are nearer than the target the
            // racer advances.
            bool isCorrectPoint = nextSqrDist < nextNextSqrDist && nextSqrDist < prevSqrDist;
            bool isNextPoint = nextNextSqrDist < nextSqrDist;
            bool isPrevPoint = prevSqrDist < nextSqrDist;

            if (isCorrectPoint)
            {
                //nothing happens!
            }
            else if (isNextPoint)
            {
                if (i == 0)
                {
                    ResetPlayerWrongWayStatus();
                }

                // Wrapping from the last point to 0 counts as crossing the line and calls
                // LapFinished.
                if (pointIndex < pointCount - 1)
                {
                    pointIndex++;
                }
                else
                {
                    pointIndex = 0;
                    LapFinished(i, racerData);
                }
                racerData.pointIndex = pointIndex;
            }
            else if (isPrevPoint)
            {
                if (i == 0)
                {
                    AddPlayerWrongWayPoint();
                }

                // Stepping back past point 0 lowers CurrentLap; the setter limits how far below
                // the highest lap reached it can drop.
                if (pointIndex > 0)
                {
                    pointIndex--;
                }
                else
                {
                    pointIndex = pointCount - 1;
                    racerData.CurrentLap--;
                }
                racerData.pointIndex = pointIndex;
            }

            // With 50 points, lap 2 and pointIndex 10, totalPointIndex is 110.
            racerData.totalPointIndex = racerData.pointIndex + racerData.CurrentLap * pointCount;

            if (isElimination && racerData.totalPointIndex > totalRacePoints)
            {
                totalRacePoints = racerData.totalPointIndex;
            }
            CalcDistanceFromPath(racerData);
        }
        // Racers are ranked by totalPointIndex, ties broken by squared distance to the point after
        // pointIndex; after sorting, the array index becomes currentPosition, so 0 is the leader.
        if (finalPassThisFrame)
        {
            for (int i = 0; i < racerCount; i++)
            {
                RacerData racerData = racerDatas[i];
                int pointIndex = racerData.pointIndex;
                Vector3 position = racerData.transform.position;

                int nextPointNum = (pointIndex < pointCount - 1) ? pointIndex + 1 : 0;
                float nextSqrDist = (points[nextPointNum].position - position).sqrMagnitude;

                positionResolveDatas[i].distance = nextSqrDist;
                positionResolveDatas[i].racerIndex = i;
                positionResolveDatas[i].point = racerData.totalPointIndex;
            }

            Array.Sort(positionResolveDatas);

            for (int i = 0; i < positionResolveDatas.Length; i++)
            {
                racerDatas[positionResolveDatas[i].racerIndex].currentPosition = i;
            }
        }
	}

    /// <summary>
    /// With the default thresholds the warning shows from the second consecutive backward step, and
    /// the counter drops back to 0 after the eleventh without hiding it; the next forward step
    /// clears both through ResetPlayerWrongWayStatus.
    /// </summary>
    private void AddPlayerWrongWayPoint()
    {
        ++wrongWayPointNum;

        if (wrongWayPointNum > pointsWrongForReset)
        {
            wrongWayPointNum = 0;
        }
        else if (wrongWayPointNum > pointsWrongForDisplay)
        {
            ShowWrongWay();
        }
    }

    private void ResetPlayerWrongWayStatus()
    {
        wrongWayPointNum = 0;
        HideWrongWay();
    }

    /// <summary>
    /// Picks the segment on the side of the closer neighbour of pointIndex and measures the racer
    /// against it in the XZ plane, ignoring height; offsetFromPath is the negated distance when
    /// IsPointLeft reports the racer on the left.
    /// </summary>
    private void CalcDistanceFromPath(RacerData racerData)
    {
        int pointIndex = racerData.pointIndex;
        Vector3 position = racerData.transform.position;

        int prevPointNum = pointIndex > 0 ? pointIndex - 1 : pointCount - 1;
        float prevSqrDist = (points[prevPointNum].position - position).sqrMagnitude;
        int nextPointNum = (pointIndex < pointCount - 1) ? pointIndex + 1 : 0;
        float nextSqrDist = (points[nextPointNum].position - position).sqrMagnitude;

        bool isMoving2Points = nextSqrDist < prevSqrDist;
        Transform p1, p2;
        if (isMoving2Points)
        {
            p1 = points[pointIndex];
            p2 = points[nextPointNum];
        }
        else
        {
            p1 = points[prevPointNum];
            p2 = points[pointIndex];
        }
        Vector2 point1pos = new Vector2(p1.position.x, p1.position.z);
        Vector2 point2pos = new Vector2(p2.position.x, p2.position.z);
        Vector2 playerPos = new Vector2(position.x, position.z);

        racerData.distanceFromPath = Vector2Helper.DistanceFromLine(point1pos, point2pos, playerPos);
        racerData.offsetFromPath = Vector2Helper.IsPointLeft(point1pos, point2pos, playerPos) ? -racerData.distanceFromPath : racerData.distanceFromPath;
    }

    /// <summary>
    /// A lap time is only stored when the racer reaches NextLap for the first time; after backing
    /// over the line and crossing again, CurrentLap rises but CurrentLap + 1 no longer equals
    /// NextLap, so nothing is stored twice. Reaching lapCount reports the finish to GameController.
    /// </summary>
    private void LapFinished(int racerID, RacerData racerData)
    {
        if (!racerData.finished)
        {
            if (racerData.CurrentLap + 1 == racerData.NextLap)
            {
                CalcLapTime(racerData, racerID == 0);
            }
            racerData.CurrentLap++;
            if (racerData.CurrentLap >= lapCount)
            {
                RaceFinishedByRacer(racerID);
            }
        }
    }

    /// <summary>
    /// Reports the sum of lapTimes; finished itself is set only through SetRacerFinished.
    /// </summary>
    public void RaceFinishedByRacer(int racerID)
    {
        RacerData racerData = racerDatas[racerID];
        GameController.instance.RacerFinished(racerID, racerData.GetTotalTime());
    }

    public void EliminateLastRacer()
    {
        int lastRacerID = GetLastRacerID();

        GameController.instance.RacerEliminated(lastRacerID);
    }

    public void SetRacerFinished(int racerId)
    {
        racerDatas[racerId].finished = true;
    }

    /// <summary>
    /// Gives each unfinished racer a result in turn. In elimination races the player is cancelled
    /// first, taking the next position ahead of the AI racers; otherwise the AI racers get
    /// estimated times and positions first and the player is cancelled last.
    /// </summary>
    public void ForceFinishRace()
    {
        if (isElimination && !racerDatas[0].finished)
        {
            RaceData.current.SetCancelled(0, GetNextFinishPosition());

            racerDatas[0].finished = true;
        }
        for (int i = 1; i < racerCount; i++)
        {
            if (!racerDatas[i].finished)
            {
                EstimateCompletionTimeForRacer(i);

                RaceData.current.SetResult(i, GetNextFinishPosition(), racerDatas[i].GetTotalTime());

                racerDatas[i].finished = true;
            }
        }
        if (!isElimination && !racerDatas[0].finished)
        {
            RaceData.current.SetCancelled(0, GetNextFinishPosition());

            racerDatas[0].finished = true;
        }
    }

    /// <summary>
    /// Counts finished racers from one end of the range: with 4 racers and 1 finished it returns 1
    /// when positions count upwards and 2 otherwise.
    /// </summary>
    public int GetNextFinishPosition()
    {
        int pos = positionsCountUpwards ? 0 : racerCount - 1;

        for (int i = 0; i < racerCount; i++)
        {
            if (racerDatas[i].finished)
            {
                pos += positionsCountUpwards ? 1 : -1;
            }
        }

        return pos;
    }

    /// <summary>
    /// With 4 racers and 1 finished this returns 2.
    /// </summary>
    public int GetLastFinishPosition()
    {
        return racerCount - FinishedRacerCount() - 1;
    }

    public int FinishedRacerCount()
    {
        int finishedCount = 0;
        for (int i = 0; i < racerCount; i++)
        {
            if (racerDatas[i].finished)
            {
                finishedCount++;
            }
        }
        return finishedCount;
    }

    /// <summary>
    /// In elimination races only lapTimes[0] is set, to 30 per finished racer. Otherwise the racer
    /// lands 1 to 5 behind the slowest finished racer, or, when nobody has finished, gets
    /// estimatedTrackLength / 40 per lap, scaled by the AI skill modifier if an AICar is present;
    /// the default 1000 over 3 laps gives 25 per lap and 75 in total.
    /// </summary>
    public void EstimateCompletionTimeForRacer(int racerID)
    {
        RacerData racerData = racerDatas[racerID];
        if (isElimination)
        {
            racerData.lapTimes[0] = 30 * FinishedRacerCount();
        }
        else
        {
            float worstRacerTime = GetWorstRacerTime();
            if (worstRacerTime > 0)
            {
                racerData.SetTotalTime(worstRacerTime + Random.Range(1f, 5f));
            }
            else
            {
                float trackMeterPerSec = 40f;

                AICar aiDriver = racerData.transform.GetComponent<AICar>();
                if (aiDriver)
                {
                    trackMeterPerSec *= aiDriver.aiSkillModifierBase;
                }
				
                float estimatedTimePerLap = estimatedTrackLength / trackMeterPerSec;
				
                float estimatedTime = estimatedTimePerLap * lapCount;
                racerData.SetTotalTime(estimatedTime);
            }
        }
    }

    /// <summary>
    /// totalPointIndex 75 on a 50-point ring with an estimate of 1600 gives 2400.
    /// </summary>
    public float GetApproximateRacerDistance(int racerID)
    {
        return (float)racerDatas[racerID].totalPointIndex / pointCount * estimatedTrackLength;
    }

    /// <summary>
    /// Relies on ReorderPoints having turned each point toward the next.
    /// </summary>
    public float GetTrackAngleForPlayer()
    {
        return points[racerDatas[0].pointIndex].eulerAngles.y;
    }

    /// <summary>
    /// Linear scan by squared distance; on a tie the earlier point is kept.
    /// </summary>
    public virtual Transform GetNearestPoint(Vector3 position)
    {
        Transform point = points[0];
        float nearestDistance = float.MaxValue;
        foreach (Transform thisPoint in points)
        {
            float distance = Vector3.SqrMagnitude(position - thisPoint.position);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                point = thisPoint;
            }
        }
        return point;
    }

    /// <summary>
    /// Returns the point three (plus offset) past the nearest one, wrapping by a single subtraction
    /// of pointCount; with 50 points, nearest 48 and offset 0 it returns point 1.
    /// </summary>
    public Transform GetNearestResetPoint(Vector3 position,int offset=0)
    {
        int index = GetNearestPointIndex(position);
        index += 3 + offset;
        if (index >= pointCount)
        {
            index -= pointCount;
        }
        return points[index];
    }

    /// <summary>
    /// Returns 0 for an empty array; on a tie the lowest index wins.
    /// </summary>
    public int GetNearestPointIndex(Vector3 position)
    {
        float nearestDistance = float.MaxValue;
        int index = 0;
        for (int i = 0; i < points.Length; i++)
        {
            float distance = Vector3.SqrMagnitude(position - points[i].position);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                index = i;
            }
        }
        return index;
    }

    public bool CanReset()
    {
        return positionUpdateEnabled;
    }

    /// <summary>
    /// Moves the car to the point of the racer one position ahead. When that index is below the
    /// car's own, the jump counts as crossing the line and goes through LapFinished. Nothing
    /// happens when no such racer is found.
    /// </summary>
    public void SuperReset(Car car)
    {
        int nextPointNum = GetNextPlayerPointIndex(car.id);
        if (nextPointNum != -1)
        {
            Transform nextPoint = points[nextPointNum];
            if (racerDatas[car.id].pointIndex > nextPointNum)
            {
                LapFinished(car.id, racerDatas[car.id]);
            }
            racerDatas[car.id].pointIndex = nextPointNum;
            car.Reset(nextPoint, true, true);
        }
    }

    /// <summary>
    /// Returns -1 for the leader, or when the racer directly ahead has finished or is not found.
    /// </summary>
    public int GetNextPlayerPointIndex(int racerID)
    {
        RacerData racerData = racerDatas[racerID];
        int nextPointNum = -1;

        if (racerData.currentPosition > 0)
        {
            for (int i = 0; i < racerCount; i++)
            {
                if (racerDatas[i].currentPosition == racerData.currentPosition - 1 && !racerDatas[i].finished)
                {
                    nextPointNum = racerDatas[i].pointIndex;
                    break;
                }
            }
        }

        return nextPointNum;
    }

    /// <summary>
    /// Positive when the racer is ahead of racer 0, measured in track points.
    /// </summary>
    public int GetPointDistanceFromPlayer(int racerID)
    {
        return racerDatas[racerID].totalPointIndex - racerDatas[0].totalPointIndex;
    }

    /// <summary>
    /// Returns the unfinished racer with the largest currentPosition; when every racer has finished
    /// it returns 0.
    /// </summary>
    public int GetLastRacerID()
    {
        int lastPosition = -1;
        int lastRacerID = 0;
        for (int i = 0; i < racerDatas.Length; i++)
        {
            if (lastPosition < racerDatas[i].currentPosition)
            {
                if (racerDatas[i].finished)
                {
                    continue;
                }
                else
                {
                    lastRacerID = i;
                    lastPosition = racerDatas[i].currentPosition;
                }
            }
        }
        return lastRacerID;
    }

    public bool IsCheckpointRace()
    {
        return checkpointSet != null;
    }

    /// <summary>
    /// Only valid in checkpoint races; checkpointSet is null otherwise.
    /// </summary>
    public int GetTotalCheckpoints()
    {
        return checkpointSet.CheckpointCount;
    }

    public bool ShouldShowLaps()
    {
        return raceType != RaceType.Checkpoints && raceType != RaceType.Elimination;
    }

    /// <summary>
    /// Looks up by car id rather than array index; returns null when no racer has that id.
    /// </summary>
    public RacerData GetRacerData(int id)
    {
        return Array.Find(racerDatas, rd => rd.id == id);
    }


    /// <summary>
    /// Returns -1 when nobody has finished, which EstimateCompletionTimeForRacer checks.
    /// </summary>
    public float GetWorstRacerTime()
    {
        float worstTime = -1;
        for (int i = 0; i < racerCount; i++)
        {
            if (racerDatas[i].finished)
            {
                float totalTime = racerDatas[i].GetTotalTime();

                if (totalTime > worstTime)
                {
                    worstTime = totalTime;
                }
            }
        }

        return worstTime;
    }

    public float GetBestLapTimeForRacer(int racerID = 0)
    {
        return racerDatas[racerID].bestLapTime;
    }

    public string GetBestLapTimeStringForRacer(int racerID = 0)
    {
        return Timer.FormatTime(GetBestLapTimeForRacer(racerID));
    }

    public float GetTotalTimeForRacer(int racerID = 0)
    {
        return racerDatas[racerID].GetTotalTime();
    }

    public string GetTotalTimeStringForRacer(int racerID = 0)
    {
        return Timer.FormatTime(GetTotalTimeForRacer(racerID));
    }

    //Calculate Racer lap time and best of his results
    private void CalcLapTime(RacerData racerData, bool isPlayer)
    {
        // The lap time is the time since lastLapTime, which starts at 0, and is stored at the
        // current lap's index. It is a best lap when no earlier lap is shorter: after 40 and 38, a
        // lap of 39 is not.
        if (racerData.CurrentLap >= 0 && racerData.CurrentLap < lapCount)
        {
            float lapTime = Timer.time - racerData.lastLapTime;
            racerData.lapTimes[racerData.CurrentLap] = lapTime;

            racerData.lastLapTime = Timer.time;
            bool isBestLap = true;
            for (int i = 0; i < racerData.CurrentLap && isBestLap; i++)
            {
                if (racerData.lapTimes[i] < lapTime)
                {
                    isBestLap = false;
                }
            }
            if (isBestLap)
            {
                racerData.bestLapTime = lapTime;
                if (isPlayer)
                {
                    UpdateBestLapTimeDisplayForPlayer(lapTime);
                }
            }
        }
    }

    public int GetCurrentPathVariant()
    {
        return paths.CurrentVariant;
    }


    protected virtual void ShowWrongWay()
    {
        PlayerHUD.instance.ShowWrongWay();
        PlayerHUD.instance.ToggleResetButton(true, ResetSourceID.Track);
    }

    private void HideWrongWay()
    {
        PlayerHUD.instance.HideWrongWay();
        PlayerHUD.instance.ToggleResetButton(false, ResetSourceID.Track);
    }

    public void UpdateBestLapTimeDisplayForPlayer(float time)
    {
        PlayerHUD.instance.BestLapAchieved(time);
    }

    public float GetRacerProgress(int racerID)
    {
        return (float)racerDatas[racerID].totalPointIndex / totalRacePoints;
    }

    public int GetRacerPointIndex(int racerID = 0)
    {
        return racerDatas[racerID].pointIndex;
    }

    public int GetRacerPosition(int racerID = 0)
    {
        return racerDatas[racerID].currentPosition;
    }

    public int GetRacerDisplayLap(int racerID = 0)
    {
        return racerDatas[racerID].displayLap;
    }

    /// <summary>
    /// True when the player's slowest and fastest stored lap times differ by less than 3; laps not
    /// yet recorded count as 0.
    /// </summary>
    public bool HasPlayerDoneEqualLaps()
    {
        float maxLap = Mathf.Max(racerDatas[0].lapTimes);
        float minLap = Mathf.Min(racerDatas[0].lapTimes);

        return maxLap - minLap < 3;
    }

    /// <summary>
    /// True when racer 1's total time exceeds racer 0's by more than 0 and less than 1.
    /// </summary>
    public bool HasPlayerBarelyWon()
    {
        float margin = racerDatas[1].GetTotalTime() - racerDatas[0].GetTotalTime();
        return margin > 0 && margin < 1;
    }

    /// <summary>
    /// Per-racer progress state; the CurrentLap setter keeps the lap bookkeeping consistent.
    /// </summary>
    [Serializable]
    public class RacerData
    {
        private readonly int lapCount;
        /// <summary>
        /// Lowest lap CurrentLap may drop to, always one below the highest lap reached.
        /// </summary>
        private int minLap = -1;
        /// <summary>
        /// First lap number not yet reached; LapFinished uses it to store each lap time once.
        /// </summary>
        private int nextLap = 1;

        public int id;
        public int currentPosition;
        private int currentLap;
        public int displayLap;
        public float[] lapTimes;

        public float lastLapTime; //for singleRace calc the last lap
        public float bestLapTime = -1;

        public int pointIndex;
        public int totalPointIndex;

        public Transform transform;

        public float distanceFromPath;
        public float offsetFromPath;

        public bool finished;

        /// <summary>
        /// Defaults to 3 laps.
        /// </summary>
        public RacerData()
        {
            lapTimes = new float[3];
            lapCount = 3;
        }

        public RacerData(int id, int lapCount)
        {
            lapTimes = new float[lapCount];
            this.lapCount = lapCount;
            this.id = id;
        }

        public RacerData(int lapCount)
        {
            lapTimes = new float[lapCount];
            this.lapCount = lapCount;
        }

        public int CurrentLap
        {
            get
            {
                return currentLap;
            }
            // With lapCount 3, going from 0 to 1 sets minLap 0, nextLap 2 and displayLap 1.
            // Setting 0 afterwards is allowed, -1 is clamped back to 0, and setting 1 again
            // changes neither nextLap nor displayLap; displayLap never exceeds lapCount.
            set
            {
                if (value > currentLap)
                {
                    minLap = value - 1;
                }
                if (value == nextLap)
                {
                    nextLap = value + 1;
                    displayLap = value <= lapCount ? value : lapCount;
                }
                currentLap = value;
                if (currentLap < minLap)
                {
                    currentLap = minLap;
                }
            }
        }

        public int NextLap
        {
            get
            {
                return nextLap;
            }
        }

        public float GetTotalTime()
        {
            float totalTime = 0;
            for (int i = 0; i < lapTimes.Length; i++)
            {
                totalTime += lapTimes[i];
            }
            return totalTime;
        }

        /// <summary>
        /// Splits the time evenly over all laps so GetTotalTime returns it again; 90 over 3 laps
        /// stores 30 each.
        /// </summary>
        public void SetTotalTime(float time)
        {
            for (int i = 0; i < lapTimes.Length; i++)
            {
                lapTimes[i] = time / lapTimes.Length;
            }
        }
    }


    /// <summary>
    /// One reusable entry per racer, refilled by each ranking pass in UpdatePositions.
    /// </summary>
    private class PositionResolverData : IComparable<PositionResolverData>
    {
        public int racerIndex;
        public int point;
        public float distance;

        public PositionResolverData()
        {

        }

        /// <summary>
        /// Sorts by point descending, then distance ascending; of two racers on point 60 at
        /// distances 4 and 9, the one at 4 ranks first.
        /// </summary>
        public int CompareTo(PositionResolverData other)
        {
            int compare = other.point.CompareTo(point);
            return compare != 0 ? compare : distance.CompareTo(other.distance);
        }

        public override string ToString()
        {
            return string.Format("[{0}] {1} | {2}", racerIndex, point, distance);
        }
    }
}
