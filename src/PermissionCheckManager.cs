/*
 * On Awake it calls a Java plugin to request permissions. isOkayToContinue starts false and
 * becomes true only when something calls ShouldBeOkayToStartTheApplicationNow.
 */
using UnityEngine;

public class PermissionCheckManager : MonoBehaviour {


    static AndroidJavaClass javaClass;
    /// <summary>
    /// NonSerialized keeps the flag out of scene data, so it always starts false.
    /// </summary>
    [System.NonSerialized]
    public bool isOkayToContinue;

    void Awake()
    {
        javaClass = new AndroidJavaClass("com.syrivex.permissionplugin.UnityPlugin");
        javaClass.CallStatic("grantMeAllDangerousPermissions");
    }

    public void ShouldBeOkayToStartTheApplicationNow()
    {
        isOkayToContinue = true;
    }
}
