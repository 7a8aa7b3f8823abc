/*
 * Holds constants for the 10086 SDK bridge: string keys naming SDK, channel, plugin and order
 * parameters, integer codes for screen orientation, login state, callback thread, game engine and
 * check progress, and callback type names. The class has no state and only groups these values.
 * LEAVE_SDK_CALLER_THREAD has the same string as LOGIN_CALLER_THREAD, so wherever both are used as
 * keys they name one entry.
 */
using UnityEngine;

/*
 * SDK所用到的一些常量定义
 */
public class ConstProp
{
	/*
	 * 参数集中定义
	 */
	public ConstProp() {}
	
	/*
	 * SDK参数
	 */
	// SDK名称
	public const string SDK_NAME = "SDK_NAME";
	// 游戏名称
	public const string APP_NAME = "APP_NAME";
	// 10086分配的app id
	public const string APPID = "APPID";
	// 10086分配的app key
	public const string APP_KEY = "APP_KEY";
	// 游戏ID, not used
	public const string CPID = "CPID";
	// 游戏服ID, not used
	public const string SERVER_ID = "SERVER_ID";
	// sdk界面方向
	public const string SCR_ORIENTATION = "SCR_ORIENTATION";
	/// <summary>
	/// Orientation codes are 1, 2 and 4, one bit each, rather than consecutive numbers.
	/// </summary>
	public const int E_SO_PORTRAIT					= 1; // 竖屏
	public const int E_SO_LANDSCAPE					= 2; // 横屏
	public const int E_SO_AUTO						= 4; // 根据设备切换竖横屏
	// 订单处理结果回调的URL, not used
	public const string PAY_CB_URL = "PAY_CB_URL";
	// 登录状态
	public const string LOGIN_STAT = "LOGIN_STAT";
	/// <summary>
	/// Login state values listed under LOGIN_STAT; 2 means the login still needs the game server's
	/// check.
	/// </summary>
	public const int E_LS_NOT_LOGIN					= 0;	// 未登录
	public const int E_LS_LOGIN_OK					= 1;	// 已登录
	public const int E_LS_NEED_GS_CONFIRM			= 2;	// 需要游戏服务器的检验登录合法性
	// session兼容处理
	public const string S_NOT_LOGIN_SESSION = "not_login";
	
	/*
	 * Channel参数
	 */ 
	// 未知的设备ID
	public const string INVALID_DEVICE_ID = "unknown_device";
	// 最大的价格，超过这个值SDK认为非法的价格
	public const float C_MAX_PRICE = 10000.0f;

	/// <summary>
	/// Only a parameter key; this class defines no value codes to go with it.
	/// </summary>
	public const string ALLOW_CONTINUE_PAY = "ALLOW_CONTINUE_PAY";
	// 非法的UID, not used
	public const string INVALID_UID = "";
	// 慵懒的UID, not used
	public const string PSEUDO_UID = "0";
	// 用户ID（10086生成），not used
	public const string UID = "UIN";																// UID
	
