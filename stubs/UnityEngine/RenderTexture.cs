// Stand-in for UnityEngine.RenderTexture: a texture a camera would draw into.
namespace UnityEngine
{
	public sealed class RenderTexture : Texture
	{
		public int depth;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
	}
}
