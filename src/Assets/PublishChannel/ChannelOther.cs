using UnityEngine;

/// <summary>
/// A channel other than Yixin: its SDK answers the friend queries by the callback module (OnQuery...Finished).
/// </summary>
public class ChannelOther : IChannel
{
	public ChannelOther()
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
