using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The device back key goes to the last registered backable: a popup over a pane, the loader over
/// the menu.
/// </summary>
public static class EscapeButtonHandler
{
	static List<IEscapeBackable> backables = new List<IEscapeBackable>();

	public static void Init()
	{
		PersistentAnchor.Get().gameObject.AddComponent<Listener>();
	}

	/// <summary>
	/// A backable registered again moves to the top.
	/// </summary>
	public static void Register(IEscapeBackable backable)
	{
		backables.Remove(backable);
		backables.Add(backable);
	}

	public static void Deregister(IEscapeBackable backable)
	{
		backables.Remove(backable);
	}

	static void EscapePressed()
	{
		// Destroyed objects left registered by a scene change are dropped, not called.
		backables.RemoveAll(b => b is Object && !(Object)b);

		if(backables.Count > 0)
		{
			backables[backables.Count - 1].EscapeButtonAction();
		}
	}

	class Listener : MonoBehaviour
	{
		void Update()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				EscapePressed();
			}
		}
	}
}
