/*
 * Adds a text label to ColoredMenuButton, set together with the action and colour or with the
 * colour alone.
 */
using UnityEngine;

public class ColoredMenuButtonWithLabel : ColoredMenuButton
{
	public TextMesh labelDisplay;
	
	public void Set(MonoBehaviour target, string actionName, MenuButtonColor color, string label)
	{
		Set(target, actionName, color);
		
		labelDisplay.text = label;
	}
	
	public void SetDisplay(MenuButtonColor color, string label)
	{
		SetDisplay(color);
		
		labelDisplay.text = label;
	}
}
