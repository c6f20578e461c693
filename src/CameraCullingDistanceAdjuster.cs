/*
 * Assigns this camera's per-layer cull distances from the array, first replacing any entry below 1
 * with the far clip plane.
 */
using UnityEngine;

public class CameraCullingDistanceAdjuster : MonoBehaviour
{
    public float[] cullingDistances;

    private void Awake()
    {
        var cam = GetComponent<Camera>();
        for (int i = 0; i < cullingDistances.Length; i++)
        {
            if (cullingDistances[i] < 1)
            {
                cullingDistances[i] = cam.farClipPlane;
            }
        }

        cam.layerCullDistances = cullingDistances;
    }
}
