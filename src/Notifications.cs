/*
 * Schedules local reminder notifications through the inherited notification base. On pause or
 * focus loss it schedules two one-off reminders at 17:00, one and two weeks ahead. On resume or
 * focus regain it clears them, with notifsSet tracking whether reminders are currently set. IDs
 * come from currentNotifId, which ClearAll resets to zero. Instance spawns the component lazily
 * under the persistent anchor, but not after quit has started.
 */
using UnityEngine;
using MIVEFEN.Notifications.Internal;
using System;

public class Notifications : NotificationsBase<Notifications> {

    const string iOSAskedForNotifsPrefsKey = "iOSAskedForNotifs";
    static bool willQuit = false;

    static Notifications instance;
    public static Notifications Instance {
        get {
            // Once willQuit is set, Instance no longer creates a new object during shutdown and
            // can return null.
            if (instance == null && !willQuit) {
                instance = CreationHelper.SpawnScriptInstance<Notifications >(PersistentAnchor.Get());
            }
            return instance;
        }
    }

    int currentNotifId = 0;
    bool notifsSet = false;
    readonly string AndroidStatusString = "It's been a while";

    public void Init(){
        InitInternal ();

        // Clearing on Init resets the ID counter and removes pending notifications, so the run
        // starts from id 0.
        ClearAll ();

        RegisterForAppStateEvents ();
    }

    public bool AskedForNotifs {
        get {
            // GetInt returns 0 for a missing key, so this reads false until it has been set.
            return PlayerPrefs.GetInt(iOSAskedForNotifsPrefsKey) == 1;
        }
        set {
            PlayerPrefs.SetInt(iOSAskedForNotifsPrefsKey, value ? 1 : 0);
        }
    }

    public void AskForNotifs() {
        if (!AskedForNotifs) {
            AskedForNotifs = true;

            SetReminderNotifs ();
            // Setting the flag here stops the next OnPause from scheduling a duplicate pair.
            notifsSet = true;
        }
    }

    void RegisterForAppStateEvents(){
        AppStateEventDispatcher.WillLoseFocus += OnPause;
        AppStateEventDispatcher .WillRegainFocus += OnResume;
        AppStateEventDispatcher.WillPause += OnPause;
        AppStateEventDispatcher .WillResume += OnResume;
        AppStateEventDispatcher.WillQuit += OnWillQuit;
    }

    public void ClearAll() {
        currentNotifId = 0;

        RemoveAll(true);
    }

    void SetReminderNotifs(){

        string title = "Long time no see!";
        string message = "Come back and race on awesome real asphalt tracks!";

        int hour = 17;

        DateTime date = DateTime.Now.AddDays (7);
        // Moves the date to 17:00 on the same day by adding the gap from the current time of day.
        // For example, Monday 09:30 plus 7 days plus 7h30m gives the next Monday at 17:00; at
        // 20:00 the gap is -3h, which also lands on 17:00.
        date = date.Add (new TimeSpan(hour, 0, 0) - date.TimeOfDay);

        CreateNotification (date, title, message);
        // The second reminder falls exactly one week after the first.
        CreateNotification (date.AddDays (7), title, message);
    }

    void SetStandardReminderNotifs(){
        string title = "Opponents are waiting for You";
        string message = "Start your Engine and Race!";

        int hour = 17;

        var dayList = new DayOfWeek[4] {
            DayOfWeek.Wednesday,
            DayOfWeek.Friday,
            DayOfWeek.Saturday,
            DayOfWeek.Sunday
        };

        foreach (DayOfWeek day in dayList) {
            var date = NearestDay (day, hour);
            TimeSpan timeToNotif = date - DateTime.Now;

            // Dates less than 4 hours away, or already past today, are pushed one week later. For
            // example, on Wednesday at 15:00 the Wednesday slot is 2 hours off, so it moves to
            // next Wednesday.
            if (timeToNotif.TotalHours < 4) {
                date = date.AddDays (7);
            }

            // Each weekday gets its own ID, so the four weekly repeats don't overwrite each other.
            CreateRepeatingNotification (date, title, message, currentNotifId++);
        }
    }

    public void CreateNotification(DateTime date, string title, string message) {
        CreateNotification (date, title, message, currentNotifId++);
    }

    public void CreateNotification(DateTime date, string title, string message, int id) {

        var notif = new Notification(
            id: id, 
            iosIdentifier: string.Empty,
            date: date, 
            repeatTime: 0L, 
            androidStatusString: AndroidStatusString, 
            androidTitle: title,
            androidMessage: message, 
            playSound: true, 
            bundleValue: null);

        SetNotification (notif);
    }

    void CreateRepeatingNotification(DateTime date, string title, string message, int id = 0)
    {

        var notif = new Notification(
            id: id,
            iosIdentifier: string.Empty,
            date: date,
            repeatTime: 7 * TimeSpan.TicksPerDay / TimeSpan.TicksPerMillisecond,
            androidStatusString: AndroidStatusString,
            androidTitle: title,
            androidMessage: message,
            playSound: true,
            bundleValue: null);

        SetNotification (notif);
    }

    DateTime NearestDay(DayOfWeek dayOfWeek, int hour) {
        DateTime date = DateTime.Now;
        // Counts days forward to the target weekday, wrapping at 7. For a Friday target on a
        // Wednesday, (5 - 3 + 7) % 7 = 2; the same weekday gives 0, meaning today.
        int daysToAdd = ((int) dayOfWeek - (int) date.DayOfWeek + 7) % 7;

        DateTime targetDay = date.AddDays (daysToAdd);
        // Keeps the original Kind so the result compares consistently with DateTime.Now.
        return new DateTime (targetDay.Year, targetDay.Month, targetDay.Day, hour, 0, 0, 0, targetDay.Kind);
    }

    /// <summary>
    /// Runs on both WillPause and WillLoseFocus, and the flag keeps the reminders from being
    /// scheduled twice when both fire.
    /// </summary>
    void OnPause(){
        if (!notifsSet) {
            SetReminderNotifs ();
            notifsSet = true;
        }
    }

    void OnResume(){
        // Runs on both resume events, and only clears when reminders were actually set.
        if (notifsSet) {
            ClearAll ();
            notifsSet = false;
        }
    }

    void OnWillQuit() {
        willQuit = true;
    }
}
