using UnityEngine;

/// <summary>
/// One chapter of the chapter pane: how many of its modes are unlocked. Tapping it chooses it.
/// </summary>
public class ChapterDisplay : MonoBehaviour
{
	public TextMesh progressDisplay;

	ChapterPane pane;
	ChapterData chapterData;

	public void Init(ChapterPane pane, ChapterData chapterData, HorizontalScrollList scrollList)
	{
		this.pane = pane;
		this.chapterData = chapterData;
		scrollList.AddElement(transform);
		Refresh();
	}

	public void Refresh()
	{
		int unlocked = 0;
		foreach(GameModeData mode in chapterData.gameModes)
		{
			if(mode.isUnlocked)
			{
				unlocked++;
			}
		}
		progressDisplay.text = unlocked + "/" + chapterData.ModeCount + " MODES UNLOCKED";
	}

	void ClickAction()
	{
		pane.ChooseChapter(chapterData);
	}
}
