/*
 * Shows a loading screen before a race and loads the track scene in the background. A static
 * instance is spawned on first use and then reused. Init fills in the race info, slides the top
 * and bottom panels in, and keeps the object alive across the scene change. After one second it
 * picks random racers, then 0.2 seconds later it starts the async load, drives the progress bar,
 * waits one more second and fires LoadingFinishedEvent. A caller must then call Hide, which
 * re-enables pausing, fires HidingFinishedEvent and destroys the loader.
 */
using UnityEngine;
using System.Collections;

public class RaceLoader : MonoBehaviour
{
	public static event EventExtensions.EventDelegate LoadingFinishedEvent;
	public static event EventExtensions.EventDelegate HidingFinishedEvent;
	private const string prefabPath = "Prefabs/RaceLoader";
	public static RaceLoader instance;

	private RaceData raceData;
	private MapData mapData;

	public Transform topGroup;
	public Transform botGroup;

	public TextMesh mapNameDisplay;
	public GameObject lapGroup;
	public TextMesh mapLapsDisplay;
	public TextMesh modeDisplay;
	public TextMesh instructionDisplay;

	public GameObject positionGroup;
	public SpriteRenderer positionIcon;

	public GameObject rewardsGroup;
	public TextMesh rewardGoldDisplay;
	public TextMesh rewardXPDisplay;
	public TextMesh rewardVipDisplay;
	public TextMesh bonusGoldDisplay;
	public TextMesh bonusXPDisplay;
	public TextMesh bonusHPDisplay;

	public SpriteRenderer picDisplay;
	public SpriteRenderer bar;

	public bool isLoaded;

	void Awake()
	{
		// A loader placed in a scene registers itself as the instance and stays hidden until
		// ShowLoader or LoadCurrentRace is called.
		instance = this;
		gameObject.SetActive(false);
	}

	private float fadeInTime = 1;
	private float currentFadeInTime = 1;
	private Color fadeColor;
	public AudioClip[] audioClips;

	public static void ShowLoader()
	{
		if(instance == null)
		{
			instance = CreationHelper.Spawn<RaceLoader>(prefabPath,new Vector3(0,0,-20));
		}
		
		instance.gameObject.SetActive(true);
		instance.Init();

		InstantVideo.instance.SetCanShow(false);
	}

	public static void LoadCurrentRace()
	{
		if(instance == null)
		{
			instance = CreationHelper.Spawn<RaceLoader>(prefabPath, new Vector3(0, 0, -20));
		}

		instance.gameObject.SetActive(true);
		instance.Init();

		InstantVideo.instance.SetCanShow(false);
	}

	private void Init()
	{
		raceData = RaceData.current;
		mapData = raceData.map;

		audio.volume = Options.SoundVolume;

		GameController.canPause = false;

		// The loader survives the track scene load, so it stays on screen until Hide destroys it.
		DontDestroyOnLoad(gameObject);
		LoadPic();
		PlayRandomSound();
		SetDisplays();
		Show();
		StartCoroutine(RandomRacers());
	}

	private IEnumerator RandomRacers()
	{
		yield return new WaitForSeconds(1);
		raceData.RandomRacers();
		this.Reinvoke(ShowFinished, 0.2f);
	}

	public Splash[] splashes;

	[System.Serializable]
	public class Splash
	{
		public enum SplashEdgeSnap
		{
			None,
			Left,
			Right
		}
		
		public Sprite sprite;
		public SplashEdgeSnap edgeSnap;
	}

	private void LoadPic()
	{
		Splash splash = splashes.GetRandom();

		picDisplay.sprite = splash.sprite;
		if(splash.edgeSnap != Splash.SplashEdgeSnap.None)
		{
			// An edge-snapped splash is moved by Device.UIRange toward its side, minus 16/9 on
			// that side. With a UIRange of 2 and right snap, it moves about 0.22 right.
			float snapSide = splash.edgeSnap == Splash.SplashEdgeSnap.Left ? -1 : 1;
			float snapPosX = Device.UIRange * snapSide;
			
			Vector3 picPos = picDisplay.transform.localPosition;
			picPos.x -= (16f/9f) * snapSide;
			picPos.x += snapPosX;
			picDisplay.transform.localPosition = picPos;
		}
	}

	private void PlayRandomSound()
	{
		audio.clip = audioClips.GetRandom();
		audio.Play();
	}

	private void Show()
	{
		topGroup.SetLocalPositionY(4);
		botGroup.SetLocalPositionY(-4);

		fadeColor = picDisplay.color;
		SetPicAlpha(0);

		instance.gameObject.SetActive(true);
		iTween.MoveTo(topGroup.gameObject, iTween.Hash("y", 0.75f, "time", 1.0f));
		iTween.MoveTo(botGroup.gameObject, iTween.Hash("y", -0.75f, "time", 1.0f));

		gameObject.SetActive(true);
	}

