using UnityEngine;

/// <summary>
/// A tappable collider: the mouse messages become touches, and a touch up calls methodToCall on
/// control by name (private methods too).
/// </summary>
public class Button : MonoBehaviour
{
	public MonoBehaviour control;
	public string methodToCall;
	public Material mat;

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
		if(control)
		{
			control.SendMessage(methodToCall);
		}
	}
}
