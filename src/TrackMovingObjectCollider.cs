/*
 * Passes crash notifications from this collider to its TrackMovingObject.
 */
using UnityEngine;

public class TrackMovingObjectCollider : MonoBehaviour
{
    public TrackMovingObject parent;

    public void Crash()
    {
        parent.OnCrash();
    }
}
