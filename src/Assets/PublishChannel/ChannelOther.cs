using UnityEngine;

/// <summary>
/// A channel other than Yixin: its SDK answers the friend queries by the callback module (OnQuery...Finished).
/// </summary>
public class ChannelOther : IChannel, IChannelAndroidCallbackPlugin
{
	protected SdkU3dCallbackMessage mCallbacker;

	public ChannelOther()
	{
	}

	// the SDK's messages come to the callback module, as ChannelYixinWithSMS sets it up
	public override void Init()
	{
		base.Init();
		if (!mCallbacker)
		{
			GameObject callbackObj = new GameObject("SdkU3dCallbackMessage");
			mCallbacker = callbackObj.AddComponent<SdkU3dCallbackMessage>();
			callbackObj.transform.parent = this.transform;
		}
		PlatformInvoker.AndroidInvoker.setCallbackModule("SdkU3dCallbackMessage");
		mCallbacker.channel = this;
	}

	public virtual void onLoginDone(int code, string msg)
	{
	}

	public virtual void onLogoutDone(int code, string msg)
	{
	}

	public virtual void onOrderCheck(int code, string jsonOrder)
	{
	}

	public virtual void onExitGame(int code, string msg)
	{
	}

	public virtual void OnQueryMyAccountFinished(string json_msg)
	{
	}

	public virtual void OnQueryFriendListFinished(string json_msg)
	{
	}

	public virtual void OnQueryAvailablesInviteesFinished(string json_msg)
	{
	}

	public virtual void OnApplyFriendFinished(string json_msg)
	{
	}
}
