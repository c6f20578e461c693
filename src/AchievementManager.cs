/*
 * Decides when achievements become complete and announces each one through a static event.
 * CheckForTrophies scans every game mode of the default chapter data for gold trophies.
 * IncrementNoDamageRaces keeps a saved count of races without damage. Both go through Complete,
 * which marks, saves and announces an achievement only the first time. Load restores the count and
 * the flags of all achievements, and claims are announced when Achievement.Claim calls
 * NotifyClaimed.
 */
using System;
using UnityEngine;

/// <summary>
/// Completes achievements from the maps' trophies and from races finished without damage.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    public static event Action<AchievementID> AchievementCompleted;
    public static event Action AchievementsClaimed;

    const string noDamageRacesKey = "NoDamageRaces";

    public Achievement[] achievements;
    public int noDamageRaces;

    public bool HasAnyUnclaimed()
    {
        return Array.Exists(achievements, a => a.completed && !a.rewardClaimed);
    }

    public void CheckForTrophies()
    {
        GameModeData[] modes = DataManager.Instance.chapterDataManager.Default.gameModes;
        bool anyGold = false;
        bool allGold = true;
        for (int i = 0; i < modes.Length; i++)
        {
            MapData[] maps = modes[i].maps;
            // TrueForAll is true for a mode with no maps, so an empty mode counts as all gold.
            bool modeGold = Array.TrueForAll(maps, m => m.goal.GetTrophy() == GoalTrophy.Gold);
            anyGold |= Array.Exists(maps, m => m.goal.GetTrophy() == GoalTrophy.Gold);
            allGold &= modeGold;
            if (modeGold)
            {
                // Mode i completes Tier1Gold + i; for example, mode index 2 gives Tier3Gold.
                Complete(AchievementID.Tier1Gold + i);
            }
        }
        if (anyGold)
        {
            Complete(AchievementID.FirstGold);
        }
        if (allGold)
        {
            Complete(AchievementID.AllGold);
        }
    }

    public void IncrementNoDamageRaces()
    {
        noDamageRaces++;
        PlayerPrefs.SetInt(noDamageRacesKey, noDamageRaces);
        PlayerPrefs.Save();
        // The thresholds overlap: a count of 5 calls NoDamage1 again, and Complete ignores it
        // because it is already done.
        if (noDamageRaces >= 1)
        {
            Complete(AchievementID.NoDamage1);
        }
        if (noDamageRaces >= 5)
        {
            Complete(AchievementID.NoDamage5);
        }
        if (noDamageRaces >= 10)
        {
            Complete(AchievementID.NoDamage10);
        }
    }

    void Complete(AchievementID id)
    {
        Achievement achievement = Array.Find(achievements, a => a.id == id);
        // Unity's bool conversion skips an id that has no matching achievement, and a completed
        // one is never announced twice.
        if (achievement && !achievement.completed)
        {
            achievement.completed = true;
            achievement.Save();
            if (AchievementCompleted != null)
            {
                AchievementCompleted(id);
            }
        }
    }

    public static void NotifyClaimed()
    {
        if (AchievementsClaimed != null)
        {
            AchievementsClaimed();
        }
    }

    public void Load()
    {
        noDamageRaces = PlayerPrefs.GetInt(noDamageRacesKey, 0);
        foreach (Achievement achievement in achievements)
        {
            achievement.Load();
        }
    }
}
