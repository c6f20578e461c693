using System;
using UnityEngine;

/// <summary>
/// A chapter of the game, holding its game modes as children.
/// </summary>
public class ChapterData : MonoBehaviour
{
    public GameModeData[] gameModes;

    public int ModeCount { get { return gameModes.Length; } }

    /// <summary>
    /// Unlocks each mode by player level and the completion of the mode before it, and the maps
    /// that each mode's trophies reach.
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < gameModes.Length; i++)
        {
            int previousCompletion = i == 0 ? 100 : gameModes[i - 1].CompletionPercent();
            gameModes[i].RefreshUnlock(PlayerData.Level, previousCompletion);
            gameModes[i].RefreshMapUnlocks();
        }
    }

    public GameModeData FindMode(Predicate<GameModeData> match)
    {
        return Array.Find(gameModes, match);
    }
}
