using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the host does, with its own PlayerPrefs file per start unless kept.
/// </summary>
public static class Game
{
	public static void Start(bool keepPrefs = false)
	{
		string prefs = Player.prefsPath;
		Player.Restart();
		// Every start draws the same random numbers, so opponents and their driving repeat.
		UnityEngine.Random.seed = 1;
		Player.prefsPath = keepPrefs && prefs != null ? prefs : Path.Combine(Path.GetTempPath(), "race-" + Guid.NewGuid().ToString("N") + ".prefs");
		HostScenes.Register();
		Player.LoadScene("Loader");
	}

	/// <summary>
	/// A start that goes on until the menu takes input, closing the privacy policy on the way.
	/// </summary>
	public static void ToMenu(bool keepPrefs = false)
	{
		Start(keepPrefs);
		bool shown = Player.RunUntil(() =>
		{
			if (Player.Find("PrivacyPolicy") != null)
			{
				Player.Tap("PrivacyPolicy");
			}
			return Loader.instance == null && MenuControl.instance != null && MenuControl.inputEnabled;
		}, 30);
		Assert.True(shown, "menu not reached: " + string.Join("; ", Player.errors));
	}

	public static void Tap(string name)
	{
		Assert.True(Player.Tap(name), "nothing to tap named " + name);
		Player.Run(0.1f);
	}

	public static void Wait(float seconds)
	{
		Player.Run(seconds);
	}

	public static string Screen()
	{
		return string.Join("\n", Player.Screen());
	}

	public static string Errors()
	{
		return string.Join("\n", Player.errors);
	}
}
