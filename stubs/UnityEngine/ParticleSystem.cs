// Stand-in for UnityEngine.ParticleSystem: keeps whether it plays and emits; draws nothing.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public bool enableEmission = true;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { }
	}
}
