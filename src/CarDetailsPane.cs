/*
 * Drives the car details screen. LoadCarDetails stores a car, and Refresh rebuilds the whole pane
 * from it: name, showcase model and paint, stat bars, lock display, button state, and buy or
 * refuel prices. Which state it shows depends on ownership, unlock status, refuel delay and
 * energy. Button handlers open spend-confirm popups whose confirm callbacks spend resources and
 * then call Refresh again. Timed Invokes re-run Refresh when delays end and tick the refuel
 * countdown, while showcase mode and show/hide slide the left pane, bottom bar and car picker with
 * half-second tweens guarded by a transition flag.
 */
using UnityEngine;

//the details pane shown next to the car you're about to take
public class CarDetailsPane : Pane {
	
	public CarDetailsUpgradeWindow upgradeWindow;
	private CarData carData;
	public TextMesh carNameDisplay;

	public CarStatBar hitPointsBar;
	public CarStatBar accelerationBar;
	public CarStatBar maxSpeedBar;
	public CarStatBar nitroSpeedBar;
	public CarStatBar nitroAmountBar;

	public CarDetailsLock lockDisplay;
	
	private CarDetailFlow currentFlow;
	
	public MenuCarShowcase carShowcase; //menu car
	
	public CarDetailsButtons buttons;
	public CarDetailsPrice buyPriceDisplay;
	public CarDetailsPrice energyPriceDisplay;
	
	public GameObject leftPane;
	public GameObject bottomBar;
	public GameObject carPick;
	
	/// <summary>
	/// The left pane's Y, captured in Init; the slide tweens use it as the resting spot and it plus
	/// 2 as the hidden spot.
	/// </summary>
	private float initialLeftPanePosition;
	
	private bool isInShowcaseMode;
	/// <summary>
	/// Set for the 0.5 s of a showcase toggle; while it is true, further toggles are ignored and
	/// CanHide returns false.
	/// </summary>
	private bool isInTransition;
	
	public CarDetailsNewCarLabel newCarLabel;
	
	public TextMesh currentPowerDisplay;
	public TextMesh maxPowerDisplay;
	
	public Window insufficientPowerWindow;
	public TextMesh insufficientPowerCurrent;
	public TextMesh insufficientPowerDisplay;
	
	public GameObject specialOffer;
	private bool specialOfferActive;
	
	public GameObject prevCarButton;
	public GameObject nextCarButton;
	public TextMesh specialOfferVipDisplay;
	public TextMesh specialOfferGoldDisplay;
	
	public TextMesh playButtonDisplay;
	
	public FuelWindow fuelWindow;
	
	public GameObject upgradeExclamationMark;
	
	/// <summary>
	/// Grows in Update while the shown car is not owned, and is reset to zero when the player
	/// cycles to another car.
	/// </summary>
	private float timeStaredAtCurrentCar;
	
	public bool SpecialOfferActive {
		get {
			return specialOfferActive;
		}
	}
	
	public override void Init () {
		base.Init ();
		newCarLabel.Init ();
		initialLeftPanePosition = leftPane.transform.position.y;
	}

	/// <summary>
	/// While a promo pack runs, hides the bottom bar and cycling arrows, shows the offer with the
	/// pack's VIP and cash amounts, and loads the pack's car. Otherwise it restores the normal
	/// layout. Update watches for the promo ending and clears it on its own.
	/// </summary>
	public void SetForPromo() {
		DataManager dm = DataManager.Instance;
		if (dm.promoPackManager.IsPromoOngoing) {
			bottomBar.SetActive(false);
			specialOffer.SetActive(true);
			prevCarButton.SetActive(false);
			nextCarButton.SetActive(false);
			specialOfferActive = true;

			PromoPackData packData = dm.promoPackManager.CurrentPack;
			specialOfferVipDisplay.text = " + " + packData.vipAmount.ToString();
			specialOfferGoldDisplay.text = " + " + packData.cashAmount.ToString();

			CarData carData = dm.carDataManager.Find(packData.carId);
			LoadCarDetails(carData);
		} else {
			ClearPromo();
		}
	}

	public void ClearPromo() {
		bottomBar.SetActive(true);
		specialOffer.SetActive(false);
		prevCarButton.SetActive(true);
		nextCarButton.SetActive(true);
		specialOfferActive = false;
	}

