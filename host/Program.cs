using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start of the game: plays Unity's part, then takes commands from standard input, one a line.
/// </summary>
public static class Program
{
	static bool inBackground;

	public static void Main(string[] args)
	{
		Player.prefsPath = "player.prefs";
		// A scene other than the Loader starts as Unity's editor plays the open scene, e.g. a track.
		string scene = "Loader";
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--prefs")
				Player.prefsPath = args[++i];
			else if (args[i] == "--scene")
				scene = args[++i];
		Do(() =>
		{
			HostScenes.Register();
			Player.LoadScene(scene);
			Player.Run(3f);
		});
		string line;
		while (!Player.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			if (command == "quit")
				break;
			if (command == "screen")
			{
				foreach (string text in Player.Screen())
					Console.WriteLine(text);
				// The device's notification tray, beside the game's screen.
				foreach (var notification in Notifications.Scheduled)
					Console.WriteLine("tray: " + notification.date.ToString("yyyy-MM-dd HH:mm") + " " + notification.androidTitle + " - " + notification.androidMessage);
				if (Unibiller.LastAnswer != null)
					Console.WriteLine("store: " + Unibiller.LastAnswer);
				View();
				Console.WriteLine("--");
				continue;
			}
			Do(() => Command(command, arg, line));
			if (!inBackground)
				Do(() => Player.Run(0.1f));
		}
		Do(() =>
		{
			Player.SendApplicationQuit();
			PlayerPrefs.Save();
		});
	}

	static void Command(string command, string arg, string line)
	{
		float number;
		KeyCode key;
		if (inBackground && command != "resume" && command != "wait")
		{
			Console.WriteLine("the app is in the background: resume first");
			return;
		}
		switch (command)
		{
			case "tap":
			case "hold":
			case "release":
				bool found = command == "tap" ? Player.Tap(arg) : command == "hold" ? Player.Hold(arg) : Player.Release(arg);
				if (!found)
					Console.WriteLine("nothing named " + arg);
				return;
			case "tilt" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number):
				Player.Tilt(number);
				return;
			case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number):
				if (inBackground)
					Player.PassTimeInBackground(number);
				else
					Player.Run(number);
				return;
			case "pause":
			case "resume":
				// The app goes to the background, where no frame runs, or comes back, as a phone's
				// home button does.
				if (inBackground != (command == "pause"))
				{
					inBackground = command == "pause";
					Player.SendApplicationFocus(!inBackground);
					Player.SendApplicationPause(inBackground);
				}
				return;
			case "key" when Enum.TryParse(arg, true, out key):
				Player.Key(key);
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
	}

	// The race as the player would see it: where the road runs and where it bends next.
	static void View()
	{
		TrackController track = TrackController.instance;
		if (track == null || track.racerDatas == null || GameController.instance == null)
			return;
		TrackController.RacerData racer = track.GetRacerData(0);
		Transform point = track.points[racer.pointIndex];
		Transform ahead = track.points[(racer.pointIndex + 3) % track.points.Length];
		float road = Mathf.DeltaAngle(GameController.instance.cars[0].transform.eulerAngles.y, point.eulerAngles.y);
		float bend = Mathf.DeltaAngle(point.eulerAngles.y, ahead.eulerAngles.y);
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"view: road {0:0} deg {1} of your heading, you are {2:0.0} m {3} of its middle, bend ahead {4:0} deg {5}",
			Mathf.Abs(road), road < 0 ? "left" : "right", Mathf.Abs(racer.offsetFromPath), racer.offsetFromPath < 0 ? "left" : "right",
			Mathf.Abs(bend), bend < 0 ? "left" : "right"));
	}

	// Runs a step of the game; whatever the game threw is printed and the game goes on.
	static void Do(Action step)
	{
		try
		{
			step();
		}
		catch (Exception e)
		{
			MethodBase where = new StackTrace(e, false).GetFrame(0)?.GetMethod();
			Player.errors.Add(e.GetType().Name + ": " + e.Message + " at " + where?.DeclaringType?.Name + "." + where?.Name);
		}
		foreach (string error in Player.errors)
			Console.WriteLine("error: " + error);
		Player.errors.Clear();
	}
}
