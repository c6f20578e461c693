using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu's state: which pane shows, the history the back key walks, and the chapter, mode, map
/// and car picked on the way to a race.
/// </summary>
public class MenuControl : MonoBehaviour, IEscapeBackable
{
	public static MenuControl instance;
	public static bool inputEnabled;
	public static bool isTrial;

	public MainPane mainPane;
	public ChapterPane chapterPane;
	public GameModePane gameModePane;
	public MapPane mapPane;
	public MapRewardsPane mapRewardsPane;
	public CarDetailsPane carDetailsPane;
	public GaragePane garagePane;
	public ShopPane shopPane;
	public OptionsPane optionsPane;
	public AchievementsPane achievementsPane;
	public ResultsPane resultsPane;

	public PlayerInfoBar playerInfoBar;

	Pane[] panes;
	Pane currentPane;
	List<PaneType> history = new List<PaneType>();

	GameModeData chosenMode;
	MapData chosenMap;
	CarData chosenCar;

	/// <summary>
	/// The garage shows cars before any map is picked, so the first map stands in until then.
	/// </summary>
	public MapData ChosenMap
	{
		get
		{
			return chosenMap ? chosenMap : DataManager.Instance.chapterDataManager.Default.gameModes[0].maps[0];
		}
	}

	#region Lifecycle

	void Awake()
	{
		instance = this;
		inputEnabled = false;
		playerInfoBar.Init();

		panes = new Pane[] { mainPane, chapterPane, gameModePane, mapPane, mapRewardsPane, carDetailsPane, garagePane, shopPane, optionsPane, achievementsPane, resultsPane };
	}

	void Start()
	{
		foreach(Pane pane in panes)
		{
			pane.Init();
		}

		// The loader registers the menu for the back key when it hides; after a race there is none.
		if(Loader.loaderDone)
		{
			EscapeButtonHandler.Register(this);
		}

		if(RaceData.IsCurrentFinished())
		{
			ShowPane(PaneType.Results, true);
		}
		else
		{
			ShowPane(PaneType.Main, true);
		}
	}

	void OnDestroy()
	{
		EscapeButtonHandler.Deregister(this);

		foreach(Pane pane in panes)
		{
			pane.WillDestroy();
		}
	}

	#endregion

	#region Panes

	Pane GetPane(PaneType type)
	{
		return System.Array.Find(panes, pane => pane.type == type);
	}

	public void ShowPane(PaneType type, bool addToHistory)
	{
		Pane pane = GetPane(type);
		if(pane == currentPane)
		{
			pane.Refresh();
			return;
		}

		if(addToHistory)
		{
			history.Add(type);
		}
		SwitchTo(pane);
	}

	void SwitchTo(Pane pane)
	{
		if(currentPane)
		{
			currentPane.Hide();
		}
		currentPane = pane;
		pane.Show();
	}

	public void PaneShown(Pane pane)
	{
		if(pane == currentPane)
		{
			inputEnabled = true;
		}
	}

	public void PaneWillHide(Pane pane)
	{
		inputEnabled = false;
	}

	public void PaneHidden(Pane pane)
	{
	}

	public void RefreshCurrentPane()
	{
		if(currentPane)
		{
			currentPane.Refresh();
		}
	}

	/// <summary>
	/// A pane with an inner window open closes that first; the main pane's back is the exit.
	/// </summary>
	public void GoBack()
	{
		if(!currentPane.CanHide())
		{
			currentPane.PrepareToHide();
		}
		else if(history.Count <= 1)
		{
			PopupManager.CreatePopup(PopupType.Confirm, Application.Quit, null, "EXIT", "DO YOU WANT TO\nLEAVE THE GAME?");
		}
		else
		{
			history.RemoveAt(history.Count - 1);
			SwitchTo(GetPane(history[history.Count - 1]));
		}
	}

	public void EscapeButtonAction()
	{
		currentPane.EscapeButtonAction();
	}

	#endregion

	#region Main pane

	/// <summary>
	/// With a single chapter there is nothing to choose, so its modes show at once.
	/// </summary>
	public void ShowSinglePlayer()
	{
		ChapterDataManager chapters = DataManager.Instance.chapterDataManager;
		if(chapters.Count == 1)
		{
			ChapterPicked(chapters.Default);
		}
		else
		{
			ShowPane(PaneType.ChooseChapter, true);
		}
	}

	public void ShowShop()
	{
		ShowPane(PaneType.Shop, true);
	}

	public void ShowOptions()
	{
		ShowPane(PaneType.Options, true);
	}

