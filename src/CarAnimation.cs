/*
 * Passes steering and tilt values to the car's animator each frame, or in first-person view to the
 * dashboard animators. With lerp factor deltaTime * 15, at 60 fps the smoothed steer moves a
 * quarter of the way toward the target per frame.
 */
using UnityEngine;

public class CarAnimation : MonoBehaviour 
{
	public float steer;
	public float tiltFactor;

	public Animator anim;
	public Animator fppAnim;
	public Animator fppAuxAnim;

	float smoothedSteer;

	readonly int SteerParamId = Animator.StringToHash("Steer");
	readonly int TiltParamId = Animator.StringToHash("Speed");
	readonly int MoveAnimId = Animator.StringToHash("MoveAnim");

	void Update () 
	{
		smoothedSteer = Mathf.Clamp(Mathf.Lerp(smoothedSteer, steer, Time.deltaTime * 15), -1, 1);

		// Update animation params
		if (anim && anim.isActiveAndEnabled)
		{
			anim.SetFloat(SteerParamId, steer);
			anim.SetFloat(TiltParamId, tiltFactor);
		}
		else if(fppAnim && fppAnim.isActiveAndEnabled)
		{
			fppAnim.SetFloat(SteerParamId, smoothedSteer);
			fppAnim.speed = 1 - Mathf.Abs(smoothedSteer);

			if (fppAuxAnim)
			{
				fppAuxAnim.speed = 0;
				// The auxiliary animator is frozen and scrubbed by hand: steer -1 maps to 0.01, 0
				// to 0.5 and 1 to 0.99.
				fppAuxAnim.Play(MoveAnimId, 0, Mathf.Clamp((smoothedSteer + 1) / 2, 0.01f, 0.99f));
			}
		}
	}
}
