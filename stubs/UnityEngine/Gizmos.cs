// Stand-in for UnityEngine.Gizmos: editor drawing, nothing here.
namespace UnityEngine
{
	public sealed class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
