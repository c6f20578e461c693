using UnityEngine;

/// <summary>
/// One race of a game mode: its setup from the data file and the tier sheet, and the player's state
/// of it (unlocked, goal steps collected, cooldown).
/// </summary>
public class MapData : MonoBehaviour
{
    public GameModeData parent;
    public RaceType raceType;
    public string displayName;
    public string sceneName;
    public int laps;
    public bool isReverse;
    public int pathVariant;
    public bool showTutorial;
    public Goal goal = new Goal();
    public MapAIData mapAIData = new MapAIData();
    public MapBonusSet bonusSet = new MapBonusSet();
    public int energyCost;
    public int levelToUnlock;
    public int prevTrophysToUnlock;
    public bool isUnlocked;
    public Price costToUnlock = new Price();
    public Price costToSkipDelay = new Price();
    public int cooldownSeconds;
    // RealTime second when the cooldown ends; 0 when none runs.
    public int cooldownEndTime;
    public string checkpointsPrefabName;
    public int checkpointTimeout;
    public string startSetPrefabName;
    public string movingObjectSetPrefabName;

    public bool HasCooldown { get { return CooldownSecondsLeft > 0; } }

    public int CooldownSecondsLeft { get { return Mathf.Max(0, cooldownEndTime - RealTime.Now); } }

    public bool HasStartSet()
    {
        return !string.IsNullOrEmpty(startSetPrefabName);
    }

    public bool HasMovingObjects()
    {
        return !string.IsNullOrEmpty(movingObjectSetPrefabName);
    }

    public bool HasBonuses()
    {
        return GetCollectableGold() > 0 || GetCollectableExp() > 0 || GetCollectableHitPoints() > 0 || bonusSet.nitroBonus.amount > 0;
    }

    public int GetCollectableGold()
    {
        return bonusSet.goldBonus.amount;
    }

    public int GetCollectableHitPoints()
    {
        return bonusSet.repairBonus.amount;
    }

    public int GetCollectableExp()
    {
        return bonusSet.expBonus.amount;
    }

    public void Unlock()
    {
        isUnlocked = true;
        Save();
    }

    public void StartCooldown()
    {
        cooldownEndTime = cooldownSeconds > 0 ? RealTime.Now + cooldownSeconds : 0;
    }

    public void ClearCooldown()
    {
        cooldownEndTime = 0;
    }

    string SaveKey { get { return "Map" + parent.name + "_" + (transform.GetSiblingIndex() + 1); } }

    /// <summary>
    /// Saves the map, then unlocks the maps of its mode that the trophies now reach.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt(SaveKey + "Unlocked", isUnlocked ? 1 : 0);
        PlayerPrefs.SetInt(SaveKey + "Collected", goal.CollectedMask);
        PlayerPrefs.SetInt(SaveKey + "Cooldown", cooldownEndTime);
        PlayerPrefs.Save();
        parent.RefreshMapUnlocks();
    }

    public void Load()
    {
        isUnlocked = PlayerPrefs.GetInt(SaveKey + "Unlocked", isUnlocked ? 1 : 0) == 1;
        goal.CollectedMask = PlayerPrefs.GetInt(SaveKey + "Collected", 0);
        cooldownEndTime = PlayerPrefs.GetInt(SaveKey + "Cooldown", 0);
    }
}
