// Stand-in for UnityEngine.SpriteRenderer: holds a sprite and its tint.
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
