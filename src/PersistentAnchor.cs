using UnityEngine;

/// <summary>
/// A root object kept across scene loads, for managers that must live for the whole session.
/// </summary>
public static class PersistentAnchor
{
	static Transform anchor;

	public static Transform Get()
	{
		if (anchor == null)
		{
			GameObject go = new GameObject("PersistentAnchor");
			Object.DontDestroyOnLoad(go);
			anchor = go.transform;
		}
		return anchor;
	}
}
