// Stand-in for the Unity engine (UnityEngine): Debug, writing each log line to standard output and to Host.Log.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message) => Write(Text(message));
		public static void Log(object message, Object context) => Write(Text(message));
		public static void LogWarning(object message) => Write("[Warning] " + Text(message));
		public static void LogWarning(object message, Object context) => Write("[Warning] " + Text(message));
		public static void LogError(object message) => Write("[Error] " + Text(message));
		public static void LogError(object message, Object context) => Write("[Error] " + Text(message));
		public static void LogException(Exception exception) => Write("[Exception] " + exception);
		public static void LogException(Exception exception, Object context) => Write("[Exception] " + exception);
		/// <summary>
		/// Both DrawLine overloads draw nothing in this stub, unlike Unity, which draws the line in
		/// the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		static string Text(object message) => message == null ? "Null" : message.ToString();

		static void Write(string line)
		{
			Console.WriteLine(line);
			Host.Emit(line);
		}
	}
}
