/// <summary>
/// Declares the platform channel contract. The callback interface reports login, logout, order
/// checks and exit with a result code and text, and reports account and friend queries as JSON
/// strings. The enums cover the OS, screen-capture targets, login and payment statuses, account
/// types, publishing channels, server kinds, trading steps and share texts. The delegates pass
/// these values and strings back to listeners. All of these are plain numbered values, so code that
/// compares or stores them depends on these exact numbers.
/// </summary>
public interface IChannelAndroidCallbackPlugin
{
    void onLoginDone(int code, string msg);
    void onLogoutDone(int code, string msg);
    void onOrderCheck(int code, string jsonOrder);
    void onExitGame(int code, string msg);
    void OnQueryMyAccountFinished(string json_msg);
    void OnQueryFriendListFinished(string json_msg);
    void OnQueryAvailablesInviteesFinished(string json_msg);
    void OnApplyFriendFinished(string json_msg);
}

public enum OSTYPE
{
    COMMON_OS = 0,
    IOS_OS = 1,
    ANDROID_OS = 2,
}

/// <summary>
/// Values 0 and 1 pair a friend target with a friend-circle target, and 2 and 3 repeat that pairing
/// for WX.
/// </summary>
public enum CaptureScreenRequestType
{
    SendToFriend = 0,
    SendToFriendCircle = 1,
    SendToFriendWX = 2,
    SendToFriendCircleWX = 3,
}

/// <summary>
/// Status_OK is 0, and every failure has a nonzero value, with Status_Failed last at 9.
/// </summary>
public enum CCChannelLoginStatus
{
    Status_OK = 0,
    Status_ValidateFailFromGAS = 1,
    Status_NetworkError = 2,
    Status_DateTimeWrong = 3,
    Status_AppNotInstalled = 4,
    Status_AppNotSupported = 5,
    Status_AuthUserCancel = 6,
    Status_WebAuthCancel = 7,
    Status_AuthUserDenied = 8,
    Status_Failed = 9,
}

/// <summary>
/// Here success is 4 rather than 0, so a zero value means trade generation failed.
/// </summary>
public enum CCChannelPayStatus
{
    PayStatus_GenTradeFail = 0,
    PayStatus_NetworkError = 1,
    PayStatus_PayCancel = 2,
    PayStatus_PayFail = 3,
    PayStatus_PaySuccess = 4,
    PayStatus_PayWaitingSuccess = 5,
    PayStatus_Unknow = 6,
    PayStatus_Unsupport = 7,
    PayStatus_ShowContinueWaitTips = 8,
}

// account types as the server's snType (CSPassFriendLogic tests the same two accounts as mySnType 1 and 2)
public enum ChannelSNType
{
    TYPE_TRIYUN = 1,
    TYPE_FACEBOOK = 2,
}

/// <summary>
/// The pay and login callbacks receive the status enums above together with a text description.
/// </summary>
public delegate void OnCaptureScreenEvent(CaptureScreenRequestType eventRequestType);
public delegate void OnCompleteSendChannelMessage(string sourceGuyId, int code, string descrp);
public delegate void OnCompleteSendMessage(CSSocialGuyInfo sourceGuyInfo, int code, string descrp);
public delegate void OnEventPayNativeCallback(CCChannelPayStatus payStatus, string descrp);
public delegate void OnLoginProgressCallBack(CCChannelLoginStatus loginStatus, string descrp);
public delegate void OnLogoutOver();

/// <summary>
/// Numbered without gaps from 0 to 31, with 0 standing for an unknown channel.
/// </summary>
public enum PublishChannelTypes
{
    Channel_Unknow = 0,
    Channel_Appstore = 1,
    Channel_Zenvalor = 2,
    Channel_91 = 3,
    Channel_Tongbutui = 4,
    Channel_PP = 5,
    Channel_Kuaiyong = 6,
    Channel_UC = 7,
    Channel_Dangle = 8,
    Channel_Duoku = 9,
    Channel_Wandoujia = 10,
    Channel_Xiaomi = 11,
    Channel_360 = 12,
    Channel_Yixin = 13,
    Channel_Oppo = 14,
    Channel_Egame = 15,
    Channel_Lenovo = 16,
    Channel_Meizu = 17,
    Channel_Vivo = 18,
    Channel_Huawei = 19,
    Channel_Meizu_sdk = 20,
    Channel_Meizu_self = 21,
    Channel_Meizu_37 = 22,
    Channel_duandai = 23,
    Channel_SMS_play_telecom = 24,
    Channel_SMS_Wo_app = 25,
    Channel_SMS_MM_10086 = 26,
    Channel_IOS_JailBreak_25pp = 27,
    Channel_IOS_JailBreak_91 = 28,
    Channel_IOS_JailBreak_kuaiyong = 29,
    Channel_IOS_JailBreak_tongbutui = 30,
    Channel_Ourplay = 31,
}

/// <summary>
/// OurServer is 0, so it is also the default value of a field of this type.
/// </summary>
public enum ServerType
{
    OurServer = 0,
    Developer = 1,
    TheirQA = 2,
    Distribution = 3,
    AppleCheck = 4,
    AndroidCheck = 5,
    SpecialServer = 6,
    SimulateServer = 7,
}

/// <summary>
/// Numbered in the order preparing, validating and paying, followed by the outcomes success, failed
/// and need-retry.
/// </summary>
public enum TradingState
{
    Trading_Preparing = 0,
    Trading_Validating = 1,
    Trading_Paying = 2,
    Trading_Success = 3,
    Trading_Failed = 4,
    Trading_NeedRetry = 5,
}

/// <summary>
/// Values 0 to 4 select the kind of share text, and the default of 0 is AcceptRankBonus.
/// </summary>
public enum YixinShareWordType
{
    AcceptRankBonus = 0,
    GetNewTitle = 1,
    BestRecord = 2,
    RankUp = 3,
    FriendUp = 4,
}
