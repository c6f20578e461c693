// Stand-in for UnityEngine.TextMesh: 3D text; what the host prints as the screen.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
