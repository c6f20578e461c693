using UnityEngine;

/// <summary>
/// A step arrow of a roller: tapping it moves the value by step.
/// </summary>
public class RollerIntButton : MonoBehaviour
{
	public Roller roller;
	public int step = 1;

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
		roller.Select(roller.value + step);
	}
}
