/*
 * Roller button that decides at touch down, from MenuControl.inputEnabled, whether to accept the
 * gesture and plays a sound if it does. Drag and up follow that decision even if input changes
 * mid-gesture.
 */
using UnityEngine;

public class MenuRollerButton : RollerButton
{
	bool isValidInput;
	public override void OnTouchDown()
	{
		isValidInput = MenuControl.inputEnabled;
		if(isValidInput)
		{
			base.OnTouchDown();
			
			SFXManager.Instance.PlayButtonSound();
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
