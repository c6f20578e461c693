/*
 * Marks where a moving object starts; TrackController reads its position and direction flag.
 */
using UnityEngine;

public class TrackMovingObjectPlacement : MonoBehaviour
{
    public bool forward;
}
