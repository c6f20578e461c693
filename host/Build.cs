using UnityEngine;

/// <summary>
/// Small helpers for building scene objects the way a scene file would lay them out.
/// </summary>
public static class Build
{
	public static GameObject Go(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Go(name, parent).AddComponent<T>();
	}

	public static TextMesh Text(string name, Transform parent, string text = "")
	{
		TextMesh textMesh = Add<TextMesh>(name, parent);
		textMesh.text = text;
		return textMesh;
	}

	/// <summary>
	/// A tappable button named after the method it calls on its control.
	/// </summary>
	public static T Button<T>(Transform parent, MonoBehaviour control, string methodToCall, string name = null) where T : Button
	{
		T button = Add<T>(name ?? methodToCall, parent);
		button.gameObject.AddComponent<BoxCollider>();
		button.control = control;
		button.methodToCall = methodToCall;
		return button;
	}
}
