// Stand-in for UnityEngine.Texture: an image; nothing is drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
		public FilterMode filterMode = FilterMode.Bilinear;
	}
}
