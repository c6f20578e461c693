using UnityEngine;

/// <summary>
/// One mode of a chapter: its name, what unlocks it, and how many of its maps have a trophy.
/// Tapping it goes to the pane's GameModeClicked.
/// </summary>
public class GameModeDisplay : MonoBehaviour
{
	const string prefabPath = "Prefabs/GameModeDisplay";

	public TextMesh nameDisplay;
	public TextMesh lockDisplay;
	public TextMesh progressDisplay;

	GameModePane pane;
	GameModeData gameMode;

	public static GameModeDisplay Create()
	{
		return CreationHelper.Spawn<GameModeDisplay>(prefabPath);
	}

	/// <summary>
	/// Called before the display joins the list, so it is named after the place it takes: "Mode1"
	/// for the first.
	/// </summary>
	public void Load(GameModePane pane, GameModeData gameMode, HorizontalScrollList scrollList, bool refresh)
	{
		this.pane = pane;
		this.gameMode = gameMode;
		name = "Mode" + (scrollList.Count + 1);

		if(refresh)
		{
			Refresh();
		}
	}

	public void Refresh()
	{
		nameDisplay.text = gameMode.GetDisplayName();

		if(gameMode.isUnlocked)
		{
			lockDisplay.text = "UNLOCKED";
		}
		else
		{
			string text = "LOCKED: LEVEL " + (gameMode.levelToUnlock + 1);
			if(gameMode.previousCompletionToUnlock > 0)
			{
				text += " AND " + gameMode.previousCompletionToUnlock + "% OF THE MODE BEFORE";
			}
			if(!gameMode.costToUnlock.HasNoPrices())
			{
				text += "\nOR UNLOCK FOR " + MenuText.PriceToText(gameMode.costToUnlock);
			}
			lockDisplay.text = text;
		}

		int trophies = 0;
		foreach(MapData map in gameMode.maps)
		{
			if(map.goal.GetTrophy() != GoalTrophy.None)
			{
				trophies++;
			}
		}
		progressDisplay.text = trophies + "/" + gameMode.MapCount + " TROPHIES";
	}

	void ClickAction()
	{
		pane.GameModeClicked(gameMode);
	}
}
