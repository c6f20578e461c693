/*
 * Plays a one-shot shine over a sprite. Shine moves the renderer onto a fresh copy of the shine
 * material. Update then sweeps "_Progress" from 1.4 down to -0.4 over half a second. One frame
 * after the sweep ends, Finished puts the earlier material back and disables the component.
 */
using UnityEngine;

public class ButtonShineAnimation : MonoBehaviour
{
	Shader shaderBefore;
	float currentTime;
	Material mat;
	Material matBefore;
	bool endNextFrame = false;
	

	public SpriteRenderer display;
	float animTime = 0.5f;
	
	public void Shine()
	{
		if(!gameObject.activeInHierarchy) return;
		// A shine still running keeps the material from before it.
		if(display.sharedMaterial != mat)
			matBefore = display.sharedMaterial;
		// Destroys the copy from any previous shine before a new copy replaces it.
		if(mat)
			Destroy(mat);
		
		mat = new Material(ProjectMaterials.spriteShine);
		display.material = mat;
		
		mat.SetFloat("_Progress", 1.4f);
		currentTime = 0;
		
		endNextFrame = false;
		
		this.enabled = true;
	}
	
	void Update()
	{
		if(!endNextFrame)
		{
			currentTime += Time.deltaTime;
			if(currentTime > animTime)
			{
				endNextFrame = true;
				// Clamping the time makes the last sweep frame render exactly -0.4, and Finished
				// runs on the next Update.
				currentTime = animTime;
			}
			
			// Linear sweep: 0 s gives 1.4, 0.25 s gives 1.8 - 0.9 - 0.4 = 0.5, and 0.5 s gives
			// -0.4.
			float progress = 1.8f - (currentTime/animTime) * 1.8f - 0.4f;
			mat.SetFloat("_Progress", progress);
		}
		else
		{
			this.Finished();
		}
	}
	
	void Finished()
	{
		this.enabled = false;
		
		display.material = matBefore;
	}
}
