// Stand-in for UnityEngine.GUILayout: automatic-layout GUI, recorded as text lines of the screen.
namespace UnityEngine
{
	/// <summary>
	/// Options, areas and groups are ignored here, while Unity sizes and places controls by them.
	/// </summary>
	public class GUILayout
	{
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void Box(string text, params GUILayoutOption[] options) { Player.GuiText(text); }
		public static void Label(string text, params GUILayoutOption[] options) { Player.GuiText(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return Player.GuiButton(text); }

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
	}
}
