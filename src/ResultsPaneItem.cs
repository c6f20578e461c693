using UnityEngine;

/// <summary>
/// One row of the results: place, racer, time (or a word, or a goal count), car and upgrades.
/// </summary>
public class ResultsPaneItem : MonoBehaviour
{
	public TextMesh positionDisplay;
	public TextMesh nameDisplay;
	public TextMesh timeDisplay;
	public TextMesh carDisplay;
	public TextMesh upgradesDisplay;

	/// <summary>
	/// A cancelled racer did not finish before the race ended, so its time is not shown.
	/// </summary>
	public void Show(int position, string playerName, string timeText, string carName, int upgradeCount, bool cancelled)
	{
		gameObject.SetActive(true);

		positionDisplay.text = Helper.IntToOrdinal(position + 1).ToUpper();
		nameDisplay.text = playerName;
		timeDisplay.text = cancelled ? "DNF" : timeText;
		carDisplay.text = carName;
		upgradesDisplay.text = upgradeCount + " UPGRADES";
	}

	public void Show(int position, string playerName, float time, string carName, int upgradeCount, bool cancelled)
	{
		Show(position, playerName, Timer.FormatTime(time), carName, upgradeCount, cancelled);
	}

	public void ShowWithGoal(int position, string playerName, int goalCount, string carName, int upgradeCount, bool cancelled)
	{
		Show(position, playerName, goalCount.ToString(), carName, upgradeCount, cancelled);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
