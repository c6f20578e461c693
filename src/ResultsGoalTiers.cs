using UnityEngine;

/// <summary>
/// The checkpoints needed for each trophy, shown after a checkpoint race.
/// </summary>
public class ResultsGoalTiers : MonoBehaviour
{
	public TextMesh goldDisplay;
	public TextMesh silverDisplay;
	public TextMesh bronzeDisplay;

	public void Show(string gold, string silver, string bronze)
	{
		gameObject.SetActive(true);
		goldDisplay.text = "GOLD " + gold;
		silverDisplay.text = "SILVER " + silver;
		bronzeDisplay.text = "BRONZE " + bronze;
	}
}
