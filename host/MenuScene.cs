/*
 * Builds the main menu scene and the prefabs the menu spawns from code, by registering one builder
 * delegate with Player per scene name or Resources path. BuildMenu makes a MenuControl root,
 * builds each pane as its child through Pane, and stores every pane in a field of MenuControl; the
 * player info bar and the video button are separate root objects. Buttons come from Btn, which
 * wraps Build.Button, so a button's object is named after the method its tap calls on its control,
 * and its label is a TextMesh on that same object. Chapter and shop entry counts are read from
 * DataManager.Instance when the menu is built.
 */
using System;
using UnityEngine;

/// <summary>
/// The "Menu" scene and the prefabs the menu spawns. Buttons are named after the method they call
/// (tap PlayAction) and carry their label as text, so the screen lists "PlayAction: RACE FOR 2";
/// every pane has a "Back" button; list entries are named by place or id (Mode1, Map2, Car3,
/// ShopItem1, Claim1).
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Fixed number of rows in the results pane; BuildResultsPane names their parts Place1 to
	/// Place8, Racer1 to Racer8 and so on, counting from one.
	/// </summary>
	const int resultRows = 8;
	/// <summary>
	/// Number of step texts in each map reward group display, named Step1 to Step4.
	/// </summary>
	const int rewardSteps = 4;

	public static void Register()
	{
		// Only the builder delegate is stored here; nothing is built until Player asks for the
		// scene.
		Player.RegisterScene("Menu", BuildMenu);

		// The arguments after the object name are method and label pairs, so this popup gets two
		// buttons: ConfirmAction labelled OK and CloseAction labelled CLOSE.
		Player.RegisterPrefab(PopupManager.confirmPopupPath, () => Popup<Popup>("Popup", "ConfirmAction", "OK", "CloseAction", "CLOSE"));
		Player.RegisterPrefab(PopupManager.spendConfirmPopupPath, BuildSpendPopup);
		// The choose popup gets three buttons: two confirm choices and a cancel that calls
		// CloseAction.
		Player.RegisterPrefab(PopupManager.infoPopupChoose, () => Popup<ChoosePopup>("PopupChoose", "ConfirmAction1", "BUY IN STORE", "ConfirmAction2", "PAY WITH VIP", "CloseAction", "CANCEL"));
		// Four pairs give four buttons: three answers that call LowAction, midAction and
		// HighAction, and a CloseAction labelled LATER.
		Player.RegisterPrefab(PopupManager.infoPopupRater, () => Popup<RaterPopup>("PopupRater", "LowAction", "NOT REALLY", "midAction", "IT'S OK", "HighAction", "LOVE IT", "CloseAction", "LATER"));
		// The thanks popup reuses the RaterPopup component with only a confirm and a close button.
		Player.RegisterPrefab(PopupManager.infoPopupThanks, () => Popup<RaterPopup>("PopupRaterThanks", "ConfirmAction", "OK", "CloseAction", "CLOSE"));
		// These two popups have their own builders because they add children beyond the title, the
		// body and the pair buttons.
		Player.RegisterPrefab(PopupManager.insufficientFundsPopupPath, BuildFundsPopup);

		Player.RegisterPrefab("Prefabs/AchievementDisplay", BuildAchievementDisplay);
		// The lambda gets the new display component and its transform; the name text goes on the
		// entry's own object, and the other texts go on new children.
		Player.RegisterPrefab("Prefabs/GameModeDisplay", () => Display<GameModeDisplay>((d, t) => { d.nameDisplay = Text(t.gameObject); d.lockDisplay = Build.Text("ModeLock", t); d.progressDisplay = Build.Text("ModeProgress", t); }));
		Player.RegisterPrefab("Prefabs/MapDisplay", () => Display<MapDisplay>((d, t) => { d.nameDisplay = Text(t.gameObject); d.typeDisplay = Build.Text("MapType", t); d.lockDisplay = Build.Text("MapLock", t); d.trophyDisplay = Build.Text("MapTrophy", t); }));
		Player.RegisterPrefab("Prefabs/GarageCarDisplay", () => Display<GarageCarDisplay>((d, t) => { d.nameDisplay = Text(t.gameObject); d.stateDisplay = Build.Text("CarState", t); d.powerDisplay = Build.Text("CarPower", t); }));
		Player.RegisterPrefab("Prefabs/MapRewardGroupDisplay", BuildRewardGroupDisplay);
		Player.RegisterPrefab("Prefabs/SFXManager", BuildSfxManager);
	}

	#region Helpers

	/// <summary>
	/// Unlike Build.Text, which makes a new child object, this adds the TextMesh to the given
	/// object itself, so a button's label and its text field share one component.
	/// </summary>
	static TextMesh Text(GameObject go, string text = "")
	{
		TextMesh textMesh = go.AddComponent<TextMesh>();
		textMesh.text = text;
		return textMesh;
	}

	/// <summary>
	/// A menu button showing its label (none when label is null).
	/// </summary>
	static T Btn<T>(Transform parent, MonoBehaviour control, string method, string label, string name = null) where T : Button
	{
		T button = Build.Button<T>(parent, control, method, name);
		// A null label adds no TextMesh, so GetComponent<TextMesh> on that button returns null; an
		// empty string still adds one, which is how later code gets an empty text to fill in.
		if (label != null)
		{
			Text(button.gameObject, label);
		}
		return button;
	}

	/// <summary>
	/// Shorthand for the common case of a plain MenuButton.
	/// </summary>
	static MenuButton Btn(Transform parent, MonoBehaviour control, string method, string label, string name = null)
	{
		return Btn<MenuButton>(parent, control, method, label, name);
	}

	static T Colored<T>(Transform parent, MonoBehaviour control, string method, string label) where T : ColoredMenuButton
	{
		// The child SpriteRenderer named Underlay is what the underlay field points to; the repair
		// button's pulser later tints it.
		T button = Btn<T>(parent, control, method, label);
		button.underlay = Build.Add<SpriteRenderer>("Underlay", button.transform);
		return button;
	}

	static ColoredMenuButtonWithLabel LabelledButton(Transform parent, string name)
	{
		// No control and no method are set, so the name argument alone names the object; the empty
		// label still adds the TextMesh that labelDisplay points to.
		ColoredMenuButtonWithLabel button = Btn<ColoredMenuButtonWithLabel>(parent, null, null, string.Empty, name);
		button.underlay = Build.Add<SpriteRenderer>("Underlay", button.transform);
		button.labelDisplay = button.GetComponent<TextMesh>();
		return button;
	}

	static T Pane<T>(Transform root, string name, PaneType type, string title) where T : Pane
	{
		// The pane is a child of the menu root, and MenuControl gets it through the field the
		// caller assigns.
		T pane = Build.Add<T>(name, root);
		pane.type = type;
		// Every pane starts hidden.
		pane.gameObject.SetActive(false);
		if (title != null)
		{
			// The title object is named from the pane, e.g. "MapPane" gives "MapTitle"; a null
			// title adds no title text, so a pane that sets its own title text is not given two.
			Build.Text(name.Replace("Pane", "Title"), pane.transform, title);
		}
		// Main and Results get no back button; every other pane gets one named "Back", calling
		// BackAction on the chapter pane, CloseAction on the map rewards pane and Back on the
		// rest.
		if (type != PaneType.Main && type != PaneType.Results)
		{
			Btn(pane.transform, pane, type == PaneType.ChooseChapter ? "BackAction" : type == PaneType.MapRewards ? "CloseAction" : "Back", "BACK", "Back");
		}
		return pane;
	}

	/// <summary>
	/// Windows and popups sit nearer the camera than the panes, so their buttons win a tap.
	/// </summary>
	static T MakeWindow<T>(Transform parent, string name, string text) where T : Component
	{
		T window = Build.Add<T>(name, parent);
		// z of -1 puts the window one unit in front of the pane it is a child of.
		window.transform.localPosition = new Vector3(0, 0, -1);
		Build.Text(name + "Text", window.transform, text);
		// Windows start hidden, as panes do.
		window.gameObject.SetActive(false);
		return window;
	}

	static Material Mat(string name)
	{
		// A material with a null shader, with only its name set, so code that looks materials up
		// by name still finds one.
		return new Material((Shader)null) { name = name };
	}

	#endregion

	#region Scene

	static void BuildMenu()
	{
		MenuControl menu = Build.Add<MenuControl>("MenuControl");
		Transform root = menu.transform;

		// The info bar is a root object, not a child of MenuControl.
		menu.playerInfoBar = BuildInfoBar();

		InstantVideo video = Build.Add<InstantVideo>("InstantVideo");
		// The video button is stored as a GameObject, a child of the InstantVideo object, and
		// calls WatchVideoAction on it.
		video.button = Btn(video.transform, video, "WatchVideoAction", "FREE VIDEO").gameObject;

		menu.mainPane = BuildMainPane(root);

		ChapterPane chapters = Pane<ChapterPane>(root, "ChapterPane", PaneType.ChooseChapter, null);
		// The title text takes paneTitle from the component right after it is added, so it shows
		// whatever that field holds at creation; Pane was given a null title so no second title is
		// made.
		Build.Text("ChapterTitle", chapters.transform, chapters.paneTitle);
		chapters.scrollList = Build.Add<HorizontalScrollList>("ChapterList", chapters.transform);
		// One display per chapter in the data; with no chapters the array is empty and the loop
		// adds nothing.
		chapters.chapterDisplays = new ChapterDisplay[DataManager.Instance.chapterDataManager.Count];
		for (int i = 0; i < chapters.chapterDisplays.Length; i++)
		{
			// The button is built with no control because the ChapterDisplay does not exist until
			// it is added to the button's object; the next line points the button at it, so a tap
			// on "Chapter1" calls ClickAction on its display.
			ChapterDisplay display = Btn<MenuButton>(chapters.transform, null, "ClickAction", "CHAPTER " + (i + 1), "Chapter" + (i + 1)).gameObject.AddComponent<ChapterDisplay>();
			display.GetComponent<MenuButton>().control = display;
			display.progressDisplay = Build.Text("ChapterProgress", display.transform);
			chapters.chapterDisplays[i] = display;
		}
		menu.chapterPane = chapters;

		GameModePane modes = Pane<GameModePane>(root, "GameModePane", PaneType.GameMode, null);
		Build.Text("GameModeTitle", modes.transform, modes.paneTitle);
		// The list hangs under its own anchor rather than directly under the pane, and the pane
		// keeps that anchor in scrollListAnchor.
		modes.scrollListAnchor = Build.Go("ModeAnchor", modes.transform).transform;
		modes.scrollList = Build.Add<HorizontalScrollList>("ModeList", modes.scrollListAnchor);
		Btn(modes.transform, modes, "ShowChapters", "CHAPTERS");
		menu.gameModePane = modes;

		MapPane maps = Pane<MapPane>(root, "MapPane", PaneType.Map, "Tap to Choose Your Map");
		maps.scrollListAnchor = Build.Go("MapAnchor", maps.transform).transform;
		maps.scrollList = Build.Add<HorizontalScrollList>("MapList", maps.scrollListAnchor);
		Btn(maps.transform, maps, "RewardsAction", "REWARDS");
		menu.mapPane = maps;

		MapRewardsPane rewards = Pane<MapRewardsPane>(root, "MapRewardsPane", PaneType.MapRewards, "MAP REWARDS");
		rewards.scrollList = Build.Add<VerticalScrollList>("RewardList", rewards.transform);
		menu.mapRewardsPane = rewards;

		menu.carDetailsPane = BuildCarDetailsPane(root);

		GaragePane garage = Pane<GaragePane>(root, "GaragePane", PaneType.Garage, "GARAGE");
		garage.scrollList = Build.Add<HorizontalScrollList>("GarageList", garage.transform);
		menu.garagePane = garage;

		menu.shopPane = BuildShopPane(root);
		menu.optionsPane = BuildOptionsPane(root);

		AchievementsPane achievements = Pane<AchievementsPane>(root, "AchievementsPane", PaneType.Achievements, "ACHIEVEMENTS");
		achievements.scrollList = Build.Add<VerticalScrollList>("AchievementList", achievements.transform);
		menu.achievementsPane = achievements;

		menu.resultsPane = BuildResultsPane(root);
	}

	static PlayerInfoBar BuildInfoBar()
	{
		PlayerInfoBar bar = Build.Add<PlayerInfoBar>("PlayerInfoBar");
		// Each item is a child of the bar with its TextMesh on the item's own object.
		Func<string, PlayerInfoBarItem> item = name =>
		{
			PlayerInfoBarItem barItem = Build.Add<PlayerInfoBarItem>(name, bar.transform);
			barItem.display = Text(barItem.gameObject);
			return barItem;
		};
		bar.goldDisplay = item("Gold");
		bar.vipDisplay = item("Vip");
		bar.levelDisplay = item("Level");
		bar.xpBarDisplay = Build.Add<ProgressBar>("XpBar", bar.transform);
		// The XP bar's fill is a plain empty child stored in the bar's bar field.
		bar.xpBarDisplay.bar = Build.Go("XpFill", bar.xpBarDisplay.transform).transform;
		bar.shopButton = Btn(bar.transform, bar, "ShopAction", "SHOP").gameObject;
		return bar;
	}

	static MainPane BuildMainPane(Transform root)
	{
		MainPane main = Pane<MainPane>(root, "MainPane", PaneType.Main, "MAIN MENU");
		Transform t = main.transform;
		main.bg = Build.Go("Background", t);
		main.playBar = Build.Go("PlayBar", t);
		Btn(main.playBar.transform, main, "ShowSingleAction", "PLAY");
		Btn(t, main, "ShowGarageAction", "GARAGE");
		Btn(t, main, "ShowShopAction", "SHOP");
		// The achievements button is an AchievementsButton rather than a MenuButton, and gets its
		// own named material.
		Btn<AchievementsButton>(t, main, "ShowAchievsAction", "ACHIEVEMENTS").mat = Mat("AchievementsGlow");
		Btn(t, main, "SettingsAction", "SETTINGS");
		Btn(t, main, "Restore", "RESTORE PURCHASES");
		Btn(t, main, "ExitAction", "EXIT");

		// A null label leaves the promo button without a TextMesh, so the one added below as
		// offerDisplay is its only text.
		GameObject promo = Btn(t, main, "SpecialPackAction", null).gameObject;
		main.promoDisplay = promo.AddComponent<PromoPackMainDisplay>();
		main.promoDisplay.offerDisplay = Text(promo);
		return main;
	}

	static CarDetailsPane BuildCarDetailsPane(Transform root)
	{
		// No title, so the pane gets only its back button from Pane.
		CarDetailsPane p = Pane<CarDetailsPane>(root, "CarDetailsPane", PaneType.CarDetails, null);
		Transform t = p.transform;

		p.leftPane = Build.Go("LeftPane", t);
		Transform left = p.leftPane.transform;
		p.carNameDisplay = Build.Text("CarName", left);
		// The object named FuelBar carries the HitPoints stat.
		p.hitPointsBar = StatBar(left, "FuelBar", CarStatType.HitPoints);
		p.accelerationBar = StatBar(left, "AccelerationBar", CarStatType.Acceleration);
		p.maxSpeedBar = StatBar(left, "MaxSpeedBar", CarStatType.MaxSpeed);
		p.nitroSpeedBar = StatBar(left, "NitroSpeedBar", CarStatType.NitroSpeed);
		p.nitroAmountBar = StatBar(left, "NitroAmountBar", CarStatType.NitroAmount);
		p.currentPowerDisplay = Build.Text("Power", left);
		p.maxPowerDisplay = Build.Text("MaxPower", left);

		CarDetailsLock carLock = Build.Add<CarDetailsLock>("CarLock", left);
		// The lock holds two groups, one for a time and one for an unlock level, each with its own
		// text.
		carLock.timeDisplayGroup = Build.Go("LockTimeGroup", carLock.transform);
		carLock.timeDisplay = Build.Text("LockTime", carLock.timeDisplayGroup.transform);
		carLock.levelDisplayGroup = Build.Go("LockLevelGroup", carLock.transform);
		Build.Text("LockLevelText", carLock.levelDisplayGroup.transform, "UNLOCKS AT LEVEL");
		carLock.levelDisplay = Build.Text("UnlockLevel", carLock.levelDisplayGroup.transform);
		p.lockDisplay = carLock;

		MenuCarShowcase showcase = Build.Add<MenuCarShowcase>("CarShowcase", t);
		showcase.turntable = Build.Go("Turntable", showcase.transform).transform;
		showcase.modelDisplay = Build.Text("CarModel", showcase.turntable);
		showcase.colorDisplay = Build.Text("Paint", showcase.turntable);
		showcase.decalDisplay = Build.Text("Decal", showcase.turntable);
		// The showcase button calls ToggleShowcaseMode on the pane, not on the showcase.
		Btn(showcase.transform, p, "ToggleShowcaseMode", "SHOWCASE");
		p.carShowcase = showcase;

		CarDetailsNewCarLabel newCar = Build.Add<CarDetailsNewCarLabel>("NewCarLabel", t);
		newCar.label = Text(newCar.gameObject, "NEW CAR!");
		newCar.gameObject.AddComponent<MeshRenderer>().material = Mat("NewCarCutoff");
		newCar.flare = Build.Go("Flare", newCar.transform).transform;
		newCar.minX = -1;
		newCar.maxX = 1;
		newCar.time = 1;
		// The new car label starts hidden.
		newCar.gameObject.SetActive(false);
		p.newCarLabel = newCar;

		p.carPick = Build.Go("CarPick", t);
		Transform pick = p.carPick.transform;
		p.prevCarButton = Btn(pick, p, "CycleCarPrevAction", "PREVIOUS CAR").gameObject;
		p.nextCarButton = Btn(pick, p, "CycleCarNextAction", "NEXT CAR").gameObject;
		Btn(pick, p, "PlayTrialAction", "TRY IT");

		p.bottomBar = Build.Go("BottomBar", t);
		Transform bottom = p.bottomBar.transform;
		CarDetailsButtons buttons = Build.Add<CarDetailsButtons>("CarButtons", bottom);
		buttons.resprayButton = Colored<ColoredMenuButton>(bottom, p, "ResprayAction", "PAINT");
		Colored<ColoredMenuButton>(bottom, p, "ResprayDecal", "DECAL COLOUR");
		Colored<ColoredMenuButton>(bottom, p, "ChangeDecal", "DECAL");
		// With a null label the repair button has no TextMesh of its own; its price text comes
		// from the timed price display added under it.
		buttons.repairButton = Colored<ColoredMenuButton>(bottom, p, "RepairAction", null);
		// The pulser tints the repair button's underlay between white and green at speed 4.
		SpritePulser pulser = buttons.repairButton.gameObject.AddComponent<SpritePulser>();
		pulser.spriteRenderer = buttons.repairButton.underlay;
		pulser.from = Color.white;
		pulser.to = Color.green;
		pulser.speed = 4;
		p.energyPriceDisplay = PriceDisplay(buttons.repairButton.transform, "FuelPrice", true);
		buttons.upgradesButton = Colored<ColoredMenuButton>(bottom, p, "UpgradesAction", "UPGRADES");
		p.upgradeExclamationMark = Build.Text("UpgradeAvailable", buttons.upgradesButton.transform, "UPGRADE AVAILABLE").gameObject;
		// The empty label still adds a TextMesh, which is kept as playButtonDisplay so its text
		// can be set later.
		buttons.playButton = Colored<ColoredMenuButton>(bottom, p, "PlayAction", "");
		p.playButtonDisplay = buttons.playButton.GetComponent<TextMesh>();
		buttons.skipButton = Colored<ColoredMenuButton>(bottom, p, "SkipAction", "SKIP REFUEL");
		buttons.buyButton = Colored<ColoredMenuButton>(bottom, p, "BuyAction", "BUY");
		buttons.unlockButton = Colored<ColoredMenuButton>(bottom, p, "UnlockAction", "UNLOCK");
		// Shown both for a car to buy and a car to unlock, so it holds the price of either.
		buttons.buyButton2 = Colored<ColoredMenuButton>(bottom, p, "BuyAction2", "BUY IN STORE");
		p.buyPriceDisplay = PriceDisplay(buttons.buyButton2.transform, "BuyPrice", false);
		p.buttons = buttons;

		p.specialOffer = Build.Go("SpecialOffer", t);
		p.specialOfferGoldDisplay = Build.Text("OfferGold", p.specialOffer.transform);
		p.specialOfferVipDisplay = Build.Text("OfferVip", p.specialOffer.transform);
		Btn(p.specialOffer.transform, p, "BuyPromoAction", "BUY OFFER");
		// The special offer group with its buy button starts hidden.
		p.specialOffer.SetActive(false);

		// This window is a child of the pane and sits at z -1 in front of it.
		p.insufficientPowerWindow = MakeWindow<Window>(t, "InsufficientPowerWindow", "NOT ENOUGH POWER FOR THIS MAP");
		Transform power = p.insufficientPowerWindow.transform;
		p.insufficientPowerDisplay = Build.Text("RequiredPower", power);
		p.insufficientPowerCurrent = Build.Text("CurrentPower", power);
		Btn(power, p, "InsufficientPowerUpgradesAction", "UPGRADE");
		Btn(power, p, "InsufficientPowerPlayAnywayAction", "PLAY ANYWAY");
		Btn(power, p, "CloseInsufficientPowerWindow", "CLOSE");

		p.fuelWindow = MakeWindow<FuelWindow>(t, "FuelWindow", "NOT ENOUGH FUEL FOR THIS RACE");
		Transform fuel = p.fuelWindow.transform;
		Btn(fuel, p, "RepairAction", "REFUEL");
		// The fuel window's upgrade button calls UpgradesAction on the pane, like the upgrades
		// button in the bottom bar.
		p.fuelWindow.upgradeButton = Btn(fuel, p, "UpgradesAction", "BIGGER TANK").gameObject;
		Btn(fuel, p, "CloseInsufficientFuelAction", "CLOSE");

		p.upgradeWindow = BuildUpgradeWindow(p);
		return p;
	}

	static CarStatBar StatBar(Transform parent, string name, CarStatType statType)
	{
		CarStatBar bar = Build.Add<CarStatBar>(name, parent);
		bar.statType = statType;
		// The stat bar's text is on the bar's own object.
		bar.display = Text(bar.gameObject);
		return bar;
	}

	static CarDetailsPrice PriceDisplay(Transform parent, string name, bool timed)
	{
		// All part names derive from name; "FuelPrice" gives FuelPriceDisplay, FuelPriceLabel,
		// FuelPrice, FuelPriceIcon and, when timed, FuelPriceTime.
		CarDetailsPrice price = Build.Add<CarDetailsPrice>(name + "Display", parent);
		price.priceLabelDisplay = Build.Text(name + "Label", price.transform);
		price.priceDisplay = Build.Text(name, price.transform);
		price.iconDisplay = Build.Add<SpriteRenderer>(name + "Icon", price.transform);
		if (timed)
		{
			price.timeDisplay = Build.Text(name + "Time", price.transform);
			// Only a timed display has a time group, and that group is the time text's own object.
			price.timeGroup = price.timeDisplay.gameObject;
		}
		return price;
	}

	static CarDetailsUpgradeWindow BuildUpgradeWindow(CarDetailsPane pane)
	{
		CarDetailsUpgradeWindow window = MakeWindow<CarDetailsUpgradeWindow>(pane.transform, "UpgradeWindow", "UPGRADES");
		window.pane = pane;
		// Named CloseUpgrades so it is not confused with other close buttons; it calls Hide on the
		// window.
		Btn(window.transform, window, "Hide", "CLOSE", "CloseUpgrades");

		// The two arrays are read by the same index, so they must keep the same length and order;
		// Fuel pairs with CarStatType.Hp.
		string[] stats = { "Fuel", "Acceleration", "MaxSpeed", "NitroSpeed", "NitroAmount" };
		CarStatType[] types = { CarStatType.Hp, CarStatType.Acceleration, CarStatType.MaxSpeed, CarStatType.NitroSpeed, CarStatType.NitroAmount };
		window.groups = new CarDetailsUpgradeGroup[stats.Length];
		for (int i = 0; i < stats.Length; i++)
		{
			CarDetailsUpgradeGroup group = Build.Add<CarDetailsUpgradeGroup>(stats[i] + "Upgrade", window.transform);
			Transform g = group.transform;
			group.parent = window;
			group.currentStatBar = StatBar(g, stats[i], types[i]);
			group.nextUpgradeStatBar = StatBar(g, stats[i] + "Next", types[i]);
			group.powerDisplay = Build.Text(stats[i] + "Power", g);
			// Only the Fuel group, paired with Hp, shows a change instead of a power value.
			group.showChangeInsteadOfPower = types[i] == CarStatType.Hp;
			group.timeDisplay = Build.Text(stats[i] + "Time", g);
			group.timeGroup = group.timeDisplay.gameObject;
			group.priceGroup = Build.Go(stats[i] + "PriceGroup", g);
			group.priceDisplay = Build.Text(stats[i] + "Price", group.priceGroup.transform);
			group.priceIcon = Build.Add<SpriteRenderer>(stats[i] + "PriceIcon", group.priceGroup.transform);
			// The upgrade button is named e.g. "UpgradeFuel" and has no control or method set
			// here.
			group.button = LabelledButton(g, "Upgrade" + stats[i]);
			window.groups[i] = group;
		}
		return window;
	}

	static ShopPane BuildShopPane(Transform root)
	{
		ShopPane shop = Pane<ShopPane>(root, "ShopPane", PaneType.Shop, "SHOP");
		Transform t = shop.transform;
		shop.animationAnchor = Build.Go("ShopAnchor", t);
		// Both big sprite arrays start empty.
		shop.bigSoftSprites = new Sprite[0];
		shop.bigHardSprites = new Sprite[0];
		shop.iconSoftMaterial = Mat("IconSoft");
		shop.iconHardMaterial = Mat("IconHard");

		// One display per shop item of the data, as the scene was laid out for them.
		shop.displays = new ShopDisplay[DataManager.Instance.shopDataManager.shopItems.Length];
		for (int i = 0; i < shop.displays.Length; i++)
		{
			// A null label means the nameDisplay added below is the only TextMesh on the item; the
			// button's control is pointed at the ShopDisplay once it exists, so "ShopItem1" calls
			// its ClickAction.
			ShopDisplay display = Btn(shop.animationAnchor.transform, null, "ClickAction", null, "ShopItem" + (i + 1)).gameObject.AddComponent<ShopDisplay>();
			display.GetComponent<MenuButton>().control = display;
			display.pane = shop;
			display.nameDisplay = Text(display.gameObject);
			display.headerDisplay = Build.Text("ShopHeader", display.transform);
			display.labelDisplay = Build.Text("ShopLabel", display.transform);
			display.rewardDisplay = Build.Text("ShopReward", display.transform);
			display.priceDisplay = Build.Text("ShopPrice", display.transform);
			shop.displays[i] = display;
		}

		shop.purchasedWindow = MakeWindow<ShopPurchasedWindow>(t, "PurchasedWindow", "PURCHASED");
		shop.purchasedWindow.itemDisplay = Build.Text("PurchasedItem", shop.purchasedWindow.transform);
		shop.purchasedWindow.amountDisplay = Build.Text("PurchasedAmount", shop.purchasedWindow.transform);
		// The OK button calls CloseAction on the window itself, not on the shop pane.
		Btn(shop.purchasedWindow.transform, shop.purchasedWindow, "CloseAction", "OK");
		return shop;
	}

	static OptionsPane BuildOptionsPane(Transform root)
	{
		OptionsPane options = Pane<OptionsPane>(root, "OptionsPane", PaneType.Options, "SETTINGS");
		Transform t = options.transform;
		options.animationAnchor = Build.Go("OptionsAnchor", t);
		Transform anchor = options.animationAnchor.transform;
		options.chosenCameraModeDisplay = Build.Text("Camera", anchor);
		Btn(anchor, options, "ChangeCameraAction", "CHANGE CAMERA");
		options.chosenSteeringMethodDisplay = Build.Text("Steering", anchor);
		Btn(anchor, options, "ChangeSteeringAction", "CHANGE STEERING");
		options.chosenSpeedUnitsDisplay = Build.Text("Units", anchor);
		Btn(anchor, options, "ChangeUnitAction", "CHANGE UNITS");
		Btn(anchor, options, "GalleryAction", "GALLERY");

		// The gallery window shows only a fixed message, and its close button calls CloseAction on
		// the window.
		options.galleryWindow = MakeWindow<Window>(t, "GalleryWindow", "GALLERY: NO PICTURES YET");
		Btn(options.galleryWindow.transform, options.galleryWindow, "CloseAction", "CLOSE");
		return options;
	}

	static ResultsPane BuildResultsPane(Transform root)
	{
		ResultsPane results = Pane<ResultsPane>(root, "ResultsPane", PaneType.Results, "RESULTS");
		Transform t = results.transform;
		// The column header starts as "Time".
		results.variableLabel = Build.Text("ColumnLabel", t, "Time");

		results.resultItems = new ResultsPaneItem[resultRows];
		for (int i = 0; i < resultRows; i++)
		{
			ResultsPaneItem item = Build.Add<ResultsPaneItem>("Result" + (i + 1), t);
			// Row numbers start at one, so the first row's parts are Place1, Racer1, Time1,
			// RacerCar1 and Upgrades1.
			int row = i + 1;
			item.positionDisplay = Build.Text("Place" + row, item.transform);
			item.nameDisplay = Build.Text("Racer" + row, item.transform);
			item.timeDisplay = Build.Text("Time" + row, item.transform);
			item.carDisplay = Build.Text("RacerCar" + row, item.transform);
			item.upgradesDisplay = Build.Text("Upgrades" + row, item.transform);
			results.resultItems[i] = item;
		}

		results.goalTiers = Build.Add<ResultsGoalTiers>("GoalTiers", t);
		results.goalTiers.goldDisplay = Build.Text("GoalGold", results.goalTiers.transform);
		results.goalTiers.silverDisplay = Build.Text("GoalSilver", results.goalTiers.transform);
		results.goalTiers.bronzeDisplay = Build.Text("GoalBronze", results.goalTiers.transform);
		// The goal tiers start hidden.
		results.goalTiers.gameObject.SetActive(false);

		results.rewardDisplay = Build.Add<ResultsPaneReward>("Reward", t);
		results.rewardDisplay.goldDisplay = Build.Text("RewardGold", results.rewardDisplay.transform);
		results.rewardDisplay.vipDisplay = Build.Text("RewardVip", results.rewardDisplay.transform);
		results.rewardDisplay.expDisplay = Build.Text("RewardXp", results.rewardDisplay.transform);

		results.congratsObject = Build.Text("Congrats", t, "CONGRATULATIONS, YOU WON!").gameObject;
		results.loadingObject = Build.Text("Loading", t, "LOADING...").gameObject;
		// The loading text starts hidden, while the congratulations text starts shown.
		results.loadingObject.SetActive(false);
		Btn(t, results, "ContinueAction", "CONTINUE");
		return results;
	}

	#endregion

	#region Prefabs

	/// <summary>
	/// A popup with its title, body and buttons given as method and label pairs.
	/// </summary>
	static GameObject Popup<T>(string name, params string[] buttons) where T : Popup
	{
		// A popup is a root object; Player gets the GameObject returned here.
		T popup = Build.Add<T>(name);
		popup.labelDisplay = Build.Text("PopupTitle", popup.transform);
		popup.bodyDisplay = Build.Text("PopupText", popup.transform);
		// The buttons array must hold method and label pairs; an odd count would make buttons[i +
		// 1] go out of range and throw.
		for (int i = 0; i < buttons.Length; i += 2)
		{
			// For ("ConfirmAction", "OK", "CloseAction", "CLOSE") the loop runs for i = 0 and i =
			// 2, giving two buttons.
			Btn(popup.transform, popup, buttons[i], buttons[i + 1]);
		}
		return popup.gameObject;
	}

	static GameObject BuildSpendPopup()
	{
		// Only the cancel pair is passed, because the confirm button is added below with an empty
		// label whose TextMesh is kept as tapActionDisplay.
		GameObject go = Popup<SpendPopup>("PopupSpend", "CloseAction", "CANCEL");
		SpendPopup popup = go.GetComponent<SpendPopup>();
		popup.tapActionDisplay = Btn(go.transform, popup, "ConfirmAction", "").GetComponent<TextMesh>();
		// The two price texts and their icons sit under one Cost object, which priceObject holds.
		popup.priceObject = Build.Go("Cost", go.transform);
		popup.firstPriceDisplay = Build.Text("Cost1", popup.priceObject.transform);
		popup.firstPriceIcon = Build.Add<SpriteRenderer>("Cost1Icon", popup.priceObject.transform);
		popup.secondPriceDisplay = Build.Text("Cost2", popup.priceObject.transform);
		popup.secondPriceIcon = Build.Add<SpriteRenderer>("Cost2Icon", popup.priceObject.transform);
		return go;
	}

	static GameObject BuildFundsPopup()
	{
		GameObject go = Popup<InsufficientFundsPopup>("PopupPurchase", "ConfirmAction", "GET MORE", "CloseAction", "CLOSE");
		InsufficientFundsPopup popup = go.GetComponent<InsufficientFundsPopup>();
		// The body starts with the PopupManager string instead of staying empty.
		popup.bodyDisplay.text = PopupManager.noResourcesString;
		// The gold and VIP groups are plain text objects stored as GameObjects.
		popup.goldGroup = Build.Text("NeedGold", go.transform, "GET MORE GOLD IN THE SHOP").gameObject;
		popup.vipGroup = Build.Text("NeedVip", go.transform, "GET MORE VIP IN THE SHOP").gameObject;
		return go;
	}

	static GameObject BuildAchievementDisplay()
	{
		AchievementDisplay display = Build.Add<AchievementDisplay>("AchievementDisplay");
		Transform t = display.transform;
		display.nameDisplay = Text(display.gameObject);
		display.descriptionDisplay = Build.Text("AchievementText", t);
		display.statusIcon = Build.Add<SpriteRenderer>("Status", t);
		display.rewardGoldDisplay = Build.Text("AchievementGold", t);
		display.rewardVipDisplay = Build.Text("AchievementVip", t);
		display.rewardExpDisplay = Build.Text("AchievementXp", t);
		// The claim button is a child named Claim and is not stored in any field here.
		LabelledButton(t, "Claim");
		return display.gameObject;
	}

	/// <summary>
	/// A list entry that is its own button: a tap calls its ClickAction.
	/// </summary>
	static GameObject Display<T>(Action<T, Transform> fill) where T : MonoBehaviour
	{
		// The entry is a root object named after the component type, e.g. "MapDisplay".
		GameObject go = Build.Go(typeof(T).Name);
		// The collider is what makes the entry tappable.
		go.AddComponent<BoxCollider>();
		T display = go.AddComponent<T>();
		MenuButton button = go.AddComponent<MenuButton>();
		// The button and the display share one object, so a tap calls ClickAction on the display
		// itself.
		button.control = display;
		button.methodToCall = "ClickAction";
		// The fill runs last, after the display and its button exist.
		fill(display, go.transform);
		return go;
	}

	/// <summary>
	/// The menu's sounds: the button click and the bonus pickup.
	/// </summary>
	static GameObject BuildSfxManager()
	{
		SFXManager sfx = Build.Add<SFXManager>("SFXManager");
		// Each sound is its own child AudioSource.
		sfx.buttonSound = Build.Add<AudioSource>("ButtonSound", sfx.transform);
		sfx.bonusSound = Build.Add<AudioSource>("BonusSound", sfx.transform);
		return sfx.gameObject;
	}

	static GameObject BuildRewardGroupDisplay()
	{
		MapRewardGroupDisplay display = Build.Add<MapRewardGroupDisplay>("MapRewardGroupDisplay");
		display.nameDisplay = Text(display.gameObject);
		// The step array always has rewardSteps entries, one child text each.
		display.stepDisplays = new TextMesh[rewardSteps];
		for (int i = 0; i < rewardSteps; i++)
		{
			display.stepDisplays[i] = Build.Text("Step" + (i + 1), display.transform);
		}
		return display.gameObject;
	}

	#endregion
}
