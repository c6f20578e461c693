/*
 * Drives a spawned prefab around the track's point ring, held 3 units to the side of each point
 * along its local x axis: positive when driving forward, negative otherwise. Create must call Init
 * before DriveFromPoint, since DriveFromPoint reads the points. Update then blends position and
 * rotation between the previous and current target points until OnCrash stops it.
 */
using UnityEngine;

public class TrackMovingObject : MonoBehaviour
{
    private Transform tf;
    public bool forward;
    public float speed;
    public int currentPointNum = 0;
    private int pointCount;
    private Transform[] points;

    private Vector3 targetPosition;
    private Vector3 lastTargetPosition;
    private Vector3 targetRotation;
    private Vector3 lastTargetRotation;

    private float changeDistance;
    private float offset = 3f;
    private float progress;
    private bool crashed;

    private void Awake()
    {
        tf = transform;
    }

    /// <summary>
    /// The integer overload of Random.Range excludes its upper bound, so variant is 0 or 1. The
    /// object spawns away from the origin and DriveFromPoint moves it at once.
    /// </summary>
    public static void Create(Transform[] points, int driveFromPoint, bool driveForward)
    {
        int variant = UnityEngine.Random.Range(0, 2);

        string prefabName = variant == 0 ? "Prefabs/Traffic/MovingObject1" : "Prefabs/Traffic/MovingObject2";
        TrackMovingObject movingObject = CreationHelper.Spawn<TrackMovingObject>(prefabName, Vector3.one * 100);
        movingObject.Init(points);
        movingObject.DriveFromPoint(driveFromPoint, driveForward);
    }

    public void Init(Transform[] points)
    {
        this.points = points;
        pointCount = points.Length;
    }

    public void DriveFromPoint(int pointNum, bool isForward)
    {
        currentPointNum = Mathf.Clamp(pointNum, 0, pointCount - 1);
        forward = isForward;
        Transform pt = points[currentPointNum];
        // The previous and current targets both become this point, and RefreshTarget below keeps
        // them equal, so the object stays at its start until progress first reaches 1.
        tf.position = lastTargetPosition = targetPosition = pt.TransformPoint(forward ? offset : -offset, 0, 0);
        tf.rotation = pt.rotation;
        lastTargetRotation = targetRotation = tf.eulerAngles;

        RefreshTarget();
    }

    void Update()
    {
        if (points == null)
        {
            return;
        }

        if (!crashed)
        {
            // progress counts segments, not distance: speed 0.5 takes 2 seconds per segment
            // whatever its length, and subtracting 1 keeps the overshoot.
            if (progress >= 1)
            {
                IncrementTargetPoint();
                RefreshTarget();
                progress--;
            }

            tf.position = Vector3.Lerp(lastTargetPosition, targetPosition, progress);
            tf.eulerAngles = RotLerp(lastTargetRotation, targetRotation, progress);
            progress += speed * Time.deltaTime;
        }
    }

    private void IncrementTargetPoint()
    {
        if (forward)
        {
            currentPointNum++;
            if (currentPointNum >= pointCount)
            {
                currentPointNum = 0;
            }
        }
        else
        {
            currentPointNum--;
            if (currentPointNum < 0)
            {
                currentPointNum = pointCount - 1;
            }
        }
    }

    private void RefreshTarget()
    {
        Transform pt = points[currentPointNum];
        lastTargetPosition = targetPosition;
        lastTargetRotation = targetRotation;
        targetPosition = pt.TransformPoint(forward ? offset : -offset, 0, 0);
        targetRotation = pt.eulerAngles;
    }

    /// <summary>
    /// After interpolation, forward-driving objects are turned 180 degrees in yaw.
    /// </summary>
    public Vector3 RotLerp(Vector3 oldRot, Vector3 newRot, float t)
    {
        float xRot = Mathf.LerpAngle(oldRot.x, newRot.x, t);
        float yRot = Mathf.LerpAngle(oldRot.y, newRot.y, t);
        float zRot = Mathf.LerpAngle(oldRot.z, newRot.z, t);
        Vector3 rot = new Vector3(xRot, yRot, zRot);
        if (forward)
        {
            rot.y += 180;
        }

        return rot;
    }

    /// <summary>
    /// Also disables the component, so Unity stops calling Update.
    /// </summary>
    public void OnCrash()
    {
        crashed = true;
        enabled = false;
    }
}
