/*
 * Long menu button whose colour is a sprite looked up per MenuButtonColor. Set wires the action
 * and the colour in one call and shows the button. ToggleColor greys the button out by swapping in
 * a grayscale material. A touch flips the underlay 180 degrees until it is released.
 */
using UnityEngine;

public class ColoredMenuButton : MenuButton
{
	public SpriteRenderer underlay;
	public MenuButtonColor currentColor;
	
	new Material mat;
	
	public void Set(MonoBehaviour target, string actionName, MenuButtonColor color)
	{
		this.control = target;
		methodToCall = actionName;
		
		currentColor = color;
		
		RefreshColor();
		
		gameObject.SetActive(true);
	}
	
	public void SetAction(MonoBehaviour target, string actionName)
	{
		this.control = target;
		methodToCall = actionName;
	}
	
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
			// A non-null mat means the button is grey and mat holds the material to restore, so
			// repeating a call with the same flag changes nothing.
			if(mat)
			{
				underlay.material = mat;
				mat = null;
			}
		}
		else
		{
			if(!mat)
			{
				mat = underlay.material;
				underlay.material = SpriteManager.Instance.grayscaleMaterial;
			}
		}
	}
	
	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}
	public override void OnTouchDown()
	{
		base.OnTouchDown();
		// Only the base call checks MenuControl.inputEnabled, so the flip happens even while menu
		// input is off.
		underlay.transform.SetLocalEulerZ(180f);
	}
	
	public override void OnTouchUp()
	{
		base.OnTouchUp();
		underlay.transform.SetLocalEulerZ(0f);
	}
	
	void OnApplicationFocus(bool regainedFocus)
	{
		// Losing focus undoes the flip, since the matching touch-up may never arrive.
		if(!regainedFocus)
		{
			underlay.transform.SetLocalEulerZ(0f);
		}
	}
}
