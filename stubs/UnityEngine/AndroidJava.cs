// Stand-in for UnityEngine.AndroidJavaObject: not on Android here; calls go to the plug-in stand-in (stubs/Sdk), whose
// answers come back as Unity's UnitySendMessage does (SendMessage to the object of that name).
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string mClassName;

		static AndroidJavaObject()
		{
			Sdk.AndroidPlugin.UnitySendMessage = (objectName, methodName, message) =>
			{
				GameObject receiver = Player.FindInScene(objectName);
				if (receiver != null)
				{
					receiver.SendMessage(methodName, message);
				}
			};
		}

		public AndroidJavaObject(string className, params object[] args)
		{
			mClassName = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Sdk.AndroidPlugin.Call(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			object result = Sdk.AndroidPlugin.Call(methodName, args);
			return result is ReturnType ? (ReturnType)result : default(ReturnType);
		}

		public override string ToString()
		{
			return "AndroidJavaObject(" + mClassName + ")";
		}
	}
}
