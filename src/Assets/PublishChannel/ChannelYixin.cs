using UnityEngine;

/// <summary>
/// The Yixin channel: Yixin accounts (snType 1), Yixin friends, invites and share.
/// </summary>
public class ChannelYixin : IChannel
{
	public ChannelYixin()
	{
	}

	// Yixin accounts are snType 1 on the server (CSNinja.BeforeCheckSNAccount: CheckAccount(1, ...))
	public override int ChannelCode
	{
		get { return 1; }
	}

	// the client_id of the Yixin OAuth page (the game's id is not in the sources)
	public override string AppID
	{
		get { return "YIXIN_APP_ID"; }
	}

	public override bool isLoginByYinxin()
	{
		return mPlayerInfo.Retrived;
	}

	// the Yixin friends come with the Yixin sign-in; without them there is nothing to sync
	public void SyncFriendFromYixin()
	{
		PublicHolder.Instance.GlobalData.Logger("SyncFriendFromYixin: " + (InGameFriends == null ? 0 : InGameFriends.Count), false);
	}
}
