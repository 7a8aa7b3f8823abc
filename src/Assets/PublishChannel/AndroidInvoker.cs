/*
 * Lets game code drive the Android SDK through static calls on one plugin object,
 * PublishChannelHandler.Singleton.AnrdoidPlguinInstance. Almost every method logs its name and
 * arguments through the global logger and then calls a Java method by name, passing the arguments
 * in the same order. Values come back either from a typed Call<T> or not at all. The plugin
 * instance must exist before any method here runs, because each method uses it directly. Java
 * method names and parameter types must match exactly, because the Java method is picked at run
 * time by name and argument types.
 */
using System;
using UnityEngine;

namespace PlatformInvoker
{
	/// <summary>
	/// Holds no state; all members are static and share the same plugin instance, so any call order
	/// is up to the caller.
	/// </summary>
	internal class AndroidInvoker: UnityEngine.Object
	{	
		public static void ntLogin()
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("ntLogin"));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoLogin");
		}

		public static void regProduct(string pId, string pName, float pPrice, int eRatio)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("regProduct: id: {0}, name: {1}, price: {2}, ratio: {3}", pId, pName, pPrice, eRatio));
			// pPrice is sent as a float and eRatio as an int, so the Java RegistProduct must
			// declare exactly those parameter types for the call to resolve.
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("RegistProduct", pId, pName, pPrice, eRatio);
		}
		
		/// <summary>
		/// Seven-argument form of the same Java RegistProduct that adds mm_10086_pid,
		/// play_telecom_pid and wo_app_pid after the base four, so the plugin needs a matching
		/// overload.
		/// </summary>
		public static void regProduct(string pId, string pName, float pPrice, int eRatio, string mm_10086_pid, string play_telecom_pid, string wo_app_pid)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("regProduct: id: {0}, name: {1}, price: {2}, ratio: {3}, mm_10086: {4}, play_telecom: {5}, wo_app: {6}", pId, pName, pPrice, eRatio, mm_10086_pid, play_telecom_pid, wo_app_pid));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("RegistProduct", pId, pName, pPrice, eRatio, mm_10086_pid, play_telecom_pid, wo_app_pid);
		}

		/// <summary>
		/// DoCheckOrder is reached with three, four or five strings. The orderDesc and orderChannel
		/// forms both pass four strings and so reach the same Java signature, where the fourth
		/// value is read by position.
		/// </summary>
		public static void ntCheckOrder(string pid, string orderId, string orderEtc)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("ntCheckOrder: pid: {0}, orderId: {1}, orderEtc: {2}", pid, orderId, orderEtc));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoCheckOrder", pid, orderId, orderEtc);
		}

		//vivo加一个参数 orderDesc
		public static void ntCheckOrderVivo(string pid, string orderId, string orderEtc, string orderDesc)
		{
		    PublicHolder.Instance.GlobalData.Logger(string.Format("ntCheckOrderVivo: pid: {0}, orderId: {1}, orderEtc: {2}, orderDesc: {3}", pid, orderId, orderEtc, orderDesc));
		    PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoCheckOrder", pid, orderId, orderEtc, orderDesc);
		}

		/// <summary>
		/// The call sends serialId and tradeUrl first, ahead of pid, orderId and orderEtc, while
		/// the log line lists them last; Java receives the call order.
		/// </summary>
		public static void ntCheckOrder(string serialId, string tradeUrl, string pid, string orderId, string orderEtc)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("ntCheckOrder: pid: {0}, orderId: {1}, orderEtc: {2}, serialId: {3}, tradeUrl: {4}", pid, orderId, orderEtc, serialId, tradeUrl));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoCheckOrder", serialId, tradeUrl, pid, orderId, orderEtc);
		}

		public static void setDebugMode(bool v)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("setDebugMode: {0}", v));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("SetDebugMode");
		}
		
		public static void ntLogout()
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("ntLogout"));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoLogout");
		}

		public static void exit()
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("exit"));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoExit");

		}
		
		public static void ntOpenManager()
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("ntOpenManager"));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoOpenManager");
		}
		
		public static void ntOpenPauseView()
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("ntOpenPauseView"));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoOpenPauseView");
		}

		/// <summary>
		/// Call&lt;string&gt; converts the Java return value to a C# string, so the Java GetPropStr
		/// must return a String; the typed getters below follow the same rule for int and bool.
		/// </summary>
		public static string getPropStr(string prop)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("GetPropStr: prop: {0}", prop));
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<string>("GetPropStr", prop);
		}

		public static void HideFloatBtn()
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("HideFloatBtn"));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("HideFloatBtn");
		}
		
		public static void setPropStr(string prop, string val)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("setPropStr: prop: {0}, value: {1}", prop, val));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("SetPropStr", prop, val);
		}
		
		public static void setCallbackModule(string module) {
			PublicHolder.Instance.GlobalData.Logger(string.Format("setCallbackModule: module: {0}", module));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("SetCallbackModule", module);
		}

		/// <summary>
		/// defaultVal is passed through to Java and not applied here; the result is whatever
		/// GetPropInt returns.
		/// </summary>
		public static int getPropInt(string prop, int defaultVal)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("getPropInt: prop: {0}, defaultVal: {1}", prop, defaultVal));
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<int>("GetPropInt", prop, defaultVal);
		}

		public static void setPropInt(string prop, int val)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("setPropInt: prop: {0}, value: {1}", prop, val));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("SetPropInt", prop, val);
		}
		
		public static void resetCommonProp( ) {
			PublicHolder.Instance.GlobalData.Logger(string.Format("resetCommonProp"));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("ResetCommonProp");
		}
		
		public static bool hasLogin () {
			PublicHolder.Instance.GlobalData.Logger(string.Format("hasLogin"));
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<bool>("HasLogin");
		}

		public static string getChannel () {
			PublicHolder.Instance.GlobalData.Logger(string.Format("getChannel"));
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<string>("GetChannel");
		}
		
		public static string getPlatform ( ) {
			PublicHolder.Instance.GlobalData.Logger(string.Format("getPlatform"));
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<string>("GetPlatform");
		}	

		/// <summary>
		/// All five role fields are strings, roleLv and zoneId included, so the caller must convert
		/// numeric values before passing them.
		/// </summary>
		public static void SetUserInfo(string roleId, string roleName, string roleLv, string zoneId, string zoneName) {
			PublicHolder.Instance.GlobalData.Logger(string.Format("SetUserInfo: roleId: {0}, roleName: {1}, roleLv: {2}, zoneId: {3}, zoneName: {4}", roleId, roleName, roleLv, zoneId, zoneName));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("SetUserInfo", roleId, roleName, roleLv, zoneId, zoneName); 
		}

		public static bool IsSDKSupport() {
			PublicHolder.Instance.GlobalData.Logger(string.Format("IsSDKSupport"));
			// The Java method returns an int, and only 1 gives true; 0 or any other value gives
			// false.
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<int>("IsYxAppInstalledEx") == 1;
		}

		/// <summary>
		/// Calls the Java method Login, which is separate from the DoLogin that ntLogin calls.
		/// </summary>
		public static void Login() {
			PublicHolder.Instance.GlobalData.Logger(string.Format("Login"));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("Login");
		}

		public static string getAppVersionName() {
			PublicHolder.Instance.GlobalData.Logger(string.Format("getAppVersionName"));
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<string>("GetAppVersionName");
		}

		/// <summary>
		/// Only the method name is logged, not the identifier returned by the plugin.
		/// </summary>
		public static string getDeviceMacAddress() {
			PublicHolder.Instance.GlobalData.Logger(string.Format("getDeviceMacAddress"));
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<string>("GetDeviceMacAddress");
		}

		public static string getDeviceIMEI() {
			PublicHolder.Instance.GlobalData.Logger(string.Format("getDeviceIMEI"));
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<string>("GetDeviceIMEI");
		}

		public static string getIMsiType() {
			PublicHolder.Instance.GlobalData.Logger(string.Format("getIMsiType"));
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<string>("GetSMSOperatorTypeByImsi");
		}

		public static void ntGameLoginSuccess(string externalChannel, string uid, string username)
	    {
			// Unlike the other methods, this call writes no log line before going to the plugin.
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoGameLoginSuccess", externalChannel, uid, username);
	    }

		//只有网易sdk用到了渠道参数，orderChannel自己按sdk要求传值即可
		public static void ntCheckOrderNetEase(string pid, string orderId, string orderEtc, string orderChannel)
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("ntCheckOrderNetEase: pid: {0}, orderId: {1}, orderEtc: {2}, orderChannel: {3}", pid, orderId, orderEtc, orderChannel));
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoCheckOrder", pid, orderId, orderEtc, orderChannel);
		}

		/// <summary>
		/// 是否root过
		/// </summary>
		/// <returns></returns>
		public static bool getDeviceIsRootOrNot()
		{
			PublicHolder.Instance.GlobalData.Logger(string.Format("getDeviceIsRootOrNot"));
			// Same int-to-bool rule: only a return of 1 counts as rooted.
			return PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call<int>("getDeviceIsRootOrNot") == 1;
		}
	}
}
