using System.Globalization;
using UnityEngine;

/// <summary>
/// One stat of a car as text with its upgrade level: "ACCELERATION 2.5 (LEVEL 1/4)", the fuel as
/// "FUEL 3/5 (LEVEL 1/4)" (left of the tank).
/// </summary>
public class CarStatBar : MonoBehaviour
{
	public CarStatType statType;
	public TextMesh display;

	public void SetForActual(DataProperty property)
	{
		display.text = GetLabel() + " " + Format(property.CurrentValue) + GetLevel(property);
	}

	public void SetForActual(DataProperty property, int currentValue)
	{
		display.text = GetLabel() + " " + currentValue + "/" + Format(property.CurrentValue) + GetLevel(property);
	}

	/// <summary>
	/// The stat as it is before its next upgrade, which the upgrade bar beside it shows.
	/// </summary>
	public void SetForNext(DataProperty property)
	{
		SetForActual(property);
	}

	public void SetForNext(DataProperty property, int currentValue)
	{
		SetForActual(property, currentValue);
	}

	public void SetForUpgrade(DataProperty property)
	{
		display.text = "NEXT " + Format(property.NextValue);
	}

	public void SetForUpgrade(DataProperty property, int currentValue)
	{
		display.text = "NEXT " + currentValue + "/" + Format(property.NextValue);
	}

	public void SetForMax()
	{
		display.text = "MAX";
	}

	public void SetForInf()
	{
		display.text = GetLabel() + " INFINITE";
	}

	static string GetLevel(DataProperty property)
	{
		return " (LEVEL " + (property.level + 1) + "/" + property.LevelCount + ")";
	}

	string GetLabel()
	{
		switch(statType)
		{
			case CarStatType.Acceleration:
				return "ACCELERATION";
			case CarStatType.MaxSpeed:
				return "TOP SPEED";
			case CarStatType.NitroSpeed:
				return "NITRO SPEED";
			case CarStatType.NitroAmount:
				return "NITRO TANKS";
		}
		return "FUEL";
	}

	static string Format(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
