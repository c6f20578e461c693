// Stand-in for UnityEngine.GUI: immediate GUI, recorded as text lines of the screen.
namespace UnityEngine
{
	public class GUI
	{
		public static void Box(Rect position, string text) { Player.GuiText(text); }
		public static void Label(Rect position, string text) { Player.GuiText(text); }
		public static bool Button(Rect position, string text) { return Player.GuiButton(text); }

		public static string TextField(Rect position, string text, int maxLength)
		{
			Player.GuiText(text);
			return text;
		}
	}
}