	/// <summary>
	/// This overload keeps the previous currentFlow, which decides the isGarage flag passed to the
	/// buttons.
	/// </summary>
	public void LoadCarDetails(CarData data) {
		carData = data;
		Refresh ();
	}
	
	public void LoadCarDetails(CarData data, CarDetailFlow flow) {
		carData = data;
		currentFlow = flow;
		Refresh ();
	}

	public override void Refresh () {

		// The car data is refreshed first so the ownership, delay and energy values read below are
		// current.
		carData.Refresh(true);

		//name
		carNameDisplay.text = carData.displayName;

		// The upgrade window is re-fed only when already open, so it follows the newly loaded car.
		if (upgradeWindow.IsActive()) {
			upgradeWindow.Show(carData);
		}

		carShowcase.ShowCar(carData.model);
		carShowcase.SetColor(carData.CurrentPlayerMenuColor);
		carShowcase.SetDecalColor(carData.CurrentPlayerDecalColor);
		carShowcase.SetDecal(carData.CurrentPlayerDecal);

		RefreshStatBars();
		
		// Drops any pending delayed refresh; a new one is scheduled below only if this car still
		// has a delay.
		this.CancelInvoke(DelayFinished);

		playButtonDisplay.text = "RACE FOR " + MenuControl.instance.ChosenMap.energyCost;

		//buttons
		bool isGarage = (this.currentFlow == CarDetailFlow.Garage);
		if (carData.isOwned) {

			bool needsLongDelay = false;
			bool hasRepairDelay = carData.HasRepairDelay();

			bool hasUpgradeDelay = carData.HasUpgradeDelay();

			// A new car enters showcase mode at once and shows its label, which plays after 5 s;
			// SetNotNew is invoked on the car after 1 s.
			if (carData.isNew) {
				ToggleShowcaseMode(true, true);
				newCarLabel.Toggle(true);
				newCarLabel.PlayDelayed(5f);
				carData.Invoke(carData.SetNotNew, 1f);
			} else {
				newCarLabel.Toggle(false);
			}

			//time lock
			if (hasRepairDelay) {
				// While refueling, the lock shows both the repair delay and the longest upgrade
				// delay, and the energy price offers the skip price instead.
				lockDisplay.ShowTimeLock(
					carData.RepairDelay,
					carData.LongestUpgradeDelay
               	);

				//state
				buttons.SetForState(CarState.BeingRepaired, carData.name, isGarage);

				energyPriceDisplay.SetPrice("SKIP REFUEL", carData.GetRepairSkipPrice());

				needsLongDelay = true;
			} else {
				// CanRepair picks between the refuel-needed buttons and the ready buttons.
				if (carData.CanRepair()) {
					// needs recharge
					buttons.SetForState(CarState.Repairable, carData.name, isGarage);

					RefreshEnergyPriceAndTimer();
				} else {
					//owned, ready.
					buttons.SetForState(CarState.Ready, carData.name, isGarage);
				}
	
				// upgrades
				if (hasUpgradeDelay) {
					// The lock is hidden, then shown with a repair delay of zero, so only the
					// upgrade timer appears.
					lockDisplay.Hide();
					lockDisplay.ShowTimeLock(
						0,
						carData.LongestUpgradeDelay
                	);
					needsLongDelay = true;
				} else {
					lockDisplay.Hide();
				}
				
				//battered, but no rep
				if (!carData.HasFullHitpoints()) {
					// A car short of hit points also schedules the delayed refresh.
					needsLongDelay = true;
				}
			}	

			//delayed refresh
			if (needsLongDelay) {
				// A single Refresh is scheduled after GetShorterDelay seconds. That Refresh
				// cancels and reschedules itself, so refreshes chain until no delay remains.
				this.Invoke(DelayFinished, carData.GetShorterDelay());
			}
			
		} else {

			if (!carData.IsUnlocked) {
				//needs to be unlocked
				if (carData.CanAutoUnlock(PlayerData.Level)) {
					carData.Unlock();
					DataManager.Instance.carDataManager.LastChosen = carData;
					Refresh();
				} else {

					ToggleReady(false);
				
					buttons.SetForState(CarState.Locked, carData.name, isGarage);
	
					// A locked car shows its unlock cost both in the buy price and in the level
					// lock.
					buyPriceDisplay.SetPrice("UNLOCK FOR", carData.unlockCost);

					//time/level lock
					lockDisplay.ShowLevelLock(
						carData.unlockLevel,
						carData.unlockCost
                	);				

				}

			} else {

				//unlocked, can buy
				ToggleReady(false);

				buttons.SetForState(CarState.Unlocked, carData.name, isGarage);

				buyPriceDisplay.SetPrice("BUY FOR", carData.buyCost);

				//no lock
				lockDisplay.Hide();

			}
		}

		// For example, a car at 120 of 200 power shows "POWER 120   (MAX: 200)".
		currentPowerDisplay.text = "POWER " + carData.GetCurrentPower().ToString() + "   (MAX: " + carData.GetMaxPower().ToString() + ")";

		//refresh energy price and timer for counting
		this.CancelInvoke(RefreshEnergyPriceAndTimer);
		// With full hit points or infinite energy, no refuel price is shown. Otherwise the price
		// and countdown are shown now and then updated every 1.01 s until the next Refresh cancels
		// them.
		if (carData.HasFullHitpoints() || carData.HasInfiniteEnergy) {
			energyPriceDisplay.SetForNone("REFUEL");
		} else {
			RefreshEnergyPriceAndTimer();
			this.InvokeRepeating(RefreshEnergyPriceAndTimer, 1.01f, 1.01f); //all existing things seem to hide the timer at the end of the countdown so let's add some time
		}

		// The exclamation mark appears when any upgrade of an owned car is affordable.
		upgradeExclamationMark.SetActive(CanUpgradeAnything());
	}

