// Stand-in for UnityEngine.AndroidJavaObject: not on Android here, so no Java object is reached; calls do nothing and return default values.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string mClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			mClassName = className;
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return default(ReturnType);
		}

		public override string ToString()
		{
			return "AndroidJavaObject(" + mClassName + ")";
		}
	}
}
