/*
 * While enabled, fades a sprite's color back and forth between from and to on a sine wave. Stop
 * disables the component and restores from.
 */
using UnityEngine;

public class SpritePulser : MonoBehaviour 
{
	public SpriteRenderer spriteRenderer;
	public Color from;
	public Color to;
	public float speed;

	public void Play()
	{
		enabled = true;
	}

	void Update()
	{
		// The sine is mapped from -1..1 to 0..1, so one full cycle takes 2π/speed seconds.
		spriteRenderer.color = Color.Lerp(from, to, (Mathf.Sin(Time.time * speed) + 1)/2);
	}

	public void Stop()
	{
		enabled = false;
		spriteRenderer.color = from;
	}
}
