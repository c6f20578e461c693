using UnityEngine;

/// <summary>
/// A window over a pane: shown while its GameObject is active.
/// </summary>
public class Window : MonoBehaviour
{
	public bool IsActive()
	{
		return gameObject.activeSelf;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	void CloseAction()
	{
		Hide();
	}
}
