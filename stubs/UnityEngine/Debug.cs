// Stand-in for the game engine (UnityEngine): Debug, which writes each line to the console and EngineHost.Log.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string line)
		{
			EngineHost.Log.Add(line);
			Console.Out.WriteLine(line);
		}

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// This stub ignores the context, while Unity links the console entry to that object.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }

		/// <summary>
		/// This stub draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
	}
}
