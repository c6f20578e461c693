/*
 * Shows a reward's gold, VIP and experience amounts in three labels, each number followed by its
 * unit.
 */
using UnityEngine;

/// <summary>
/// The race's total reward.
/// </summary>
public class ResultsPaneReward : MonoBehaviour
{
	public TextMesh goldDisplay;
	public TextMesh vipDisplay;
	public TextMesh expDisplay;

	public void Set(Reward reward)
	{
		goldDisplay.text = reward.Gold + " GOLD";
		vipDisplay.text = reward.Vip + " VIP";
		expDisplay.text = reward.Exp + " XP";
	}
}
