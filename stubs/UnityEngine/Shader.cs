// Stand-in for UnityEngine.Shader: a shader by name; nothing is drawn.
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void WarmupAllShaders() { }
	}
}
