/*
 * Drives a shader speed on the achievements menu button. Refresh sets "_Speed" on the material to
 * 2 while any achievement is unclaimed and to -1 otherwise. It runs once on start and again on
 * each completion or claim event from AchievementManager.
 */
using UnityEngine;

public class AchievementsButton : MenuButton
{
	public new Material mat;
	
	public Color from;
	public Color to;
	public float speed;
	// Use this for initialization
	void Start ()
	{
		Refresh();
		// These are static events, so OnDestroy has to remove the handlers or the events would
		// keep calling a destroyed button.
		AchievementManager.AchievementCompleted += AchievementCompleted;
		AchievementManager.AchievementsClaimed += AchievementClaimed;
	}
	
	void AchievementCompleted (AchievementID achiev)
	{
		Refresh();
	}
	void AchievementClaimed ()
	{
		Refresh();
	}
	void Refresh ()
	{
		bool claimables = DataManager.Instance.achievementManager.HasAnyUnclaimed();
		
		if(claimables) mat.SetFloat("_Speed", 2);
		else mat.SetFloat("_Speed", -1);
	}
	
	void OnDestroy()
	{
		AchievementManager.AchievementCompleted -= AchievementCompleted;
		AchievementManager.AchievementsClaimed -= AchievementClaimed;
	}
}
