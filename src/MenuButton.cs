/*
 * Menu button that ignores touch down, drag and up while MenuControl input is disabled, and plays
 * the button sound on an accepted touch down.
 */
using UnityEngine;

public class MenuButton : Button
{
	public override void OnTouchUp()
	{
		if(MenuControl.inputEnabled)
		{
			base.OnTouchUp();
		}
	}
	
	public override void OnTouchDrag()
	{
		if(MenuControl.inputEnabled)
		{
			base.OnTouchDrag();
		}
	}
	
	public override void OnTouchDown()
	{
		if(MenuControl.inputEnabled)
		{
			base.OnTouchDown();
			SFXManager.Instance.PlayButtonSound();
		}
	}
}
