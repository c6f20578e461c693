/*
 * Holds static counters for the running app. The session number is stored in PlayerPrefs under
 * GameSession and goes up at most once per process. The game count, win balance, win streak, video
 * ad views and per-product IAP failures live only in memory and restart at zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class SessionInfo {
    static int session = 0;
    static int gameCounter = 0;
    static int gameBalance = 0;
    static int wonInARow = 0;

    static bool sessionIncremented = false;

    public static int Session {
        get {
            // Rereads PlayerPrefs on every access, overwriting the cached field.
            session = CheckSession ();
            return session;
        }
    }

    public static int GameCounter {
        get {
            return gameCounter;
        }
    }

    public static int GameBalance {
        get {
            return gameBalance;
        }
    }

    public static int WonInARow {
        get {
            return wonInARow;
        }
    }

    static int CheckSession(){
        // Returns 0 when no session has ever been stored.
        if (PlayerPrefs.HasKey ("GameSession"))
            return PlayerPrefs.GetInt ("GameSession", 0);
        else
            return 0;
    }

    public static int AddSession() {
        // The flag limits this to one increment per run. With 4 stored, the first call writes and
        // returns 5, and later calls return 5 without touching PlayerPrefs.
        if (!sessionIncremented) {
            session = CheckSession ();

            session++;
            PlayerPrefs.SetInt ("GameSession", session);

            // Save flushes immediately, so the new count survives an abrupt exit.
            PlayerPrefs.Save ();

            sessionIncremented = true;
        }

        return session;
    }

    public static int AddGameCount() {
        gameCounter++;
        return gameCounter;
    }

    public static int AddGameBalance() {
        // A win extends the streak as well as the balance.
        AddWonInARow ();

        gameBalance++;
        return gameBalance;
    }

    public static int RemoveGameBalance() {
        // A loss ends the streak, and the balance never drops below zero: at 0 it goes to -1 and
        // is reset to 0.
        EndWonInARowStreak ();

        gameBalance--;

        if (gameBalance < 0)
            gameBalance = 0;

        return gameBalance;
    }

    public static int AddWonInARow() {
        wonInARow++;
        return wonInARow;
    }

    public static void EndWonInARowStreak() {
        wonInARow = 0;
    }

    public static int TimesViewedVideoAd { get; private set; }

    public static void AddVideoAdView() {
        TimesViewedVideoAd++;
    }

    private static Dictionary<string, int> timesFailedIAPs = new Dictionary<string, int>();

    public static int GetIAPFailedTimes(string id){
        int failedTimes;

        // An unknown id returns 0 without adding an entry.
        if (!timesFailedIAPs.TryGetValue (id, out failedTimes)) {
            failedTimes = 0;
        }

        return failedTimes;
    }

    public static void AddIAPFailedTime(string id) {
        // A missing entry is created at 0 and then incremented, so the first failure stores 1.
        if (!timesFailedIAPs.ContainsKey (id))
            timesFailedIAPs [id] = 0;

        timesFailedIAPs [id]++;
    }
}
