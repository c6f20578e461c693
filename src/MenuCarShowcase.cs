/*
 * Keeps the showcase's text lines in step with the chosen model, paint and decal. The decal line
 * is rebuilt from the stored decal and the stored decal colour whenever either one changes. While
 * showcase mode is on, Update turns the turntable every frame.
 */
using UnityEngine;

/// <summary>
/// The car on the turntable of the car details: its model, paint, decal and decal colour. In
/// showcase mode the turntable turns.
/// </summary>
public class MenuCarShowcase : MonoBehaviour
{
	public TextMesh modelDisplay;
	public TextMesh colorDisplay;
	public TextMesh decalDisplay;
	public Transform turntable;
	public float turnSpeed = 30;

	Color decalColor;
	Texture decal;
	bool isInShowcaseMode;

	public void ShowCar(CarModel model)
	{
		modelDisplay.text = model.ToString().ToUpper();
	}

	public void SetColor(Color color)
	{
		colorDisplay.text = "PAINT " + ToHex(color);
	}

	public void SetDecalColor(Color color)
	{
		decalColor = color;
		RefreshDecal();
	}

	public void SetDecal(Texture decal)
	{
		this.decal = decal;
		RefreshDecal();
	}

	void RefreshDecal()
	{
		// A missing or destroyed decal shows as NONE, and the colour is shown either way:
		// "#000000" until SetDecalColor runs.
		decalDisplay.text = "DECAL " + (decal ? decal.name.ToUpper() : "NONE") + " " + ToHex(decalColor);
	}

	static string ToHex(Color color)
	{
		// Each channel is scaled to 0 to 255 and written as two hex digits, with alpha dropped:
		// red 1, green 0.5, blue 0 gives "#FF8000".
		return "#" + Mathf.RoundToInt(color.r * 255).ToString("X2") + Mathf.RoundToInt(color.g * 255).ToString("X2") + Mathf.RoundToInt(color.b * 255).ToString("X2");
	}

	public void ToggleShowcaseMode(bool enable, float time, bool newCar)
	{
		isInShowcaseMode = enable;
	}

	void Update()
	{
		if(isInShowcaseMode)
		{
			// turnSpeed is in degrees per second around the local up axis, so at 30 the turntable
			// makes 30 degrees a second at any frame rate.
			turntable.Rotate(0, turnSpeed * Time.deltaTime, 0);
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
