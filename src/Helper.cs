/*
 * Static helpers that parse separated integer lists, build runs of consecutive ints, and format
 * times, ordinals and progress fractions for display.
 */
using System.Collections.Generic;
using Data.Utils;
using UnityEngine;

public static class Helper
{
	public static int[] ParseStringToIntArray(string text, char separator)
	{
		string[] parts = text.Split(separator);
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			// Each part is trimmed before conversion, so spaces around the separators are dropped.
			values[i] = parts[i].Trim().ToInt();
		}
		return values;
	}

	public static List<int> GetOrderedIntList(int start, int count)
	{
		List<int> list = new List<int>(count);
		for (int i = 0; i < count; i++)
		{
			list.Add(start + i);
		}
		return list;
	}

	/// <summary>
	/// "m:ss" under an hour, "h:mm:ss" from an hour on.
	/// </summary>
	public static string SecondsToTimeString(int seconds)
	{
		int hours = seconds / 3600;
		// Minutes wrap at 60: 3725 seconds gives hours 1, minutes 2 and secs 5, shown as
		// "1:02:05".
		int minutes = seconds / 60 % 60;
		int secs = seconds % 60;
		if (hours > 0)
		{
			return string.Format("{0}:{1:00}:{2:00}", hours, minutes, secs);
		}
		return string.Format("{0}:{1:00}", minutes, secs);
	}

	public static string IntToOrdinal(int number)
	{
		// 11, 12 and 13 take "th" whatever their last digit: 112 gives "112th", but 22 gives
		// "22nd".
		int lastTwo = number % 100;
		if (lastTwo >= 11 && lastTwo <= 13)
		{
			return number + "th";
		}
		switch (number % 10)
		{
			case 1:
				return number + "st";
			case 2:
				return number + "nd";
			case 3:
				return number + "rd";
			default:
				return number + "th";
		}
	}

	/// <summary>
	/// 0 at min, 1 at max, clamped outside.
	/// </summary>
	public static float ProgressWithinBounds(float value, float min, float max)
	{
		// Example: value 15 between 10 and 20 gives 0.5; value 25 gives 1.
		return Mathf.Clamp01((value - min) / (max - min));
	}
}
