using UnityEngine;

/// <summary>
/// The car's upgrades, one group per stat (the group's current bar names the stat).
/// </summary>
public class CarDetailsUpgradeWindow : MonoBehaviour
{
	public CarDetailsPane pane;
	public CarDetailsUpgradeGroup[] groups;

	CarData car;

	public CarData Car
	{
		get
		{
			return car;
		}
	}

	public bool IsActive()
	{
		return gameObject.activeSelf;
	}

	public void Show(CarData carData)
	{
		car = carData;
		gameObject.SetActive(true);

		foreach(CarDetailsUpgradeGroup group in groups)
		{
			CarStatType statType = group.currentStatBar.statType;
			DataProperty property = car.GetStatData(statType);

			// The fuel tank shows the fuel left in it; its last upgrade may make it infinite.
			if(statType == CarStatType.Hp && car.HasInfiniteEnergy)
			{
				group.Set(property);
				group.RefreshForInf();
			}
			else if(statType == CarStatType.Hp)
			{
				group.Set(property, car.RemainingPlayerHitpoints);
				if(car.lastUpgradeIsInfiniteEnergy && property.level == property.LevelCount - 2)
				{
					group.RefreshForNextInf();
				}
			}
			else
			{
				group.Set(property);
			}
		}
	}

	/// <summary>
	/// The pane refreshes on hiding, since upgrades change the car it shows.
	/// </summary>
	public void Hide()
	{
		if(IsActive())
		{
			gameObject.SetActive(false);
			pane.UpgradeWindowHidden();
		}
	}

	/// <summary>
	/// A bigger tank comes full.
	/// </summary>
	public void HPUpgradeFinished()
	{
		car.RefillEnergy();
		SaveCar();
	}

	public void SaveCar()
	{
		car.Save(true);
	}

	/// <summary>
	/// Refreshing the pane shows this window again with the new values.
	/// </summary>
	public void UpgradeChanged()
	{
		pane.Refresh();
	}
}