	private bool CanUpgradeAnything() {
		// True only for an owned car where at least one of four properties has a next level the
		// player can pay for: drivetrain acceleration, drivetrain top speed, nitro speed, or nitro
		// tanks. Hit points are not checked.
		return carData.isOwned && (CanUpgrade(carData.dtData.accelTime) || CanUpgrade(carData.dtData.maxSpeed) || CanUpgrade(carData.nitroData.maxSpeed) || CanUpgrade(carData.nitroData.tanks));
	}

	private bool CanUpgrade (DataProperty prop) {
		return prop.HasNextLevel && PlayerData.CanSpendResources(prop.NextPrice);
	}

	/// <summary>
	/// With infinite energy the hit points bar shows the infinite state. Otherwise it gets the stat
	/// data plus the remaining player hit points, while the other four bars get stat data only.
	/// </summary>
	private void RefreshStatBars() {
		if (carData.HasInfiniteEnergy) {
			hitPointsBar.SetForInf();
		} else {
			hitPointsBar.SetForActual(carData.GetStatData(CarStatType.HitPoints), carData.RemainingPlayerHitpoints);
		}
		accelerationBar.SetForActual(carData.GetStatData(CarStatType.Acceleration));
		maxSpeedBar.SetForActual(carData.GetStatData(CarStatType.MaxSpeed));
		nitroSpeedBar.SetForActual(carData.GetStatData(CarStatType.NitroSpeed));
		nitroAmountBar.SetForActual(carData.GetStatData(CarStatType.NitroAmount));
	}

	private void ToggleReady(bool ready) {
	}

	public void UpgradeWindowHidden() {
		Refresh();
	}

	private void DelayFinished() {
		this.Refresh();
	}

	/// <summary>
	/// Does nothing unless something needs repair and no refuel delay is running. With enough funds
	/// it opens a confirm popup calling ConfirmRepair; without, an insufficient-funds popup for the
	/// same price.
	/// </summary>
	public void Repair() {
		if (carData.HasAnythingToRepair()) {
			if (!carData.HasRepairDelay()) {
				if (PlayerData.CanSpendResources(carData.GetRepairPrice())) {
					PopupManager.CreateSpendConfirmPopup(
						carData.GetRepairPrice(),
						ConfirmRepair,
						null,
						"Refuel",
						"Are you sure you want to refuel?",
						"REFUEL"
                   	);
				} else { 
					PopupManager.CreateInsufficientFundsPopup(carData.GetRepairPrice());
				}
			}
		}
	}

	public void ConfirmRepair() {
		// The price is re-read at confirm time, and energy is refilled only when the spend
		// succeeds; a failed spend leaves everything unchanged.
		Price price = carData.GetRepairPrice();
		bool success = PlayerData.TrySpendingResources(price);
		if (success) {
			carData.RefillEnergy();
			Refresh();
			
			Notifications.Instance.AskForNotifs();
		}
	}

