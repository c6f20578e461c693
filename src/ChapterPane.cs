/*
 * Builds and refreshes the chapter picker: Init binds each preset display to the matching chapter
 * and the scroll list, and a chosen chapter is passed to MenuControl.
 */
using UnityEngine;

public class ChapterPane : Pane {
	public ChapterDataManager chapterDatas;
	
	public HorizontalScrollList scrollList;
	public ChapterDisplay[] chapterDisplays;

	public string paneTitle = "Tap to Choose Your Chapter";

	public override void Init () {
		scrollList.Init();

		chapterDatas = DataManager.Instance.chapterDataManager;

		int i;
		// Displays are indexed by chapter, so chapterDisplays needs at least as many entries as
		// there are chapters.
		for (i=0; i<chapterDatas.Count; i++) {
			chapterDisplays[i].Init(this, chapterDatas[i], scrollList);
		}

		base.Init ();
	}

	public override void Refresh () {
		int i;
		for (i=0; i<chapterDatas.Count; i++) {
			chapterDisplays[i].Refresh();
		}
	}

	public void ChooseChapter(ChapterData chapterData) {
		MenuControl.instance.ChapterPicked(chapterData);
	}

	public void BackAction() {
		this.Back();
	}
}
