// Stand-in for UnityEngine.Debug: the log goes to standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("error: ", message);
		}

		static void Write(string kind, object message)
		{
			Console.Error.WriteLine(kind + message);
		}
	}
}
