/*
 * Turns Unity's pause, focus and quit callbacks into five static events. Create spawns a single
 * instance under the persistent anchor to receive those callbacks. Subscribers attach to the
 * static events and need no reference to the instance.
 */
using System;
using UnityEngine;

public class AppStateEventDispatcher : MonoBehaviour
{
    public static event Action WillPause;
    public static event Action WillResume;
    public static event Action WillLoseFocus;
    public static event Action WillRegainFocus;
    public static event Action WillQuit;

    private static AppStateEventDispatcher instance;

    public static void Create()
    {
        // Returns early if an instance already exists, so a repeated Create cannot spawn a second
        // dispatcher that would raise every event twice.
        if (instance)
            return;

        instance = CreationHelper.SpawnScriptInstance<AppStateEventDispatcher>(PersistentAnchor.Get());
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // These events have no default handler, so each is null-checked before it is invoked.
            if (WillPause != null)
                WillPause();
        }
        else
        {
            if (WillResume != null)
                WillResume();
        }
    }

    void OnApplicationFocus(bool regainedFocus)
    {
        if (regainedFocus)
        {
            if (WillRegainFocus != null)
                WillRegainFocus();
        }
        else
        {
            if (WillLoseFocus != null)
                WillLoseFocus();
        }
    }

    void OnApplicationQuit()
    {
        if (WillQuit != null)
            WillQuit();
    }

    string GetTag()
    {
        return "[AppStateDispatcher] ";
    }
}
