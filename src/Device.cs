using UnityEngine;

public static class Device
{
    public static bool CanTilt()
    {
        return SystemInfo.supportsAccelerometer;
    }

    public static bool IsConnected()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static float ScreenAspectRaw { get { return (float)Screen.width / Screen.height; } }

    /// <summary>
    /// Half the width of the UI in world units: the UI camera shows one unit above and below the
    /// centre.
    /// </summary>
    public static float UIRange { get { return ScreenAspectRaw; } }
}
