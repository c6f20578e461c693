/*
 * Runs the main menu: Show fades the background in and slides the play bar from y -1 up to -0.8
 * over 0.5 s, and Hide reverses both. HideFinished stops leftover tweens, and the action methods
 * hand navigation to MenuControl.
 */
using UnityEngine;

public class MainPane : Pane {
	public GameObject playBar;

	public GameObject bg;

	public PromoPackMainDisplay promoDisplay;

	public override void Show() {
		WillShow ();
		
		playBar.transform.SetLocalPositionY(-1);

		iTween.FadeTo(bg, 1f, 0.5f);
		
		iTween.MoveTo(playBar,
              iTween.Hash(      "y", -0.8f,
                          "time", 0.5f,
                          "easetype", iTween.EaseType.easeOutBack
                          ));
		
		
		this.Invoke(ShowFinished, 0.5f);

		promoDisplay.Refresh();
	}
	
	public override void Hide() {
		WillHide ();

		iTween.Stop(playBar);

		iTween.FadeTo(bg, 0f, 0.5f);
		
		iTween.MoveTo(playBar,
              iTween.Hash(      "y", -1f,
                          "time", 0.5f,
                          "easetype", iTween.EaseType.easeInBack
                          ));
		
		
		this.Invoke(HideFinished, 0.5f);
	}

	protected override void HideFinished () {
		base.HideFinished ();

		iTween.Stop(playBar);
		iTween.Stop(bg);
	}

	private void ShowGarageAction() {
		MenuControl.instance.ShowPane(PaneType.Garage, true);
	}
	
	private void ShowSingleAction() {
		MenuControl.instance.ShowSinglePlayer();
	}

	private void Restore() {
		// Sets the store's IsLocked flag before restoring transactions, so presses are ignored
		// until the flag is cleared.
		if (!StoreManager.IsLocked) {
			StoreManager.IsLocked = true;
			Unibiller.restoreTransactions();
		}
	}
	
	private void SpecialPackAction() {
		MenuControl.instance.ShowPromo(false);
	}
	
	private void ShowAchievsAction() {
		MenuControl.instance.ShowPane(PaneType.Achievements, true);
	}
	
	private void ShowShopAction() {
		MenuControl.instance.ShowShop();
	}
	
	private void SettingsAction() {
		MenuControl.instance.ShowOptions();
	}
	
	private void ExitAction() {
		MenuControl.instance.GoBack();
	}
}
