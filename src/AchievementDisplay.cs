/*
 * Spawns a prefab row that shows one achievement's title, description, reward amounts and a
 * colored status light. Create spawns the row and binds the achievement. Refresh reads the bound
 * achievement again, so a caller can run it after the achievement's state changes.
 */
using UnityEngine;

public class AchievementDisplay : MonoBehaviour 
{
	private const string prefabPath = "Prefabs/AchievementDisplay";
	private Achievement achievement;
	public TextMesh nameDisplay;
	public TextMesh descriptionDisplay;
	public SpriteRenderer statusIcon;
	public TextMesh rewardGoldDisplay;
	public TextMesh rewardVipDisplay;
	public TextMesh rewardExpDisplay;

	public static AchievementDisplay Create(Achievement achievement)
	{
		AchievementDisplay display = CreationHelper.Spawn<AchievementDisplay>(prefabPath);
		display.Init(achievement);
		return display;
	}

	private void Init(Achievement achievement)
	{
		this.achievement = achievement;
		Refresh();	
	}

	public void Refresh()
	{
		nameDisplay.text = achievement.title;
		descriptionDisplay.text = achievement.description;

		Reward reward = achievement.reward;
		rewardGoldDisplay.text = reward.Gold.ToString();
		rewardExpDisplay.text = reward.Exp.ToString();
		rewardVipDisplay.text = reward.Vip.ToString();

		SetStatusIcon();
	}

	public float GetHeight()
	{
		// The row height is fixed and does not depend on the text shown.
		return 0.4f;
	}

	private void SetStatusIcon()
	{
		bool completed = achievement.completed;
		bool claimed = achievement.rewardClaimed;

		// Green means completed and claimed, and orange means completed but not claimed. Red
		// covers every case where the achievement is not completed, whatever rewardClaimed holds.
		statusIcon.sprite = (completed && claimed) ?
			SpriteManager.Instance.menuLightGreen : 
				(completed && !claimed) ? 
				SpriteManager.Instance.menuLightOrange :
				SpriteManager.Instance.menuLightRed;
	}

}
