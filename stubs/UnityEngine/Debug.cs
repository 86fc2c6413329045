// Stand-in for Unity's Debug: each call prints one line to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(prefix + text.Replace("\r\n", " | ").Replace('\n', ' ').Replace('\r', ' '));
		}

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", Engine.Describe(exception)); }
		/// <summary>
		/// Only prints; Unity's Debug.Break pauses the editor.
		/// </summary>
		public static void Break() { Write("", "Debug.Break"); }
	}
}
