using UnityEngine;

/// <summary>
/// The track's far background: it stays centred on the camera the player is looking through.
/// </summary>
public class TrackBGControl : MonoBehaviour
{
    public static TrackBGControl instance;

    Camera playerCamera;

    void Awake()
    {
        instance = this;
    }

    public void SetPlayerCamera(Camera camera)
    {
        playerCamera = camera;
    }

    void LateUpdate()
    {
        if (playerCamera)
            transform.position = playerCamera.transform.position;
    }
}
