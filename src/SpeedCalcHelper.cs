/*
 * Turns an input into a factor by piecewise-linear interpolation over a table of interleaved
 * key/value pairs with ascending keys. Inputs below the first key give the first value. Inputs at
 * or above the last key give the last value.
 */
using UnityEngine;

public static class SpeedCalcHelper
{
	private static readonly float[] adjustmentFactors = new float[] {0.4f, 4f, 0.5f, 2f, 0.6f, 1.5f, 0.7f, 1.27f, 0.8f, 1.14f, 0.9f, 1.06f, 1f, 1f, 1.1f, 0.96f, 1.2f, 0.93f, 1.3f, 0.9f, 1.4f, 0.88f, 1.5f, 0.86f, 1.6f, 0.85f, 1.7f, 0.83f, 1.8f, 0.83f, 1.9f, 0.81f, 2f, 0.81f};
	private static readonly float[] limitFactors = new float[] {30f, 0.22849463f, 40f, 0.3091398f, 50f, 0.4032258f, 60f, 0.50403225f, 70f, 0.61155915f, 80f, 0.7325269f, 90f, 0.86021507f, 100f, 1.0013441f, 110f, 1.1626344f, 120f, 1.3373656f, 130f, 1.532258f};

	public static float GetAdjustmentFactor(float adjustment)
	{
		return GetFactor(SpeedCalcHelper.adjustmentFactors, adjustment);
	}

	public static float GetSpeedLimitFactor(float speedLimit)
	{
		return GetFactor(SpeedCalcHelper.limitFactors, speedLimit);
	}

	private static float GetFactor(float[] factorTable, float inputVal)
	{
		int indexRight = factorTable.Length;
		// Finds the first key strictly greater than the input. indexRight keeps that key's even
		// index, or stays at the table length if no key is larger.
		for (int index = 0; index < factorTable.Length / 2; ++index)
		{
			if (factorTable[index * 2] > inputVal)
			{
				indexRight = index * 2;
				break;
			}
		}
		// An input below the first key, such as 0.3 with adjustmentFactors, returns the first
		// value, 4.
		if (indexRight == 0)
			return factorTable[1];
		if (indexRight == factorTable.Length)
			return factorTable[factorTable.Length - 1];

		// With adjustmentFactors and input 0.45, the first larger key is 0.5 at index 2, so
		// percent = (0.5 - 0.45) / (0.5 - 0.4) = 0.5 and Lerp(2, 4, 0.5) = 3. An input equal to a
		// key gives percent 1 and so that key's exact value.
		float percent = (factorTable[indexRight] - inputVal)/(factorTable[indexRight] - factorTable[indexRight - 2]);
		return Mathf.Lerp(factorTable[indexRight+1], factorTable[indexRight-1], percent);
	}
}