	private void ShowFinished()
	{
		StartLoading();
	}

	private void SetDisplays()
	{
		mapNameDisplay.text = mapData.displayName;
		
		int laps = mapData.laps;
		// Ten or more laps show " - " instead of a number.
		if(laps < 10)
		{
			mapLapsDisplay.text = laps.ToString();
		}
		else
		{
			mapLapsDisplay.text = " - ";
		}
		
		modeDisplay.text = mapData.parent.GetDisplayName();
		instructionDisplay.text = GetInstructionsForRace(raceData.raceType);
		
		SetPositionStatus();
		SetRewards();
		SetBonus();
		
		gameObject.SetActive(true);
	}

	private void SetPositionStatus()
	{
		GoalTrophy trophy = mapData.goal.GetTrophy();
		positionIcon.sprite = SpriteManager.Instance.GetTrophyIcon(trophy);
	}

	private void SetRewards()
	{
		Reward totalReward = mapData.goal.GetTotalNotEarnedReward();

		// The rewards are hidden in trial mode. When nothing is left to earn, the group is hidden
		// and the position icon moves left into the freed space.
		if(!totalReward.IsEmpty())
		{
			rewardsGroup.SetActive(!MenuControl.isTrial);

			rewardGoldDisplay.text = totalReward.Gold.ToString();
			rewardVipDisplay.text = totalReward.Vip.ToString();
			rewardXPDisplay.text = totalReward.Exp.ToString();
		}
		else
		{
			rewardsGroup.SetActive(false);
			positionGroup.transform.SetLocalPositionX(-0.2f);
		}
	}

	private void SetBonus()
	{
		bonusGoldDisplay.text = mapData.GetCollectableGold().ToString();
		bonusHPDisplay.text = mapData.GetCollectableHitPoints().ToString();
		bonusXPDisplay.text = mapData.GetCollectableExp().ToString();
	}

	private void StartLoading()
	{
		this.StartCoroutine(Load);
	}

	// Update is called once per frame
	void Update () 
	{
		// Fades the splash from transparent to opaque over fadeInTime. currentFadeInTime starts at
		// 1, so the fade runs from the loader's first frame, and then Update disables itself.
		if(currentFadeInTime > 0)
		{
			currentFadeInTime -= Time.deltaTime;
			SetPicAlpha(1 - (currentFadeInTime / fadeInTime));
		}
		else
		{
			SetPicAlpha(1);
			enabled = false;
		}
	}

	private void SetPicAlpha(float alpha)
	{
		fadeColor.a = alpha;
		picDisplay.color = fadeColor;
	}

	private IEnumerator Load()
	{
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		AsyncOperation loadOp = Application.LoadLevelAsync(raceData.GetTrackSceneName());

		// The bar follows the load progress until progress reaches 1. One extra second then passes
		// before LoadingFinished runs.
		while (loadOp.progress < 1)
		{
			SetBarProgress(loadOp.progress);
			yield return null;
		}

		float extraLoadingTime = 1;
		while ((extraLoadingTime -= Time.deltaTime) > 0)
		{
			yield return null;
		}
		LoadingFinished();
	}

	private void SetBarProgress(float progress)
	{
		// The shader's cutoff length shrinks as progress grows, so a progress of 0.25 gives 0.75.
		bar.material.SetFloat("_CutoffLength", 1 - progress);
	}

	private void LoadingFinished()
	{
		isLoaded = true;
		EventExtensions.EventExtensions.Fire(LoadingFinishedEvent);
	}

	public void Hide()
	{
		GameController.canPause = true;
		HidingFinished();
		Destroy(gameObject);
	}

	private void HidingFinished()
	{
		EventExtensions.EventExtensions.Fire(HidingFinishedEvent);
	}

	private string GetInstructionsForRace(RaceType type)
	{
		string instr;

		switch (type)
		{
			case RaceType.Classic: 
				instr = "GET TO THE FINISH LINE FIRST";
				break;

			case RaceType.Duel: 
				// Duel uses the same text as Classic.
				instr = "GET TO THE FINISH LINE FIRST";
				break;

			case RaceType.Checkpoints:
				instr = "GO THROUGH THE CHECKPOINTS";
				break;

			case RaceType.Destruction:
				instr = "THERE CAN BE ONLY ONE";
				break;

			case RaceType.Elimination: 
				instr = "DON'T BE LAST WHEN TIMER REACHES 0";
				break;

			default: 
				// Race types not listed above get this fallback line.
				instr = "ALEA IACTA EST";
				break;
		}

		return instr;
	}
}
