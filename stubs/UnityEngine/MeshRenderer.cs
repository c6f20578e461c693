// Stand-in for UnityEngine.MeshRenderer: a mesh's renderer.
namespace UnityEngine
{
	public sealed class MeshRenderer : Renderer { }
}
