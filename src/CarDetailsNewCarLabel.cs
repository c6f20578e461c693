/*
 * Plays a sweep that reveals the label text from minX to maxX over `time` seconds by moving the
 * material's _CutoffX value, with a flare sprite riding the reveal edge. Init must run once before
 * Play or Reset, because it caches the material and the flare's scale. The component stays
 * disabled between plays, so Update only runs during a sweep.
 */
using UnityEngine;

public class CarDetailsNewCarLabel : MonoBehaviour 
{
	public Transform flare;
	public TextMesh label;
	public float minX;
	public float maxX;
	private Material mat;
	public float time;
	private float currentTime;
	private bool initialized;
	private Vector3 initialScale;

	public void Init()
	{
		if(!initialized)
		{
			mat = label.renderer.material;
			Reset();
			enabled = false;
			initialized = true;
			initialScale = flare.localScale;
		}
	}

	public void PlayDelayed(float delayTime)
	{
		this.Invoke(Play, delayTime);
	}

	/// <summary>
	/// Play does not reset currentTime, so Reset or Toggle(true) is needed before a replay. Without
	/// it, a replay ends on its first frame.
	/// </summary>
	public void Play()
	{
		flare.SetPositionX(minX);
		flare.gameObject.SetActive(true);
		mat.SetFloat("_CutoffX", minX);
		enabled = true;
	}

	void Update()
	{
		// Past the duration, the time is clamped so this last frame still draws the finished state
		// at maxX before stopping.
		if(currentTime > time)
		{
			currentTime = time;
			enabled = false;
			flare.gameObject.SetActive(false);
		}

		// The flare grows linearly over the first 10% of the sweep, flickers between 0.8 and 1.2
		// scale in the middle, and shrinks to zero over the last 10%. At a normalized time of 0.05
		// it is half size.
		float normalizedTime = (currentTime/time);

		if(normalizedTime < 0.1)
		{
			flare.localScale = initialScale * normalizedTime * 10;
		}
		else if (normalizedTime < 0.9)
		{
			flare.localScale = initialScale * Random.Range(0.8f, 1.2f);
		}
		else
		{
			flare.localScale = initialScale * (1-normalizedTime) * 10;
		}

		float newPos =  minX + ((maxX - minX) * normalizedTime);
		mat.SetFloat("_CutoffX", newPos);
		flare.SetPositionX(newPos);

		currentTime += Time.deltaTime;
	}

	public void Reset()
	{
		currentTime = 0;
		flare.gameObject.SetActive(false);
		mat.SetFloat("_CutoffX", minX);
	}

	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
		// This also cancels a Play that PlayDelayed scheduled.
		CancelInvoke();

		if(enable)
		{
			Reset();
		}
	}

	public bool IsActive()
	{
		return gameObject.activeSelf;
	}
}
