/*
 * Runs the startup loading screen. Start initialises data, then chains AwakeManual, a frame wait
 * and StartManual, which launches Load. Load fills the bar while "Menu" loads in the background
 * and may wait up to 9 seconds for an entry interstitial to be cached. It then waits for the
 * privacy policy to close and shows the ad if one is ready. Hide fades the loader out, and
 * Autodestroy removes it. Static events announce when hiding begins and when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MIVEFEN.Other.Info;
using System;

public class Loader : MonoBehaviour, IEscapeBackable
{

    public static Loader instance;
    float angle = 0;
    public LoadingBar bar;

    bool isHiding = false;
	public PrivacyPolicy privacyPolicy;
	bool privacyPolicyClosed = false;

	/// <summary>
	/// True from Awake until Hide starts; after destruction, Unity's null check on instance makes
	/// it false.
	/// </summary>
	public static bool IsVisible{get{return instance && !instance.isHiding;}}
	public PermissionCheckManager permissionCheckManager;

    private bool isWaitingForInterstitial;
    private bool isInterstitialShowing;
    private bool interstitialTimedOut;
    private bool skipEntryInterstitial;
    /// <summary>
    /// Seconds of unscaled time that Load waits for an interstitial to be cached before giving up.
    /// </summary>
    private float timeToWaitForInterstitial = 9f;
    /// <summary>
    /// Starts true, goes false in Awake and true again in Hide, so code running with no Loader
    /// treats loading as done.
    /// </summary>
    public static bool loaderDone = true;
    public static event EventExtensions.EventDelegate LoaderWillHide;
    public static event EventExtensions.EventDelegate LoaderHidden;

    void Awake()
    {
        loaderDone = false;
        instance = this;
    }
    
    IEnumerator Start()
    {
		bar.Init();
		
		// The bar fills in stages: 0.1 here, 0.4 and 0.5 in AwakeManual, then 0.5 to 0.9 while the
		// scene loads.
		bar.SetProgress(0.1f);
		
		LoadBestContent();
        
		yield return StartCoroutine(AwakeManual());
        yield return new WaitForEndOfFrame();
        yield return StartCoroutine(StartManual());
    }

	private void ReportAndroidPermissionStatus()
	{
		try
		{
			Dictionary<string, string> permissionsOfInterest = new Dictionary<string, string> {
            { "android.permission.WRITE_EXTERNAL_STORAGE", "permissions.file_access" },
            { "android.permission.ACCESS_COARSE_LOCATION", "permissions.localization" }
        };
			foreach (KeyValuePair<string, string> keyValuePair in permissionsOfInterest)
			{
				bool isGranted = AndroidPermissionChecker.IsPermissionGranted(keyValuePair.Key);

			}
		}
		catch (Exception)
		{
		}
	}

	void LoadBestContent()
	{
		DataManager.Init();
	}
    
    IEnumerator AwakeManual ()
    {
		bar.SetProgress(0.4f);
        
		// Session is initialized here
		SessionInfo.AddSession();
        
		if(privacyPolicy)
			PrivacyPolicy.onClosed += PrivacyPolicyClosed;
		else
		{
			// With no privacy policy object there is nothing to wait for, so the wait loop in Load
			// passes at once.
			privacyPolicyClosed = true;
		}

        AdManager.InterstitialReceiveFailed += InterstitialReceiveFailed;
        
        EscapeButtonHandler.Register(this);
        
        Global.Init();

        bar.SetProgress(0.5f);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
		// Keeping this object across the load of "Menu" lets the coroutine and the fade carry on
		// in the new scene.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
        yield return null;
    }
    
    IEnumerator StartManual ()
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        
        Shader.WarmupAllShaders();
		
		Global.LateInit();

        yield return null;

        StartCoroutine(Load());
    }
    
    IEnumerator Load()
    {
        // If an ad request has already failed, skipEntryInterstitial cancels the wait.
        isWaitingForInterstitial = ShouldWaitForAd() && !skipEntryInterstitial;
        var asyncOp = Application.LoadLevelAsync( "Menu" );
        // Loops until the scene has loaded and the ad wait has ended, whichever comes later.
        while (!asyncOp.isDone || isWaitingForInterstitial)
        {
            if (isWaitingForInterstitial)
            {
                timeToWaitForInterstitial -= Time.unscaledDeltaTime;
                if (IsInterstitialCached())
                {
                    isWaitingForInterstitial = false;
                }
                else if (timeToWaitForInterstitial <= 0f)
                {
                    // Records the timeout so Hide disposes the entry interstitial, then reuses the
                    // failure handler so no ad is shown.
                    interstitialTimedOut = true;
                    isWaitingForInterstitial = false;
                    InterstitialReceiveFailed();
                }
            }
            // Maps scene progress 0..1 onto 0.5..0.9; for example, 0.9 gives 0.86.
            bar.SetProgress(asyncOp.progress * 0.4f + 0.5f);
            yield return null;
        }
        
		if(privacyPolicy)
			privacyPolicy.gameObject.SetActive(true);
		
		while(!privacyPolicyClosed)
		{
			yield return null;
		}
		
        // The close handler is registered before showing. If TryShowEntryInterstitial returns
        // false, the wait loop below is skipped.
        if (!skipEntryInterstitial && AdManager.Instance.AdsEnabled && IsInterstitialCached())
        {
            AdManager.InterstitialClosed += InterstitialClosed;
            isInterstitialShowing = AdManager.TryShowEntryInterstitial();
        }
        while (isInterstitialShowing)
        {
            yield return null;
        }
        Hide();
    }

    void Hide()
    {
        AdManager.InterstitialClosed -= InterstitialClosed;
        if (interstitialTimedOut)
        {
            AdManager.Instance.DisposeEntryInterstitial();
        }
        EventExtensions.EventExtensions.Fire(LoaderWillHide);
        isHiding = true;
        // Fades over 0.5 seconds; iTween then calls Autodestroy on this object by name.
        iTween.FadeTo(gameObject, iTween.Hash("amount", 0f, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "Autodestroy"));
        InstantVideo.instance.SetCanShow( true );
        loaderDone = true;
        EscapeButtonHandler.Deregister(this);
        // Back-button handling passes from the loader to the menu.
        EscapeButtonHandler.Register(MenuControl.instance);
    }

    void Autodestroy()
    {
        EventExtensions.EventExtensions.Fire(LoaderHidden);
		
		if(InstantVideo.instance != null)
			InstantVideo.instance.SetCanShow(true);
        
        Destroy(gameObject);
    }
    
    void OnDestroy()
    {
        AdManager.InterstitialReceiveFailed -= InterstitialReceiveFailed;
        PrivacyPolicy.onClosed -= PrivacyPolicyClosed;
    }

	void PrivacyPolicyClosed (bool accepted)
	{
		privacyPolicyClosed = true;
	}
    public void EscapeButtonAction()
    {
		// While the policy is still open, the back button closes it; otherwise it does nothing.
		if(privacyPolicy && !privacyPolicyClosed)
		{
			privacyPolicy.Close();
		}
    }


    private bool ShouldWaitForAd()
    {
        return AdManager.IsConnected() && AdManager.Instance.AdsEnabled;
    }

    private bool IsInterstitialCached()
    {
        return AdManager.IsInterstitialReady();
    }
    private void InterstitialReceiveFailed()
    {
        skipEntryInterstitial = true;
        isWaitingForInterstitial = false;
        // Unsubscribes itself, so later failures no longer reach the loader, and the removal in
        // OnDestroy then does nothing.
        AdManager.InterstitialReceiveFailed -= InterstitialReceiveFailed;
    }

    private void InterstitialClosed()
    {
        isInterstitialShowing = false;
    }
    private string GetTag()
    {
        return "[Loader] ";
    }
}
