using UnityEngine;

/// <summary>
/// One game mode (tier) of a chapter, holding its maps as children.
/// </summary>
public class GameModeData : MonoBehaviour
{
    public MapData[] maps;
    public string displayName;
    public float dataSpeedFactor;
    public int levelToUnlock;
    public Price costToUnlock = new Price();
    public int previousCompletionToUnlock;
    public string purchaseId;
    public bool isUnlocked;
    // Unlocked by paying or by a store purchase, which stays whatever the level and completion.
    public bool isBought;

    public int MapCount { get { return maps.Length; } }

    public string GetDisplayName()
    {
        return displayName;
    }

    string SaveKey { get { return "Mode" + name + "Bought"; } }

    public void Unlock()
    {
        isUnlocked = true;
        isBought = true;
        PlayerPrefs.SetInt(SaveKey, 1);
        PlayerPrefs.Save();
    }

    public void Load()
    {
        isBought = PlayerPrefs.GetInt(SaveKey, 0) == 1;
        foreach (MapData map in maps)
        {
            map.Load();
        }
        RefreshMapUnlocks();
    }

    public void RefreshUnlock(int playerLevel, int previousCompletion)
    {
        isUnlocked = isBought || (playerLevel >= levelToUnlock && previousCompletion >= previousCompletionToUnlock);
    }

    public int TrophyCount()
    {
        return System.Array.FindAll(maps, m => m.goal.GetTrophy() != GoalTrophy.None).Length;
    }

    /// <summary>
    /// Percent of the maps with a trophy.
    /// </summary>
    public int CompletionPercent()
    {
        return maps.Length == 0 ? 0 : TrophyCount() * 100 / maps.Length;
    }

    public void RefreshMapUnlocks()
    {
        int trophies = TrophyCount();
        foreach (MapData map in maps)
        {
            if (!map.isUnlocked && trophies >= map.prevTrophysToUnlock)
            {
                map.Unlock();
            }
        }
    }
}
