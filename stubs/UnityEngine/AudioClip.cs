// Stand-in for UnityEngine.AudioClip: a sound of some length; nothing is heard.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}
}
