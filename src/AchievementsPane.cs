using System;
using UnityEngine;

/// <summary>
/// Every achievement in order, each with a button that claims its reward once it is completed.
/// </summary>
public class AchievementsPane : Pane
{
	public VerticalScrollList scrollList;

	AchievementDisplay[] displays;
	ColoredMenuButtonWithLabel[] claimButtons;
	Achievement[] achievements;

	public override void Init()
	{
		base.Init();

		scrollList.Init();

		achievements = (Achievement[])DataManager.Instance.achievementManager.achievements.Clone();
		Array.Sort(achievements, (a, b) => a.order.CompareTo(b.order));

		displays = new AchievementDisplay[achievements.Length];
		claimButtons = new ColoredMenuButtonWithLabel[achievements.Length];
		for (int i = 0; i < achievements.Length; i++)
		{
			displays[i] = AchievementDisplay.Create(achievements[i]);
			displays[i].name = "Achievement" + (i + 1);

			// Found while the new display is still active at the root, before it joins the pane.
			claimButtons[i] = displays[i].GetComponentInChildren<ColoredMenuButtonWithLabel>();
			claimButtons[i].name = "Claim" + (i + 1);

			scrollList.AddElement(displays[i].transform, displays[i].GetHeight());
		}
		scrollList.RefreshEnd();

		AchievementManager.AchievementsClaimed += Refresh;
	}

	protected override void WillShow()
	{
		base.WillShow();

		Refresh();
	}

	/// <summary>
	/// A completed achievement's button claims it; the others only say why they cannot.
	/// </summary>
	public override void Refresh()
	{
		for (int i = 0; i < displays.Length; i++)
		{
			displays[i].Refresh();

			if (!achievements[i].completed)
			{
				claimButtons[i].Set(null, null, MenuButtonColor.Yellow, "NOT COMPLETED");
				claimButtons[i].ToggleColor(false);
			}
			else if (!achievements[i].rewardClaimed)
			{
				claimButtons[i].Set(achievements[i], "Claim", MenuButtonColor.Green, "CLAIM");
				claimButtons[i].ToggleColor(true);
			}
			else
			{
				claimButtons[i].Set(null, null, MenuButtonColor.Yellow, "CLAIMED");
				claimButtons[i].ToggleColor(false);
			}
		}
	}

	public override void WillDestroy()
	{
		base.WillDestroy();

		AchievementManager.AchievementsClaimed -= Refresh;
	}
}
