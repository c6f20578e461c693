/*
 * Loads a prefab of moving-object placements from "TrackLayouts/MovingObjects/" at the origin and
 * exposes them by index and count; TrackController iterates them to spawn one moving object each.
 */
using UnityEngine;

public class TrackMovingObjectSet : MonoBehaviour
{
    private const string prefabDirPath = "TrackLayouts/MovingObjects/";

    public TrackMovingObjectPlacement[] movingObjectPlacements;

    public static TrackMovingObjectSet Create(string prefabName)
    {
        return CreationHelper.Spawn<TrackMovingObjectSet>(prefabDirPath + prefabName, Vector3.zero);
    }

    public TrackMovingObjectPlacement this[int i]
    {
        get
        {
            return movingObjectPlacements[i];
        }
    }

    public int Count
    {
        get
        {
            return movingObjectPlacements.Length;
        }
    }
}