	/// <summary>
	/// Same two-step pattern as Repair, using the skip price; the confirm callback finishes the
	/// repair instead of refilling energy.
	/// </summary>
	public void SkipRepair() {
		if (PlayerData.CanSpendResources(carData.GetRepairSkipPrice())) {
			PopupManager.CreateSpendConfirmPopup(
				carData.GetRepairSkipPrice(),
				ConfirmSkipRepair,
				null,
				"REPAIR",
				"ARE YOU SURE YOU WANT TO SKIP?",
				"SKIP"
               	);
		} else {
			PopupManager.CreateInsufficientFundsPopup(carData.GetRepairSkipPrice());
		}
	}

	public void ConfirmSkipRepair() {
		bool success = PlayerData.TrySpendingResources(carData.GetRepairSkipPrice());
		if (success) {
			carData.FinishRepair();
		Refresh();
			
		}
	}

	public void Unlock() {
		if (PlayerData.CanSpendResources(carData.unlockCost)) {
			PopupManager.CreateSpendConfirmPopup(
				carData.unlockCost,
				ConfirmUnlock,
				null,
				"UNLOCK",
				"DO YOU WANT TO UNLOCK\n" + carData.displayName + "?",
				"UNLOCK"
               	);
		} else {
			PopupManager.CreateInsufficientFundsPopup(carData.unlockCost);
		}
	}

	public void ConfirmUnlock() {
		bool success = PlayerData.TrySpendingResources(carData.unlockCost);
		if (success) {
			// Paying the unlock cost both unlocks and buys the car, so it becomes owned without
			// paying buyCost.
			carData.Unlock();
			carData.Buy();
			Refresh();
		}
	}

	public void Buy() {
		if (PlayerData.CanSpendResources(carData.buyCost)) {
			PopupManager.CreateSpendConfirmPopup(
				carData.buyCost,
				ConfirmBuy,
				null,
				"BUY",
				"DO YOU WANT TO BUY\n" + carData.displayName + "?",
				"BUY"
               	);
		} else {
			// Without funds, the popup gets a reason key built from the car id, ending in cash
			// when the buy cost has a gold price and in vip otherwise.
			string reason;
			if (carData.buyCost.HasGoldPrice()) {
				reason = "purchase.car" + carData.id + ".not_enough.cash";
			} else {
				reason = "purchase.car" + carData.id + ".not_enough.vip";
			}
			PopupManager.CreateInsufficientFundsPopup(carData.buyCost, reason);
		}
	}

	public void ConfirmBuy() {
		bool success = PlayerData.TrySpendingResources(carData.buyCost);
		if (success) {
			carData.Buy();
			Refresh();
		}
	}

	public void CycleColor() {
		// Advances the colour on the car data and pushes only that colour to the showcase, without
		// a full Refresh.
		carData.CycleColorForward();
		carShowcase.SetColor(carData.CurrentPlayerMenuColor);
	}

	public void CycleDecalColor() {
		carData.CycleDecalsColorForward();
		carShowcase.SetDecalColor(carData.CurrentPlayerDecalColor);
	}

	public void CycleDecal() {
		carData.CycleDecalsForward();
		carShowcase.SetDecal(carData.CurrentPlayerDecal);
	}

	private void ChooseCurrentCarAndContinue(bool force = false) {
		// Only an owned car with no refuel delay is handed to MenuControl; force comes from the
		// play-anyway path.
		if (carData.IsOwned && !carData.HasRepairDelay()) {
			MenuControl.instance.CarPicked(carData, force);
		}
	}

	public void CycleCarNextAction() {
		this.ReportTimeLookedAtCar();
		// With the upgrade window open, cycling steps through owned cars only; otherwise it steps
		// through all cars.
		if (upgradeWindow.IsActive()){
			MenuControl.instance.ChooseNextOwnedCar();
		} else {
			MenuControl.instance.ChooseNextCar();
		}
	}

	public void CycleCarPrevAction() {
		this.ReportTimeLookedAtCar();
		if (upgradeWindow.IsActive()) {
			MenuControl.instance.ChoosePreviousOwnedCar();
		} else {
			MenuControl.instance.ChoosePreviousCar();
		}
	}

	private void ReportTimeLookedAtCar() {
		if (this.timeStaredAtCurrentCar > 0f) {
			this.timeStaredAtCurrentCar = 0f;
		}
	}

