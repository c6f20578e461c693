using UnityEngine;

/// <summary>
/// Copies a render texture to the screen after the camera renders; holds the texture to copy.
/// </summary>
public class RTBlitter : MonoBehaviour
{
    public RenderTexture rt;
}
