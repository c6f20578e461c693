using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stacks its elements downward under its transform, each taking the height it is added with.
/// </summary>
public class VerticalScrollList : MonoBehaviour
{
	List<Transform> elements = new List<Transform>();
	float end;

	public void Init()
	{
		transform.SetLocalPositionY(0);
	}

	public void AddElement(Transform element, float height)
	{
		element.parent = transform;
		element.localPosition = new Vector3(0, -end, 0);
		end += height;
		elements.Add(element);
	}

	/// <summary>
	/// The list does not scroll: every element keeps its place, so the end needs no update.
	/// </summary>
	public void RefreshEnd()
	{
	}

	public void Clear()
	{
		foreach(Transform element in elements)
		{
			Destroy(element.gameObject);
		}
		elements.Clear();
		end = 0;
	}
}
