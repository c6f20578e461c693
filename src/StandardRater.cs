using UnityEngine;
using MIVEFEN.Rater.Controller;
using MIVEFEN.Rater.Standard;

public class StandardRater : StandardRaterBase<StandardRater>{
	
	private string[] triggers = new string[]{
					"show_apprater_1",
					"show_apprater_2",
					"show_apprater_3"
				};
	
	public StandardRater(){}
	
	/// <summary>
	/// zone indexes triggers, so only 0 to 2 are valid.
	/// </summary>
	public static void TryShowing(int zone)
	{
		bool showing = false;
		showing = StandardRater.Instance.Show( StandardRater.Instance.triggers[ zone ] );
	}
	
	/// <summary>
	/// Init Application Rater itself
	/// </summary>
	public override void Init()
	{
		// Each provider reads SessionInfo at the moment it is called, not once at Init.
		Init(() => {return SessionInfo.Session;},	// Session
			() => {return SessionInfo.GameCounter;},// Game counter
			() => {return SessionInfo.GameBalance;},// Game Balance
			() => {return SessionInfo.WonInARow;},	// Won In A row
			() => { return CanShowRaterWindow(); },	// before window call
			() => {										// display rater window call
				ShowRaterWindow(); });
		
		SetAnalyticsAction(SendReport);
	}
	
	/// <summary>
	/// Show rater window actions
	/// </summary>
	void ShowRaterWindow()
	{
		// Instant video is held off while the rater is open; every answer path below turns it back
		// on.
		if(InstantVideo.instance != null)
			InstantVideo.instance.SetCanShow( false );
		PopupManager.CreateRaterPopup(NoActionOverride,
										MidActionOverride,
										HighActionOverride,
										NoActionOverride,
										string.Empty, "HOW WOULD YOU RATE THE GAME?", string.Empty);
	}
	
	void NoActionOverride()
	{
		NoAction();
		if(InstantVideo.instance != null)
			InstantVideo.instance.SetCanShow( true );
	}
	
	void HighActionOverride()
	{
		HighAction();
		if(InstantVideo.instance != null)
			InstantVideo.instance.SetCanShow( true );
	}
	
	void MidActionOverride()
	{
		// A mid rating records LowAction and shows a thanks popup. Instant video returns only when
		// that popup is confirmed or dismissed, since both callbacks are ThanksConfirm.
		PopupManager.CreateRaterThanksPopup(ThanksConfirm, ThanksConfirm, string.Empty, "THANKS!");
		LowAction();
	}
	
	void ThanksConfirm()
	{
		if(InstantVideo.instance != null)
			InstantVideo.instance.SetCanShow( true );
	}
	
	/// <summary>
	/// Calls before the RaterWindow will be shown
	/// if the method returns true - the rater window will be shown
	/// else window will not be shown
	/// </summary>
	/// <returns><c>true</c> if this instance can show rater window; otherwise, <c>false</c>.</returns>
	bool CanShowRaterWindow()
	{
		return true;
	}
	
	/// <summary>
	/// Receives the rater's report action together with its category.
	/// </summary>
	/// <param name="action">Action.</param>
	/// <param name="category">Category.</param>
	void SendReport(string action,string category)
	{
	}
	
	// debug tools
	public void DrawDebugGUI()
	{
		string msg = string.Empty;

		// Sizes are fractions of the screen, with one column and one + button per counter.
		int width = Screen.width / 17;
		int height = Screen.height / 10;
		
		GUILayout.BeginArea(new Rect(100, Screen.height / 6f, 6 * width, Screen.height));
		
		GUILayout.Box(GetDebugString());

		GUILayout.BeginHorizontal();

		GUILayout.BeginVertical();
		GUILayout.Label(SessionInfo.Session.ToString());
		if(GUILayout.Button("+", GUILayout.Height(height)))
			SessionInfo.AddSession();
		GUILayout.EndHorizontal();

		GUILayout.BeginVertical();
		GUILayout.Label(SessionInfo.GameCounter.ToString());
		if(GUILayout.Button("+", GUILayout.Height(height)))
			SessionInfo.AddGameCount();
		GUILayout.EndHorizontal();
			
		GUILayout.BeginVertical();
		GUILayout.Label(SessionInfo.GameBalance.ToString());
		if(GUILayout.Button("+", GUILayout.Height(height)))
			SessionInfo.AddGameBalance();
		GUILayout.EndHorizontal();
			
		GUILayout.BeginVertical();
		GUILayout.Label(SessionInfo.WonInARow.ToString());
		if(GUILayout.Button("+", GUILayout.Height(height)))
			SessionInfo.AddWonInARow();
		GUILayout.EndHorizontal();

		GUILayout.EndHorizontal();
			
		if(GUILayout.Button("test", GUILayout.Height(height)))
		{
		}
		
		if(GUILayout.Button("show", GUILayout.Height(height)))
		{
			TryShowing(0);
			
			CanShow( triggers[0] );
			
			// msg lasts one GUI pass only, because it is reset at the start of each call.
			msg = AppRaterController.CanShowRaterForTrigger(triggers[0]).ToString();
		}
		
		if(GUILayout.Button("Reset", GUILayout.Height(height)))
		{
			// Reset wipes every PlayerPrefs key, not just the rater state.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}

		GUILayout.Label(msg);
		
		GUILayout.EndArea();
	}
}
