/*
 * Runs startup in two stages, each guarded by a static flag so repeated calls do nothing. Init
 * loads options and player data, then starts ads, store and rater. LateInit spawns the sound
 * manager, the app-state dispatcher and notifications, then initializes data.
 */
using UnityEngine;
using MIVEFEN.MoPubLib;
using MIVEFEN.Rater.Standard;

public static class Global {
    static bool initialized;
    static bool lateInitialized;

    public static void Init(){
        if (!initialized) {
            EscapeButtonHandler.Init ();

            Options.Load ();
            PlayerData.Load ();

            AdManager.Instance.Init ();

            StoreManager.Init();
            StandardRater.Instance.Init ();

            initialized = true;
        }
    }

    public static void LateInit() {
        if (!lateInitialized) {
            SFXManager.Create ();
            // The dispatcher is created before Notifications.Init subscribes to its events, so the
            // pause and resume reminders are live from the start.
            AppStateEventDispatcher.Create ();
            Notifications.Instance.Init ();
            DataManager.Init ();

            lateInitialized = true;
        }
    }
}
