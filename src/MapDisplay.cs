using UnityEngine;

/// <summary>
/// One map of a mode: name, race type, lock or cooldown with their prices, and the trophy won.
/// Tapping it goes to the pane's MapClicked.
/// </summary>
public class MapDisplay : MonoBehaviour
{
	const string prefabPath = "Prefabs/MapDisplay";

	public TextMesh nameDisplay;
	public TextMesh typeDisplay;
	public TextMesh lockDisplay;
	public TextMesh trophyDisplay;

	MapPane pane;
	MapData mapData;

	public static MapDisplay Create()
	{
		return CreationHelper.Spawn<MapDisplay>(prefabPath);
	}

	/// <summary>
	/// Named after its place in the list: "Map1" for the first.
	/// </summary>
	public void Load(MapPane pane, MapData mapData, HorizontalScrollList scrollList)
	{
		this.pane = pane;
		this.mapData = mapData;
		name = "Map" + (scrollList.Count + 1);

		Refresh();
	}

	public void Refresh()
	{
		nameDisplay.text = mapData.displayName;

		string type = mapData.raceType.ToString().ToUpper();
		if(mapData.laps < 10)
		{
			type += ", " + mapData.laps + (mapData.laps == 1 ? " LAP" : " LAPS");
		}
		typeDisplay.text = type + ", " + mapData.energyCost + " FUEL";

		if(!mapData.isUnlocked)
		{
			string text = "LOCKED";
			if(mapData.prevTrophysToUnlock > 0)
			{
				text += ": " + mapData.prevTrophysToUnlock + (mapData.prevTrophysToUnlock == 1 ? " TROPHY" : " TROPHIES") + " IN THIS MODE";
			}
			lockDisplay.text = text + "\nUNLOCK FOR " + MenuText.PriceToText(mapData.costToUnlock);
		}
		else if(mapData.HasCooldown)
		{
			lockDisplay.text = "READY IN " + Helper.SecondsToTimeString(mapData.CooldownSecondsLeft) + "\nSKIP FOR " + MenuText.PriceToText(mapData.costToSkipDelay);
		}
		else
		{
			lockDisplay.text = "READY";
		}

		trophyDisplay.text = "TROPHY: " + mapData.goal.GetTrophy().ToString().ToUpper();

		// The cooldown counts down on screen and the map is ready again when it ends.
		this.CancelInvoke(Refresh);
		if(mapData.isUnlocked && mapData.HasCooldown)
		{
			this.Invoke(Refresh, 1);
		}
	}

	void ClickAction()
	{
		pane.MapClicked(mapData);
	}
}
