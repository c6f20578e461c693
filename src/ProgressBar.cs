/*
 * Scales a bar's x to a value, either at once or animated over about one second at speed 1.
 * Animated values wrap into 0..1 with Mathf.Repeat, so going from 0.8 to 1.3 fills to the end,
 * wraps to zero and ends at 0.3.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {

	private float val;
	public Transform bar;
	private Vector3 barInitialScale;

	void Awake()
	{
		enabled = false;
		barInitialScale = bar.localScale;
	}

	public void SetImmediate(float newVal)
	{
		enabled = false;
		val = newVal;
		// lastFrameVal is synced so the next animation does not see a false drop on its first
		// frame.
		lastFrameVal = newVal;
		Refresh();
	}

	private float speed = 1;
	private float prevVal, nextVal;
	private float targetVal;
	public void SetAnimated(float newVal)
	{
		animProgress = 0;
		nextVal = newVal;
		prevVal = val;
		enabled = true;
	}

	private bool isWrappingAround;
	private float animProgress;
	private float lastFrameVal;
	void Update()
	{
		if(animProgress < 1)
		{
			animProgress += Time.deltaTime * speed;
			val = Mathf.Repeat(Mathf.Lerp(prevVal, nextVal, animProgress), 1);

			// Any drop between frames plays the level sound. With a rising target, a drop only
			// happens at a wrap, such as 0.95 followed by 0.05.
			if(lastFrameVal > val)
			{
				SFXManager.Instance.PlayLevelSound();
			}

			lastFrameVal = val;
			Refresh();
		}
		else
		{
			StopAnimation();
		}
	}

	private bool isBeingAnimated;
	public void StopAnimation(bool forced = false)
	{
		if(enabled || forced)
		{
			// Snaps the bar to the wrapped target. forced lets a caller apply this even when no
			// animation is running.
			val = Mathf.Repeat(nextVal, 1);
            enabled = false;
            Refresh();
        }
	}

	private void Refresh()
	{
		bar.localScale = new Vector3(barInitialScale.x * val, barInitialScale.y, barInitialScale.z);
	}
}
