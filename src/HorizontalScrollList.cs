using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its elements side by side under its transform, spacing apart, from the left.
/// </summary>
public class HorizontalScrollList : MonoBehaviour
{
	public float spacing = 1.2f;

	List<Transform> elements = new List<Transform>();

	public int Count
	{
		get
		{
			return elements.Count;
		}
	}

	public void Init()
	{
		transform.SetLocalPositionX(0);
	}

	public void AddElement(Transform element)
	{
		element.parent = transform;
		element.localPosition = new Vector3(elements.Count * spacing, 0, 0);
		elements.Add(element);
	}

	/// <summary>
	/// The list does not scroll: every element keeps its place, so there are no bounds to fit.
	/// </summary>
	public void FitBoundsToLength()
	{
	}

	public void Clear()
	{
		foreach(Transform element in elements)
		{
			Destroy(element.gameObject);
		}
		elements.Clear();
	}
}