	/// <summary>
	/// Snaps the three parts to hidden spots (car picker at y 2, bottom bar at -1.4, left pane 2
	/// above its start). It then tweens them to their resting spots over 0.5 s with an easeOutBack
	/// overshoot.
	/// </summary>
	private void MoveUIIn() {
		carPick.transform.SetLocalPositionY(  2f);
		bottomBar.transform.SetLocalPositionY(-1.4f);
		leftPane .transform.SetLocalPositionY(initialLeftPanePosition + 2f);

		iTween.MoveTo(carPick,
              iTween.Hash(       "y",  0.785f,
                          "time", 0.5f,
                          "easetype", iTween.EaseType.easeOutBack
                          ));
		iTween.MoveTo(bottomBar,
              iTween.Hash(      "y", -0.546,
                          "time", 0.5f,
                          "easetype", iTween.EaseType.easeOutBack
                          ));
		iTween.MoveTo(leftPane,
              iTween.Hash(       "y", this.initialLeftPanePosition,
                          "time", 0.5f,
                          "easetype", iTween.EaseType.easeOutBack
                          ));
	}

	private void MoveUIOut() {
		// Running tweens are stopped first so an unfinished slide-in does not compete with the
		// slide-out.
		iTween.Stop (carPick);
		iTween.Stop (bottomBar);
		iTween.Stop (leftPane);
		iTween.MoveTo(carPick,
              iTween.Hash(      "y", 2f,
                          "time", 0.5f,
                          "easetype", iTween.EaseType.easeInBack
                          ));
		iTween.MoveTo(bottomBar,
              iTween.Hash(      "y", -1.6f,
                          "time", 0.5f,
                          "easetype", iTween.EaseType.easeInBack
                          ));
		iTween.MoveTo(leftPane,
              iTween.Hash(      "y", initialLeftPanePosition + 2f,
                          "time", 0.5f,
                          "easetype", iTween.EaseType.easeInBack
                          ));
	}

	public void ToggleShowcaseMode() {
		// Flips the current mode, without the new-car flag.
		this.ToggleShowcaseMode(!this.isInShowcaseMode, false);
	}

	private void ToggleShowcaseMode(bool enable, bool newCar = false) {
		// Acts only when no transition runs and the requested state differs from the current one.
		// For example, enable true while already in showcase gives true XOR true, which is false,
		// so the call is ignored.
		if (!isInTransition && (enable ^ isInShowcaseMode)) {
			isInTransition = true;
			if (enable) {
				MoveUIOut();
				carShowcase.ToggleShowcaseMode(true, 0.5f, newCar);
				isInShowcaseMode = true;
			} else {
				MoveUIIn();
				carShowcase.ToggleShowcaseMode(false, 0.5f, newCar);
				isInShowcaseMode = false;
				
				if (newCarLabel.IsActive()) {
					newCarLabel.Toggle(false);
				}
			}
			// Clears the transition flag after 0.5 s, matching the tween length.
			this.Reinvoke(ShowcaseModeToggleFinished, 0.5f);
		}
	}

	private void ShowcaseModeToggleFinished() {
		isInTransition = false;
	}

	protected override void WillShow () {
		if (upgradeWindow.IsActive()) {
			upgradeWindow.Hide();
		}
		base.WillShow ();
	}

	/// <summary>
	/// A car flagged new skips the slide-in, matching the showcase mode that Refresh enters for new
	/// cars.
	/// </summary>
	public override void Show() {
		this.WillShow();
		this.Invoke(ShowFinished, 0.5f);
		if (!carData.isNew) {
			MoveUIIn();
		}
		carShowcase.Show();
	}

	public override void Hide() {
		this.WillHide();
		MoveUIOut();
		this.Invoke(HideFinished, 0.5f);
	}

	/// <summary>
	/// Leaving while a special offer is active also asks for notifications.
	/// </summary>
	protected override void WillHide () {
		carShowcase.Hide();
		
        upgradeWindow.Hide();
		
		base.WillHide ();

		if (this.SpecialOfferActive) {
			Notifications.Instance.AskForNotifs();
		}
	}

	public override bool CanHide () {
		// The pane refuses to hide while an overlay window, showcase mode or a transition is
		// active. PrepareToHide then closes one layer per call in the order fuel, power, upgrade,
		// showcase.
		return !upgradeWindow.IsActive()
			 && !this.isInShowcaseMode
			 && !this.isInTransition
			 && !this.insufficientPowerWindow.IsActive()
			 && !this.fuelWindow.IsActive();
	}

