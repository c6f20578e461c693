// Stand-in for UnityEngine.Random: seeded random numbers.
namespace UnityEngine
{
	public sealed class Random
	{
		static int currentSeed = System.Environment.TickCount;
		static System.Random rng = new System.Random(currentSeed);

		public static int seed
		{
			get { return currentSeed; }
			set { currentSeed = value; rng = new System.Random(value); }
		}

		/// <summary>
		/// NextDouble never returns 1, while Unity's Random.value can return 1.0.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }

		// Inclusive of both ends.
		public static float Range(float min, float max) { return min + (max - min) * (float)(rng.Next(0, 16777217) / 16777216.0); }

		// max exclusive.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}
	}
}
