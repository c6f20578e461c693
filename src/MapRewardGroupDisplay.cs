using UnityEngine;

/// <summary>
/// The rewards of one map: a line per goal step with its trophy and reward, marked once
/// collected.
/// </summary>
public class MapRewardGroupDisplay : MonoBehaviour
{
	const string prefabPath = "Prefabs/MapRewardGroupDisplay";
	const float lineHeight = 0.15f;

	public TextMesh nameDisplay;
	public TextMesh[] stepDisplays;

	MapData mapData;

	public static MapRewardGroupDisplay Create(MapData mapData)
	{
		MapRewardGroupDisplay display = CreationHelper.Spawn<MapRewardGroupDisplay>(prefabPath);
		display.mapData = mapData;
		display.name = "Rewards" + (System.Array.IndexOf(mapData.parent.maps, mapData) + 1);
		display.Refresh();
		return display;
	}

	/// <summary>
	/// The name line and one line per step.
	/// </summary>
	public float GetHeight()
	{
		return lineHeight * (1 + mapData.goal.steps.Length);
	}

	/// <summary>
	/// What a step asks: a place (1 for first), a number of checkpoints, or winning the duel.
	/// </summary>
	string GetTarget(Goal.GoalStep step)
	{
		switch(mapData.goal.type)
		{
			case GoalType.Checkpoints:
				return step.value + " CHECKPOINTS";
			case GoalType.DuelWin:
				return "WIN";
		}
		return "FINISH " + Helper.IntToOrdinal(step.value).ToUpper();
	}

	public void Refresh()
	{
		nameDisplay.text = mapData.displayName;

		Goal.GoalStep[] steps = mapData.goal.steps;
		for(int i = 0; i < stepDisplays.Length; i++)
		{
			if(i < steps.Length)
			{
				stepDisplays[i].text = steps[i].trophy.ToString().ToUpper() + ", " + GetTarget(steps[i]) + ": " + MenuText.RewardToText(steps[i].reward) + (steps[i].collected ? " (COLLECTED)" : "");
			}
			else
			{
				stepDisplays[i].text = string.Empty;
			}
		}
	}
}
