using UnityEngine;

/// <summary>
/// An item of a roller's list: tapping it picks its value.
/// </summary>
public class RollerButton : MonoBehaviour
{
	public Roller roller;
	public int value;

	void OnMouseDown()
	{
		OnTouchDown();
	}

	void OnMouseDrag()
	{
		OnTouchDrag();
	}

	void OnMouseUp()
	{
		OnTouchUp();
	}

	public virtual void OnTouchDown()
	{
	}

	public virtual void OnTouchDrag()
	{
	}

	public virtual void OnTouchUp()
	{
		roller.Select(value);
	}
}
