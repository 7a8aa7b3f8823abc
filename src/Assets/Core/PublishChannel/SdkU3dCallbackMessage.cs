/*
 * Receives JSON callback messages from the native SDK as one string, reads its callbackType, code
 * and data fields, and sends each known type to a private handler. Login, logout, exit-view and
 * order-check results are logged and then passed to the IChannelAndroidCallbackPlugin held in
 * mChannel. Init, leave and continue results are only logged. The channel property must be set
 * before a forwarded callback arrives, because the handlers call mChannel directly.
 */
using System;
using UnityEngine;
using PlatformInvoker;

public class SdkU3dCallbackMessage : MonoBehaviour
{

    /// <summary>
    /// Target for forwarded results; it is set through the channel property and read by each
    /// forwarding handler.
    /// </summary>
    protected IChannelAndroidCallbackPlugin mChannel;

    public SdkU3dCallbackMessage()
    {
    }

    /// <summary>
    /// 传给sdk的回调方法
    /// </summary>
    public void OnSdkMsgCallback(string jsonstr)
    {
        PublicHolder.Instance.GlobalData.Logger( "UCCallbackMessage - OnUCGameSdkCallback message: jsonstr=" + jsonstr);
        SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(jsonstr);
        String s_cT = N["callbackType"].Value;
        int s_code = N["code"].AsInt;
        String s_data = N["data"].Value;
        // Matching is exact and case-sensitive, so a callbackType that is missing or spelled
        // differently matches no case and is dropped after logging.
        switch (s_cT)
        {
            case "OnFinishInit": //初始化回调
                this.OnFinishInit(s_code, s_data);
                break;
            case "OnLoginDone":  //登陆回调
                this.OnLoginDone(s_code, s_data);
                break;
            // This key starts with a lowercase letter, unlike the others, and the sender must use
            // that exact spelling.
            case "onLogoutDone":  //登出回调
                this.OnLogoutDone(s_code, s_data);
                break;
            case "OnLeaveSdk":  //离开游戏回调，sdk因故退回游戏派发的回调 
                this.OnLeaveSdk(s_code, s_data);
                break;
            case "OnOrderCheck":  //验单回调
                // Uses ToString() instead of Value, so the handler gets the data node written out
                // as JSON text and an object payload reaches the channel intact.
                this.OnOrderCheck(s_code, N["data"].ToString());
                break;
            case "OnContinue":  //成功支付后继续游戏回调
                this.OnContinue(s_code, s_data);
                break;
            case "OnExitView":  //退出游戏回调
                this.OnExitView(s_code, s_data);
                break;
        }
    }

    private void OnLoginDone(int code, string msg)
    {
        PublicHolder.Instance.GlobalData.Logger(string.Format("UCCallbackMessage - OnLoginDone: code={0}, msg={1}", code, msg));
        mChannel.onLoginDone(code, msg);
    }

    private void OnLogoutDone(int code, string msg)
    {
        PublicHolder.Instance.GlobalData.Logger(string.Format("UCCallbackMessage - OnLogoutDone: code={0}, msg={1}", code, msg));
        mChannel.onLogoutDone(code, msg);
    }

    private void OnLeaveSdk(int code, string msg)
    {
        PublicHolder.Instance.GlobalData.Logger(string.Format("UCCallbackMessage - OnLeaveSdk: code={0}, msg={1}", code, msg));
        //do nothing
    }

    private void OnFinishInit(int code, string msg)
    {
        PublicHolder.Instance.GlobalData.Logger(string.Format("UCCallbackMessage - OnFinishInit: code={0}, msg={1}", code, msg));
        //do nothing
    }

    private void OnContinue(int code, string msg)
    {
        PublicHolder.Instance.GlobalData.Logger(string.Format("UCCallbackMessage - OnContinue: code={0}, msg={1}", code, msg));
        //do nothing
    }

    private void OnExitView(int code, string msg)
    {
        PublicHolder.Instance.GlobalData.Logger(string.Format("UCCallbackMessage - OnExitView: code={0}, msg={1}", code, msg));
        // An exit-view result is reported to the channel as onExitGame.
        mChannel.onExitGame(code, msg);
    }

    private void OnOrderCheck(int code, string jsonOrder)
    {
        PublicHolder.Instance.GlobalData.Logger(string.Format("UCCallbackMessage - OnOrderCheck: code={0} jsonOrder={1} ", code, jsonOrder));
        mChannel.onOrderCheck(code, jsonOrder);
    }

    /// <summary>
    /// Takes a raw JSON string without the callbackType and code wrapper and forwards it unchanged
    /// through the channel property, which reads the same mChannel field.
    /// </summary>
    private void OnQueryMyAccountFinished(string json_msg) {
        channel.OnQueryMyAccountFinished(json_msg);
    }

    private void OnQueryFriendListFinished(string json_msg) {
        channel.OnQueryFriendListFinished(json_msg );
    }

    private void OnQueryAvailablesInviteesFinished(string json_msg) {
        channel.OnQueryAvailablesInviteesFinished(json_msg );
    }

    private void OnApplyFriendFinished(string json_msg) {
        channel.OnApplyFriendFinished(json_msg);
    }

    /// <summary>
    /// Plain wrapper over mChannel with no checks; if it is set to null, the forwarding handlers
    /// have no target.
    /// </summary>
    public IChannelAndroidCallbackPlugin channel {
        set {
            this.mChannel = value;
        }
        get {
            return this.mChannel;
        }
    }
}
