using UnityEngine;

/// <summary>
/// One car in the garage: name, owned or its price or lock, and power. Tapping it opens the car's
/// details.
/// </summary>
public class GarageCarDisplay : MonoBehaviour
{
	const string prefabPath = "Prefabs/GarageCarDisplay";

	public TextMesh nameDisplay;
	public TextMesh stateDisplay;
	public TextMesh powerDisplay;

	CarData carData;

	public static GarageCarDisplay Create()
	{
		return CreationHelper.Spawn<GarageCarDisplay>(prefabPath);
	}

	/// <summary>
	/// Named after the car's id: "Car1" for car 1.
	/// </summary>
	public void Load(CarData carData, HorizontalScrollList scrollList)
	{
		this.carData = carData;
		name = "Car" + carData.id;

		Refresh();
	}

	public void Refresh()
	{
		nameDisplay.text = carData.displayName;

		if(carData.IsOwned)
		{
			stateDisplay.text = "OWNED";
		}
		else if(carData.IsUnlocked)
		{
			stateDisplay.text = "BUY FOR " + MenuText.PriceToText(carData.buyCost);
		}
		else
		{
			// A level of -1 means no level lock; a free unlock cost means no paid unlock.
			string text = "LOCKED";
			if(carData.unlockLevel != -1)
			{
				text += ": LEVEL " + (carData.unlockLevel + 1);
			}
			if(!carData.unlockCost.HasNoPrices())
			{
				text += "\nUNLOCK FOR " + MenuText.PriceToText(carData.unlockCost);
			}
			stateDisplay.text = text;
		}

		powerDisplay.text = "POWER " + carData.GetCurrentPower();
	}

	void ClickAction()
	{
		MenuControl.instance.ShowCarDetails(carData, CarDetailFlow.Garage);
	}
}
