using UnityEngine;

/// <summary>
/// Keeps the editor's scene view on the debugged car; here it follows the target's position.
/// </summary>
public class SceneViewCameraFollower : MonoBehaviour
{
    Transform target;

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    void LateUpdate()
    {
        if (target)
            transform.position = target.position;
    }
}