	public void ShowPromo(bool fromStart)
	{
		PromoPackManager promos = DataManager.Instance.promoPackManager;
		if(promos.IsPromoOngoing)
		{
			ShowCarDetails(DataManager.Instance.carDataManager.Find(promos.CurrentPack.carId), CarDetailFlow.Garage);
			carDetailsPane.SetForPromo();
		}
	}

	public void ShowGalleryWindow()
	{
		optionsPane.galleryWindow.Show();
	}

	#endregion

	#region Race choice

	public void ChapterPicked(ChapterData chapter)
	{
		gameModePane.Load(chapter);
		ShowPane(PaneType.GameMode, true);
	}

	public void GameModePicked(GameModeData gameMode)
	{
		chosenMode = gameMode;
		mapPane.Load(gameMode);
		ShowPane(PaneType.Map, true);
	}

	public void ShowRewardsForCurrentGameMode()
	{
		mapRewardsPane.Load(chosenMode);
		ShowPane(PaneType.MapRewards, true);
	}

	/// <summary>
	/// The car shown for a map is the last one raced with, else the first owned one.
	/// </summary>
	public void MapPicked(MapData map)
	{
		chosenMap = map;

		CarDataManager cars = DataManager.Instance.carDataManager;
		CarData car = cars.LastChosen;
		if(!car || !car.IsOwned)
		{
			car = cars.Find(data => data.IsOwned);
		}
		ShowCarDetails(car, CarDetailFlow.Race);
	}

	public void ShowCarDetails(CarData car, CarDetailFlow flow)
	{
		chosenCar = car;
		carDetailsPane.ClearPromo();
		carDetailsPane.LoadCarDetails(car, flow);
		ShowPane(PaneType.CarDetails, true);
	}

	/// <summary>
	/// Too little power asks first unless forced; too little fuel opens the fuel window; else the
	/// race fuel is taken and the race loads. Only an owned car's fuel counts: a trial car is lent.
	/// </summary>
	public void CarPicked(CarData car, bool force)
	{
		MapData map = ChosenMap;

		if(!force && car.GetCurrentPower() < map.mapAIData.recommendedPower)
		{
			carDetailsPane.ShowInsufficientPowerWindow(map.mapAIData.recommendedPower);
			return;
		}

		if(car.IsOwned && !car.HasInfiniteEnergy)
		{
			if(car.RemainingPlayerHitpoints < map.energyCost)
			{
				carDetailsPane.ShowInsufficientFuelWindow();
				return;
			}

			car.UseEnergy(map.energyCost);
		}

		DataManager.Instance.carDataManager.LastChosen = car;
		inputEnabled = false;

		RaceData.current = new RaceData(map, car);
		RaceLoader.LoadCurrentRace();
	}

	public void ChooseNextCar()
	{
		ChooseCar(1, false);
	}

	public void ChoosePreviousCar()
	{
		ChooseCar(-1, false);
	}

	public void ChooseNextOwnedCar()
	{
		ChooseCar(1, true);
	}

	public void ChoosePreviousOwnedCar()
	{
		ChooseCar(-1, true);
	}

	/// <summary>
	/// Steps through the cars in data order, wrapping around, skipping cars not owned if asked.
	/// </summary>
	void ChooseCar(int step, bool ownedOnly)
	{
		CarDataManager cars = DataManager.Instance.carDataManager;
		int index = System.Array.IndexOf(cars.datas, chosenCar);
		for(int i = 0; i < cars.Count; i++)
		{
			index = (index + step + cars.Count) % cars.Count;
			if(!ownedOnly || cars[index].IsOwned)
			{
				break;
			}
		}

		chosenCar = cars[index];
		carDetailsPane.LoadCarDetails(chosenCar);
	}

	#endregion

	#region Results

	/// <summary>
	/// Back from the results goes to the maps of the race's mode, with the history the player
	/// would have walked to get there.
	/// </summary>
	public void LeftResults()
	{
		chosenMode = RaceData.current.map.parent;

		ChapterDataManager chapters = DataManager.Instance.chapterDataManager;
		ChapterData chapter = chapters.Default;
		for(int i = 0; i < chapters.Count; i++)
		{
			if(System.Array.IndexOf(chapters[i].gameModes, chosenMode) >= 0)
			{
				chapter = chapters[i];
			}
		}

		history.Clear();
		history.Add(PaneType.Main);
		if(chapters.Count > 1)
		{
			history.Add(PaneType.ChooseChapter);
		}
		history.Add(PaneType.GameMode);
		gameModePane.Load(chapter);

		GameModePicked(chosenMode);
	}

	#endregion
}
