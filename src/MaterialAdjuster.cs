/*
 * On start, sets the texture tiling to local scale times factor; for example, scale (4, 2) with
 * factor (1, 1) tiles (4, 2).
 */
using UnityEngine;

public class MaterialAdjuster : MonoBehaviour
{
	public Vector2 factor = new Vector2(1, 1);
	
	// Use this for initialization
	void Start ()
	{
		if(renderer)
		{
			Vector3 scale = transform.localScale;
			renderer.material.mainTextureScale = new Vector2(scale.x * factor.x, scale.y * factor.y);
		}
	}
}
