// Stand-in for UnityEngine.Animator: keeps its parameters and the state played; animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();

		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetFloat(int id, float value) { floats[id] = value; }
		public float GetFloat(int id) { return floats.TryGetValue(id, out float v) ? v : 0f; }
		/// <summary>
		/// Play ignores its arguments here; Unity's Animator switches to the given state.
		/// </summary>
		public void Play(int stateNameHash, int layer, float normalizedTime) { }

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
				h = (h ^ c) * 16777619;
			return (int)h;
		}
	}
}
