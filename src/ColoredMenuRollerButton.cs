/*
 * Roller-button version of the coloured menu button. Its colour is a sprite chosen from
 * currentColor. Greying out swaps in the gray long-button sprite rather than a material, and
 * re-enabling applies currentColor again. A touch flips the underlay 180 degrees until release.
 */
using UnityEngine;

public class ColoredMenuRollerButton : MenuRollerButton
{
	public SpriteRenderer underlay;
	public MenuButtonColor currentColor;
	
	public void SetDisplay(MenuButtonColor color)
	{
		currentColor = color;
		RefreshColor();
	}
	
	void RefreshColor()
	{
		underlay.sprite = SpriteManager.Instance.GetLongButton(currentColor);
	}
	
	public void ToggleColor(bool enable)
	{
		if(enable)
		{
			RefreshColor();
		}
		else
		{
			underlay.sprite = SpriteManager.Instance.menuButtonLongGray;
		}
	}
	public override void OnTouchDown()
	{
		base.OnTouchDown();
		underlay.transform.SetLocalEulerZ(180f);
	}
	
	public override void OnTouchUp()
	{
		base.OnTouchUp();
		underlay.transform.SetLocalEulerZ(0f);
	}
}
