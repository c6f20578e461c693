/*
 * Splits one view across a near camera and a far camera that share field of view and enabled
 * state, with the far camera rendering into a render texture that the blitter also holds. On Start
 * the texture is rebuilt at its existing width and at a height matched to the screen aspect.
 */
using UnityEngine;

public class CompositeCamera : MonoBehaviour, ICamera
{
    [SerializeField] private Camera nearCam;
    [SerializeField] private Camera farCam;
    [SerializeField] private RTBlitter blitter;
    private float farCamDistanceOffset = 0.4f;
    private int currentRTWidth;
    private int currentRTHeight;
    
    /// <summary>
    /// The far camera starts 0.4 before the near camera ends, so the two depth ranges overlap
    /// slightly.
    /// </summary>
    public float nearDistance { get { return nearCam.farClipPlane; } set { nearCam.farClipPlane = value; farCam.nearClipPlane = value - farCamDistanceOffset; } }
    public float farDistance { get { return farCam.farClipPlane; } set { farCam.farClipPlane = value; } }
    public FilterMode RTFilterMode { get { return RT.filterMode; } set { RT.filterMode = value; } }
    public RenderTexture RT { get { return farCam.targetTexture; } set { farCam.targetTexture = value; blitter.rt = value; } }
    public int RTWidth { get { return RT.width; } }
    public int RTHeight { get { return RT.height; } }
    public float fieldOfView { get { return nearCam.fieldOfView; } set { nearCam.fieldOfView = value; farCam.fieldOfView = value; } }
    public bool camEnabled { get { return nearCam.enabled; } set { nearCam.enabled = value; farCam.enabled = value; } }
    
    void Start()
    {
        currentRTWidth = RTWidth;
        currentRTHeight = RTHeight;
        // A width of 640 with an aspect of 1.6 gives a height of 400.
        currentRTHeight = Mathf.RoundToInt(currentRTWidth / Device.ScreenAspectRaw);
        RefreshRT();
    }
    
    void RefreshRT()
    {
        RenderTexture rt = new RenderTexture(currentRTWidth, currentRTHeight, RT.depth);
        rt.name = "RT" + currentRTWidth + "x" + currentRTHeight;
        // This is read before RT is reassigned, so the previous texture's filter mode carries
        // over.
        rt.filterMode = RTFilterMode;
        RT = rt;
    }
}
