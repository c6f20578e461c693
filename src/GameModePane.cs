/*
 * Shows one chapter's game modes in a horizontal scroll list. Load stores the chapter, clears the
 * list and builds one display per mode, while Show and Hide slide the list anchor in from x -4 and
 * out to x 4. Clicking an unlocked mode passes it to MenuControl. A locked mode unlocks for free
 * when it has no price; otherwise a popup offers a store purchase or a resource spend, after which
 * Refresh redraws the displays.
 */
using UnityEngine;

public class GameModePane : Pane {

	private ChapterData parentChapter;

	private GameModeDisplay[] displays;

	public Transform scrollListAnchor;
	public HorizontalScrollList scrollList;
	
	private GameModeData gameModePendingUnlock;

	public string paneTitle = "Tap to Choose Your Mode";

	public override void Init () {
		scrollList.Init();
		base.Init ();
	}
	
	public void Load (ChapterData parentChapter, bool refresh = true) {
		this.parentChapter = parentChapter;
		
		parentChapter.Refresh ();

		this.EraseLast();
		this.LoadNewDisplays();
	}

	protected override void WillShow () {
		base.WillShow ();
		Refresh ();
	}
	
	public override void Show() {
		WillShow ();
		
		scrollListAnchor.SetLocalPositionX(-4);
				
		iTween.MoveTo(scrollListAnchor.gameObject,
              iTween.Hash(      "x", 0f,
                          "time", 0.5f
                          ));
		
		
		this.Invoke(ShowFinished, 0.5f);
	}
	
	public override void Hide() {
		WillHide ();
		
		iTween.MoveTo(scrollListAnchor.gameObject,
              iTween.Hash(      "x", 4f,
                          "time", 0.25f,
                          "easetype", iTween.EaseType.easeInCubic
                          ));
		
		this.Invoke(HideFinished, 0.25f);
	}

	/// <summary>
	/// After the hide delay, any leftover anchor tween is stopped.
	/// </summary>
	protected override void HideFinished () {
		base.HideFinished ();
		
		iTween.Stop(scrollListAnchor.gameObject);
	}

	public override void Refresh () {
		// Does nothing until Load has set both the chapter and the displays.
		if (this.parentChapter != null && displays != null) {
			this.parentChapter.Refresh();
			foreach(GameModeDisplay display in displays) {
				display.Refresh();
			}
		}
	}

	private void EraseLast() {
		scrollList.Clear();
	}

	private void LoadNewDisplays(bool refresh = true) {
		// The array is sized by ModeCount and filled from gameModes in the same order.
		displays = new GameModeDisplay[parentChapter.ModeCount];
		for (int i=0; i<displays.Length; i++) {
			GameModeDisplay display = GameModeDisplay.Create();
			display.Load(this, parentChapter.gameModes[i], scrollList, true);
			scrollList.AddElement(display.transform);
			displays[i] = display;
		}
		
		// Bounds are fitted once, after every display has been added.
		scrollList.FitBoundsToLength();
	}

	/// <summary>
	/// Holds the mode behind the open payment popup; UnlockMoney and UnlockVip both read it.
	/// </summary>
	private GameModeData _gameMode;

	private void TryUnlocking(GameModeData gameMode) {
		_gameMode = gameMode;

		if (gameMode.costToUnlock.HasNoPrices()) {
			//no price, auto unlock
			Unlock(gameMode);
		} else {
			PopupManager.CreateChoosePopup(
				UnlockMoney,
				UnlockVip,
				UnlockWindowCancelled,
				"UNLOCK MODE",
				"CHOOSE PAYMENT",
				string.Empty
               );

			// Stored for UnlockPendingGameMode, which the spend-confirm popup calls.
			gameModePendingUnlock = gameMode;
		}
	}

	private void UnlockMoney() {
		if (Device.IsConnected()) {
			StoreManager.PurchaseItem(_gameMode.purchaseId);
		} else {
			PopupManager.CreatePopup(PopupType.Info, null, null, "INTERNET", "NO INTERNET CONNECTION");
		}
	}

	private void UnlockVip() {
		if (PlayerData.CanSpendResources(_gameMode.costToUnlock)) {
			PopupManager.CreateSpendConfirmPopup(
				_gameMode.costToUnlock,
				UnlockPendingGameMode,
				null,
				"UNLOCK",
				"ARE YOU SURE YOU WANT TO UNLOCK?",
				"UNLOCK"
			);
		} else {
			PopupManager.CreateInsufficientFundsPopup(_gameMode.costToUnlock);
		}
	}
	
	private void UnlockWindowCancelled() {
	}

	private void UnlockPendingGameMode() {
		if(gameModePendingUnlock ) {
			// The cost is spent at confirm time, and the mode unlocks only if spending succeeds.
			bool success = PlayerData.TrySpendingResources(gameModePendingUnlock.costToUnlock);
			if (success) {
				Unlock(gameModePendingUnlock);
			}
		}
	}

	private void Unlock(GameModeData gameMode) {
		gameMode.Unlock();
		this.Refresh();
	}
	
	public void ShowUnlockedPopup() {
	}
	
	public void GameModeClicked(GameModeData clickedMode) {
		if (clickedMode.isUnlocked) {
			GameModeChosen(clickedMode);
		} else {
			TryUnlocking(clickedMode);
		}
	}
	
	public void GameModeChosen(GameModeData chosenMode) {
		MenuControl.instance.GameModePicked(chosenMode);
	}
	
	private void ShowChapters() {
		MenuControl.instance.ShowPane(PaneType.ChooseChapter, true);
	}

	public void LevelupWindowHidden () {
		Refresh();
	}
}
