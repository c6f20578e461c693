/*
 * Sets how the car detail buttons look for a given car state. Buttons set with ToggleColor stay
 * visible and only switch color, while buttons set with Toggle are shown or hidden. Every call
 * stops the repair button's pulser first, so the Repairable case is the only one that leaves it
 * pulsing.
 */
using UnityEngine;

public class CarDetailsButtons : MonoBehaviour 
{
	public ColoredMenuButton resprayButton;
	public ColoredMenuButton repairButton;
	public ColoredMenuButton upgradesButton;
	public ColoredMenuButton playButton;
	public ColoredMenuButton skipButton;
	public ColoredMenuButton buyButton;
	public ColoredMenuButton buyButton2;
	public ColoredMenuButton unlockButton;

	public void SetForState(CarState state, string carname, bool isInGarage = false)
	{
		SpritePulser pulser = repairButton.GetComponent<SpritePulser>();
		pulser.Stop();
		
		switch (state)
		{
			case CarState.Ready:
				resprayButton.ToggleColor(true);
				repairButton.ToggleColor(false);
				upgradesButton.ToggleColor(true);
				// In the garage the play button stays hidden, even when the car is ready or
				// repairable.
				playButton.Toggle(!isInGarage);
				skipButton.Toggle(false);
				buyButton.Toggle(false);
				buyButton2.Toggle(false);
				unlockButton.Toggle(false);
				break;

			case CarState.Repairable:
				resprayButton.ToggleColor(true);
				repairButton.ToggleColor(true);
				pulser.Play();
				upgradesButton.ToggleColor(true);
				playButton.Toggle(!isInGarage);
				skipButton.Toggle(false);
				buyButton.Toggle(false);
				buyButton2.Toggle(false);
				unlockButton.Toggle(false);
				break;

			case CarState.BeingRepaired:
				resprayButton.ToggleColor(true);
				repairButton.ToggleColor(false);
				upgradesButton.ToggleColor(true);
				playButton.Toggle(false);
				skipButton.Toggle(true);
				buyButton.Toggle(false);
				buyButton2.Toggle(false);
				unlockButton.Toggle(false);
				break;

			case CarState.Unlocked:
				resprayButton.ToggleColor(true);
				repairButton.ToggleColor(false);
				upgradesButton.ToggleColor(false);
				playButton.Toggle(false);
				skipButton.Toggle(false);
				// Unlocked shows both buy buttons. Locked instead shows the unlock button and only
				// buyButton2.
				buyButton.Toggle(true);
				buyButton2.Toggle(true);
				unlockButton.Toggle(false);
				break;

			case CarState.Locked:
				resprayButton.ToggleColor(true);
				repairButton.ToggleColor(false);
				upgradesButton.ToggleColor(false);
				playButton.Toggle(false);
				skipButton.Toggle(false);
				buyButton.Toggle(false);
				buyButton2.Toggle(true);
				unlockButton.Toggle(true);
				break;

			// Any other state keeps whatever the previous call set, except that the pulser has
			// already been stopped.
			default:
				break;
		}
		
	}
}
