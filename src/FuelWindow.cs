using UnityEngine;

/// <summary>
/// Shown when the car has too little fuel for the race: refuel, or upgrade the tank if it has a
/// next level.
/// </summary>
public class FuelWindow : Window
{
	public GameObject upgradeButton;

	public void SetUpgradeActive(bool active)
	{
		upgradeButton.SetActive(active);
	}
}
