using UnityEngine;

/// <summary>
/// A top-down camera kept above its target.
/// </summary>
public class MinimapCam : MonoBehaviour
{
    public static MinimapCam instance;

    public float height = 100;
    Transform target;

    void Awake()
    {
        instance = this;
    }

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    void LateUpdate()
    {
        if (target)
            transform.position = target.position + Vector3.up * height;
    }
}
