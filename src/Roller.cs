using UnityEngine;

/// <summary>
/// A value picker: an int between minValue and maxValue, shown in its display and reported to
/// control's methodToCall when it changes.
/// </summary>
public class Roller : MonoBehaviour
{
	public int value;
	public int minValue;
	public int maxValue;
	public TextMesh display;
	public MonoBehaviour control;
	public string methodToCall;

	public void Select(int newValue)
	{
		newValue = Mathf.Clamp(newValue, minValue, maxValue);
		if(newValue != value)
		{
			value = newValue;
			display.text = value.ToString();
			if(control)
			{
				control.SendMessage(methodToCall);
			}
		}
	}
}
