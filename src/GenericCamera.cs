/*
 * Hands ICamera's field of view and enabled flag to the Camera on the same object, which is looked
 * up on first use and again whenever the cached one is missing.
 */
using UnityEngine;

/// <summary>
/// A single Camera seen through ICamera.
/// </summary>
public class GenericCamera : MonoBehaviour, ICamera
{
    Camera cam;

    Camera Cam
    {
        get
        {
            if (!cam)
                cam = GetComponent<Camera>();
            return cam;
        }
    }

    public float fieldOfView { get { return Cam.fieldOfView; } set { Cam.fieldOfView = value; } }
    public bool camEnabled { get { return Cam.enabled; } set { Cam.enabled = value; } }
}
