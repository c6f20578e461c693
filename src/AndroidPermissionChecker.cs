/*
 * Asks a Java plugin class whether a permission is granted, creating the AndroidJavaClass on the
 * first call and reusing it after that.
 */
using UnityEngine;

public static class AndroidPermissionChecker
{
    static AndroidJavaClass javaClass;

    public static bool IsPermissionGranted(string permission)
    {
        if (javaClass == null)
        {
            javaClass = new AndroidJavaClass("com.syrivex.permissionchecker.PermissionChecker");
        }

        return javaClass.CallStatic<bool>("checkPermission", permission);
    }
}
