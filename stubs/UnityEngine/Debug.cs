// Stand-in for UnityEngine.Debug: the log, written to standard error only when Player.logToConsole is set.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("error: ", message); }

		static void Write(string kind, object message)
		{
			if (Player.logToConsole)
				Console.Error.WriteLine(kind + message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
