/*
 * Shows a lock overlay on car details: either a countdown of repair and upgrade time, or the level
 * needed to unlock. ShowTimeLock starts a Tick that runs once a second, counts both timers down
 * and joins them into one line. Hide turns the object off and cancels that repeat.
 */
using UnityEngine;

public class CarDetailsLock : MonoBehaviour 
{
	public GameObject timeDisplayGroup;
	public TextMesh timeDisplay;
	private int repairSecondsToGo;
	private int upgradeSecondsToGo;

	public GameObject levelDisplayGroup;
	public TextMesh levelDisplay;

	public void ShowTimeLock(int repairDelay, int upgradeDelay)
	{
		gameObject.SetActive(true);
		timeDisplayGroup.SetActive(true);
		levelDisplayGroup.SetActive(false);
		repairSecondsToGo = repairDelay;
		upgradeSecondsToGo = upgradeDelay;

		Tick();
		// Tick runs once right away so the text is filled before the first repeating call, which
		// comes one second later.
		this.ReinvokeRepeating(Tick, 1,1);
	}

	private void Tick()
	{
		string timeString = string.Empty;
		
		if(repairSecondsToGo > 0)
		{
			timeString = "Repairing: " + Helper.SecondsToTimeString(repairSecondsToGo);
			repairSecondsToGo--;
		}
		
		if(upgradeSecondsToGo > 0)
		{
			if(timeString.Length > 0)
			{
				timeString += " , Upgrading: " + Helper.SecondsToTimeString(upgradeSecondsToGo);
			}
			else
			{
				timeString = "Upgrading: " + Helper.SecondsToTimeString(upgradeSecondsToGo);
			}
			upgradeSecondsToGo--;
		}
		
		// Once both counters reach zero the text becomes empty, but Tick keeps repeating until
		// Hide is called.
		timeDisplay.text = timeString;
	}

	public void ShowLevelLock(int level, Price priceToUnlock)
	{
		gameObject.SetActive(level != -1);
		timeDisplayGroup.SetActive(false);
		levelDisplayGroup.SetActive(true);
		// The level is shown as level + 1, so a level of 4 displays "5". A level of -1 hides the
		// whole lock.
		levelDisplay.text = (level+1).ToString();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
		this.CancelInvoke(Tick);
	}
}