	/*
	 * Plugin参数
	 */
	// UID（完整的）
	public const string FULL_UID = "FULL_UIN";
	// 游戏中的UID
	public const string GAME_UID = "GAME_UID";
	// 游戏名称
	public const string GAME_NAME = "GAME_NAME";
	// 手机的设备ID，现用软件层的ANDROID_ID，不代表真实的设备ID(重置或root会改变)
	public const string DEVICE_ID = "DEVICE_ID";
	// 10086用的RSA的公钥
	public const string RSA_PUBLIC = "RSA_PUBLIC";
	// 10086用的RSA的私钥
	public const string RSA_PRIVATE = "RSA_PRIVATE";
	// 用户名
	public const string USR_NAME = "USR_NAME";
	// login状态session
	public const string SESSION = "SESSION";
	// 初始化login操作时caller的线程类型
	public const string LOGIN_CALLER_THREAD = "LOGIN_CALLER_THREAD";
	// 初始化sdk（第一次在SDK界面显示登录界面）操作时caller的线程类型
	public const string LEAVE_SDK_CALLER_THREAD = "LOGIN_CALLER_THREAD";
	// 初始化logout操作时caller的线程类型
	public const string LOGOUT_CALLER_THREAD = "LOGOUT_CALLER_THREAD";
	// 初始化order操作时caller的线程类型
	public const string ORDER_CALLER_THREAD = "ORDER_CALLER_THREAD";
	// 回调线程类型：反调用SDK所在的线程
	public const int LISTENER_CB_CALLER = 0;
	// 回调线程类型：外部的UI线程
	public const int LISTENER_CB_UI = 1;
	// 回调线程类型：OpenGL所在线程
	public const int LISTENER_CB_GL = 2;
	// UT版本SDK登出后，所有操作都是未登录状态
	public const string MODE_HAS_LOGOUT = "MODE_HAS_LOGOUT";
	// UT版本SDK登出后，除onResume外，需要调用SDK进入bbs的2个api、login、order的api
	public const string MODE_HAS_MANAGER = "MODE_HAS_MANAGER";
	// sdk需要用游戏服务器验证登录
	public const string MODE_NEED_UNITED_LOGIN = "MODE_NEED_UNITED_LOGIN";
	// 游戏引擎
	public const string GAME_ENGINE = "GAME_ENGINE";
	/// <summary>
	/// Engine codes, listed after the GAME_ENGINE key: 0 Cocos, 1 Unity3D, 2 NeoX.
	/// </summary>
	public const int ENGINE_COCOS					= 0;
	public const int ENGINE_UNITY3D					= 1;
	public const int ENGINE_NEOX					= 2;
	
	/// <summary>
	/// Codes run 0 to 7 in order; by their names, SDK checks (1 to 3) precede game-server checks (4
	/// to 6), and 7 marks a wrong product id.
	/// </summary>
	public const int S_PREPARING					= 0;
	public const int S_SDK_CHECKING					= 1;
	public const int S_SDK_CHECK_OK					= 2;
	public const int S_SDK_CHECK_ERR				= 3;
	public const int S_GS_CHECKING					= 4;
	public const int S_GS_CHECK_OK					= 5;
	public const int S_GS_CHECK_ERR					= 6;
	public const int S_WRONG_PRODUCT_ID				= 7;
	
	/*
	 * Order
	 */
	public const string ORDER_ID					= "orderId";
	/// <summary>
	/// Order field names; note ORDER_SDK_ID is sdkOrderId and ORDER_PRODUCT_PRICE is
	/// productCurrentPrice, not the constant names.
	/// </summary>
	public const string ORDER_SDK_ID                = "sdkOrderId";
	public const string ORDER_PRODUCT_ID			= "productId";
	public const string ORDER_PRODUCT_PRICE			= "productCurrentPrice";
	public const string ORDER_PRODUCT_COUNT			= "productCount";
	public const string ORDER_DESC					= "orderDesc";
	public const string ORDER_STATUS				= "orderStatus";
	public const string ORDER_ERR_REASON			= "orderErrReason";
	public const string ORDER_ETC					= "orderEtc";
	/// <summary>
	/// Callback type names are matched as exact strings; CALLBACKTYPE_OnLogoutDone alone starts
	/// lowercase, so the text compared with it must be onLogoutDone.
	/// </summary>
	public const string CALLBACKTYPE_OnFinishInit = "OnFinishInit";
	public const string CALLBACKTYPE_OnLoginDone = "OnLoginDone";
	public const string CALLBACKTYPE_OnLogoutDone = "onLogoutDone";
	public const string CALLBACKTYPE_OnLeaveSdk = "OnLeaveSdk";
	public const string CALLBACKTYPE_OnOrderCheck = "OnOrderCheck";
	public const string CALLBACKTYPE_OnContinue = "OnContinue";
	public const string CALLBACKTYPE_OnExitView = "OnExitView";
	
}
