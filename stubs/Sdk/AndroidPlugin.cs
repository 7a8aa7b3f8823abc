// Stand-in for the game's Android plug-in (com.ninja.publishchannel.PublishChannelPlugin, the Java side of
// PlatformInvoker.AndroidInvoker): the calls the channels make. It answers the game as the plug-in does, by
// UnitySendMessage to the callback module; device queries answer nothing (null, 0). The signed-in account's queries answer
// from the account data beside it (account.json).
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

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
					Send("OnSdkMsgCallback", JsonSerializer.Serialize(new { callbackType = "OnOrderCheck", code = 0, data = args }));
					break;
				case "DoQueryMyAccount":
					Answer("OnQueryMyAccountFinished", "myAccount");
					break;
				case "DoQueryFriendList":
					Answer("OnQueryFriendListFinished", "friendList");
					break;
				case "DoQueryAvailablesInvitees":
					Answer("OnQueryAvailablesInviteesFinished", "inviteeList");
					break;
			}
			return null;
		}

		// a query of the signed-in account, answered {key: its entry of the account data} (the account's own entry with its
		// id); not signed in: no answer
		private static void Answer(string method, string key)
		{
			string account = ChannelSdk.SignIn();
			if (account == null)
			{
				return;
			}
			string path = Path.Combine(Path.GetDirectoryName(typeof(AndroidPlugin).Assembly.Location) ?? System.AppContext.BaseDirectory, "account.json");
			JsonNode entry = JsonNode.Parse(File.ReadAllText(path), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip })[key].DeepClone();
			if (entry is JsonObject)
			{
				entry["aid"] = account;
			}
			Send(method, new JsonObject { [key] = entry }.ToJsonString());
		}

		private static void Send(string method, string message)
		{
			if (UnitySendMessage != null && !string.IsNullOrEmpty(mCallbackModule))
			{
				UnitySendMessage(mCallbackModule, method, message);
			}
		}
	}
}
