/*
 * Loads a prefab from Resources, instantiates it and returns the requested component; the
 * overloads then place it in the world or under a parent.
 */
using UnityEngine;

/// <summary>
/// Spawns prefabs by their Resources path; a missing prefab gives null.
/// </summary>
public static class CreationHelper
{
	public static T Spawn<T>(string prefabPath) where T : Component
	{
		Object prefab = Resources.Load(prefabPath);
		if (prefab == null)
		{
			Debug.LogError("No prefab at " + prefabPath);
			return null;
		}

		// The cast throws if the asset is not a GameObject; GetComponent gives null when the
		// prefab lacks T.
		GameObject go = (GameObject)Object.Instantiate(prefab);
		return go.GetComponent<T>();
	}

	public static T Spawn<T>(string prefabPath, Vector3 position) where T : Component
	{
		T spawned = Spawn<T>(prefabPath);
		if (spawned != null)
		{
			spawned.transform.position = position;
		}
		return spawned;
	}

	public static T SpawnLocal<T>(string prefabPath, Transform parent, Vector3 localPosition) where T : Component
	{
		T spawned = Spawn<T>(prefabPath);
		if (spawned != null)
		{
			// Parenting first makes the local position relative to the new parent.
			spawned.transform.parent = parent;
			spawned.transform.localPosition = localPosition;
		}
		return spawned;
	}

	public static T SpawnScriptInstance<T>(Transform parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}
}
