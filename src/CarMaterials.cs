/*
 * Colours a car's body and lights through per-car copies of materials, leaving the shared material
 * assets unchanged. Each source material in colorMaterials is copied the first time a colour or
 * decal touches it, and the copy replaces it on colorRenderers. Later calls reuse the copy through
 * matDict. OnDestroy destroys those copies and the light material instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarMaterials : MonoBehaviour 
{
	// Colored lights
	public Renderer lightsRenderer;
	Material lightsMat;

	public float cruiseLightsAlpha;
	public float brakeLightsAlpha;
	Color lightsColor;
	bool lightsOn;

	// Body colors
	public Material[] colorMaterials;
	public Renderer[] colorRenderers;

	/// <summary>
	/// Maps each shared source material to this car's copy; an entry exists only after a colour or
	/// texture was set on it.
	/// </summary>
	Dictionary<Material, Material> matDict = new Dictionary<Material, Material>();

	#region Monobehaviour

	void Awake()
	{
		if (lightsRenderer)
		{
			// Renderer.material returns an instance for this renderer, which is why OnDestroy
			// destroys lightsMat.
			lightsMat = lightsRenderer.material;
			lightsColor = lightsMat.GetColor("_TintColor");
		}
	}

	void OnDestroy()
	{
		foreach (Material copyMat in matDict.Values)
			Destroy(copyMat);
		if (lightsMat)
			Destroy(lightsMat);
	}

	#endregion

	#region Public Methods

	public void SetMainColor(Color color)
	{
		SetColor("_Color", color);
	}

	public void SetDecalColor(Color color)
	{
		SetColor("_Color2", color);
	}

	/// <summary>
	/// Source materials that are null or lack the property are skipped, so a material with only
	/// _Color is never copied by SetDecalColor.
	/// </summary>
	void SetColor(string propertyName, Color color)
	{
		for (int i = 0; i < colorMaterials.Length; ++i)
		{
			Material srcMat = colorMaterials[i];

			if (!srcMat)
				continue;
			if (!srcMat.HasProperty(propertyName))
				continue;

			if (!matDict.ContainsKey(srcMat))
			{
				Material copyMat = new Material(srcMat);
				matDict[srcMat] = copyMat;
				ReplaceMaterial(colorRenderers, copyMat);
			}

			Material dstMat = matDict[srcMat];
			dstMat.SetColor(propertyName, color);
		}
	}

	public void SetDecalTexture(Texture texture)
	{
		string propertyName = "_DecalTex";

		for (int i = 0; i < colorMaterials.Length; ++i)
		{
			Material srcMat = colorMaterials[i];

			if (!srcMat)
				continue;
			if (!srcMat.HasProperty(propertyName))
				continue;

			if (!matDict.ContainsKey(srcMat))
			{
				Material copyMat = new Material(srcMat);
				matDict[srcMat] = copyMat;
				ReplaceMaterial(colorRenderers, copyMat);
			}

			Material dstMat = matDict[srcMat];
			dstMat.SetTexture(propertyName, texture);
		}
	}

	/// <summary>
	/// Matches renderer slots by material name, so every slot whose material name equals the copy's
	/// name takes the copy.
	/// </summary>
	void ReplaceMaterial(Renderer[] renderers, Material mat)
	{
		foreach (Renderer r in colorRenderers)
		{
			if (!r)
				continue;

			Material[] mats = r.sharedMaterials;
			Material[] newMaterials = new Material[mats.Length];
			for (int i = 0; i < mats.Length; ++i)
			{
				if (mats[i].name == mat.name)
					newMaterials[i] = mat;
				else
					newMaterials[i] = mats[i];
			}
			r.materials = newMaterials;
		}
	}

	public void ToggleLights(bool enable)
	{
		// The XOR means the material is touched only when the state actually changes. Only the
		// alpha of the tint read in Awake switches between the brake and cruise values.
		if (lightsMat && (lightsOn ^ enable))
		{
			lightsColor.a = enable ? this.brakeLightsAlpha : this.cruiseLightsAlpha;
			lightsMat.SetColor("_TintColor", lightsColor);
			lightsOn = enable;
		}
	}

	string GetTag()
	{
		return "[CarMaterials/" + gameObject.name + "] ";
	}

	#endregion
}
