/*
 * Integer roller button that samples MenuControl.inputEnabled at touch down and applies that
 * decision to the drag and up of the same gesture.
 */
using UnityEngine;

public class MenuRollerIntButton : RollerIntButton
{
	bool isValidInput;
	public override void OnTouchDown()
	{
		isValidInput = MenuControl.inputEnabled;
		if(isValidInput)
		{
			base.OnTouchDown();
		}
	}
	
	public override void OnTouchDrag()
	{
		if(isValidInput)
		{
			base.OnTouchDrag();
		}
	}
	
	public override void OnTouchUp()
	{
		if(isValidInput)
		{
			base.OnTouchUp();
		}
	}
}
