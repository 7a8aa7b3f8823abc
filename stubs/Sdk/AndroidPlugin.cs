// Stand-in for the game's Android plug-in (com.ninja.publishchannel.PublishChannelPlugin, the Java side of
// PlatformInvoker.AndroidInvoker): the calls the channels make. It answers the game as the plug-in does, by
// UnitySendMessage to the callback module; device queries answer nothing (null, 0).
using System.Text.Json;

namespace Sdk
{
	public static class AndroidPlugin
	{
		// Unity's UnitySendMessage(object name, method, message): set by the engine stand-in
		public static System.Action<string, string, string> UnitySendMessage;

		private static string mCallbackModule = string.Empty;

		public static object Call(string methodName, object[] args)
		{
			switch (methodName)
			{
				case "SetCallbackModule":
					mCallbackModule = (string)args[0];
					break;
				case "DoCheckOrder":
					// the SDK's pay view of the order closes; whether it was paid is the game's order check (ChannelSdk.CheckOrder)
					Send(JsonSerializer.Serialize(new { callbackType = "OnOrderCheck", code = 0, data = args }));
					break;
			}
			return null;
		}

		private static void Send(string message)
		{
			if (UnitySendMessage != null && !string.IsNullOrEmpty(mCallbackModule))
			{
				UnitySendMessage(mCallbackModule, "OnSdkMsgCallback", message);
			}
		}
	}
}
