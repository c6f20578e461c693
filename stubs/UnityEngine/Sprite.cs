// Stand-in for UnityEngine.Sprite: a 2D image; nothing is drawn.
namespace UnityEngine
{
	public sealed class Sprite : Object { }
}
