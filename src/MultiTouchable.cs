using UnityEngine;

/// <summary>
/// A touch area that gets the touch position; the stand-in's taps carry none, so the mouse
/// messages pass the screen centre.
/// </summary>
public abstract class MultiTouchable : MonoBehaviour
{
	public abstract void OnTouchDown(Vector2 position);
	public abstract void OnTouchDrag(Vector2 position);
	public abstract void OnTouchUp();

	void OnMouseDown()
	{
		OnTouchDown(ScreenCentre());
	}

	void OnMouseDrag()
	{
		OnTouchDrag(ScreenCentre());
	}

	void OnMouseUp()
	{
		OnTouchUp();
	}

	static Vector2 ScreenCentre()
	{
		return new Vector2(Screen.width / 2f, Screen.height / 2f);
	}
}
