/*
 * Spawns a start-position prefab from "TrackLayouts/StartPositions/" at the origin; its startPoint
 * decides which track point becomes first.
 */
using UnityEngine;

public class TrackStartSet : MonoBehaviour
{
    private const string startSetDirPath = "TrackLayouts/StartPositions/";
    public Transform startPoint;

    public static TrackStartSet Create(string prefabName)
    {
        return CreationHelper.Spawn<TrackStartSet>(startSetDirPath + prefabName, Vector3.zero);
    }
}
