// Stand-in for UnityEngine.AudioSource: keeps its clip and play state; nothing is heard.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}
}