	public override void PrepareToHide () {
		if (fuelWindow.IsActive()) {
			fuelWindow.Hide();
		} else if (insufficientPowerWindow.IsActive()) {
			insufficientPowerWindow.Hide();
		} else if (upgradeWindow.IsActive()) {
			upgradeWindow.Hide();
		} else if(this.isInShowcaseMode) {
			this.ToggleShowcaseMode(false);
		}
	}

	/// <summary>
	/// Fills the window with the required power and the car's current power before showing it.
	/// </summary>
	public void ShowInsufficientPowerWindow(int requiredPower) {
		insufficientPowerDisplay.text = requiredPower.ToString();
		insufficientPowerCurrent.text = carData.GetCurrentPower().ToString();
		insufficientPowerWindow.Show ();
	}

	private void RepairAction() {
		// Refuels only an owned car, and closes the fuel window either way.
		if (carData.IsOwned) Repair ();
		if (fuelWindow.IsActive()) {
			fuelWindow.Hide();
		}
	}
	private void ResprayAction() {
		CycleColor ();
	}
	private void ResprayDecal() {
		CycleDecalColor ();
	}
	private void ChangeDecal() {
		CycleDecal ();
	}
	private void CloseInsufficientPowerWindow() {
		insufficientPowerWindow.Hide ();
	}
	private void InsufficientPowerUpgradesAction() {
		UpgradesAction ();
	}
	private void UpgradesAction() {
		// Closes the insufficient-power and fuel windows around opening the upgrade window, which
		// opens only for an owned car.
		if (insufficientPowerWindow.IsActive()) {
			CloseInsufficientPowerWindow ();
		}
		if (carData.IsOwned) upgradeWindow.Show (carData);
		if (fuelWindow.IsActive()) {
			fuelWindow.Hide();
		}
	}

	private void InsufficientPowerPlayAnywayAction() {
		MenuControl.isTrial = false;
		// Passes force, unlike PlayAction; both clear the trial flag first.
		if (carData.IsOwned) ChooseCurrentCarAndContinue(true);
	}

	private void PlayAction() {
		MenuControl.isTrial = false;
		if(carData.IsOwned) ChooseCurrentCarAndContinue();
	}
	
	/// <summary>
	/// A trial picks the car even when it is not owned, bypassing the ownership and delay checks.
	/// It also saves a PlayerPrefs flag keyed by the car's name.
	/// </summary>
	private void PlayTrialAction() {
		MenuControl.isTrial = true;
		MenuControl.instance.CarPicked(carData, false);
		PlayerPrefs.SetInt("PlayedTial"+carData.name, 1);
		PlayerPrefs.Save();
	}

	private void SkipAction() {
		SkipRepair ();
	}
	
	private void UnlockAction() {
		Unlock ();
	}
	
	private void BuyAction() {
		Buy ();
	}

	private void BuyAction2() {
		// Starts a store purchase by the car's purchaseId only when the device is connected;
		// otherwise it shows an info popup.
		if (Device.IsConnected()) {
			StoreManager.PurchaseItem(carData.purchaseId);
		} else {
			PopupManager.CreatePopup(PopupType.Info, null, null, "INTERNET", "NO INTERNET CONNECTION");
		}
	}

	private void BuyPromoAction() {
		PromoPackManager pm = DataManager.Instance.promoPackManager;
		StoreManager.PurchaseItem(pm.CurrentPack.iapId);
	}

	public void ShowInsufficientFuelWindow() {
		// The fuel window offers its upgrade option only when hit points have a next level.
		fuelWindow.SetUpgradeActive(carData.hitPoints.HasNextLevel);
		fuelWindow.Show();
	}
	
	private void CloseInsufficientFuelAction() {
		fuelWindow.Hide();
	}
	
	private void Update () {
		if (!carData.IsOwned) {
			timeStaredAtCurrentCar += Time.deltaTime;
		}
		// When the promo ends, ClearPromo resets specialOfferActive, so this clear-and-refresh
		// runs once.
		if (this.specialOfferActive && !DataManager.Instance.promoPackManager.IsPromoOngoing) {
			this.ClearPromo();
			this.Refresh();
		}
	}

	private void RefreshEnergyPriceAndTimer () {
		//time until refuel
		energyPriceDisplay.SetPriceAndTime("REFUEL FOR", carData.GetRepairPrice(), carData.energyTimer.NextRefillSeconds);
	}
}
