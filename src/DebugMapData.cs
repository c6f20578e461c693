/*
 * Creates the shared debug map data lazily, spawning its prefab under the persistent anchor on the
 * first read of Instance.
 */
using UnityEngine;

public class DebugMapData : MapData
{
	private const string prefabPath = "Prefabs/DebugMapData";
	
	public static DebugMapData instance;

    public static DebugMapData Instance
    {
        get
        {
			if (instance == null)
                instance = CreationHelper.SpawnLocal<DebugMapData>(prefabPath, PersistentAnchor.Get(), new Vector3());
            return instance;
        }
    }
}
