/*
 * Loads the player's own account, in-game friends and inviteable non-game friends from the
 * channel's Android plugin, then keeps the server friend list in step with them. Each query is a
 * plugin call whose answer comes back later through an On...Finished override; that override fills
 * a dictionary or the player info and sets a completion flag. getFriendListImp polls these flags
 * once a second until all three are set. SyncFriendFromChannel builds add and remove lists and
 * sends one server request per network callback through a hand-driven iterator. Friend
 * applications go through a queue so that only one plugin request is outstanding at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SimpleJSON;

public class ChannelSocial : ChannelOther
{
	/// <summary>
	/// Completion flags for the three plugin queries, cleared by GetFriendList, set by the matching
	/// callback and polled by getFriendListImp.
	/// </summary>
	private bool mbIsFinishQueryFriendInGame;
	private bool mbIsFinishQueryFriendNotInGame;
	private bool mbIsFinishQueryUserAccount;

	public delegate void AvailablesInviteesCallback(string json_msg);

	/// <summary>
	/// Both dictionaries are keyed by the channel account id taken from the "aid" field.
	/// </summary>
	protected Dictionary<string, CSSocialGuyInfo> mInGameFriends = new Dictionary<string, CSSocialGuyInfo>();
	protected Dictionary<string, CSSocialGuyInfo> mNotInGameFriends = new Dictionary<string, CSSocialGuyInfo>();

	/// <summary>
	/// Pending apply-friend targets in request order; the head is the request currently waiting on
	/// the plugin. Created on first use by ntApplyFriend.
	/// </summary>
	private Queue<string> inviteTargetAccountIdQueue;

	public ChannelSocial() : base()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public override void ParseSauthMessage(string message)
	{
		base.ParseSauthMessage(message);
		GetFriendList();
	}

	public override void ParseOauthMessage(string message)
	{
		base.ParseOauthMessage(message);
		GetFriendList();
	}

	public void GetFriendList()
	{
		// The flags are cleared before the coroutine starts so its loops wait for answers to this
		// round of queries, not an earlier one.
		mbIsFinishQueryFriendInGame = false;
		mbIsFinishQueryFriendNotInGame = false;
		mbIsFinishQueryUserAccount = false;

		StartCoroutine(getFriendListImp());
	}

	private IEnumerator getFriendListImp()
	{
		// All three queries are fired at once, so their answers may arrive in any order; the loops
		// below only wait until every flag is set.
		ntQueryMyAccount();
		ntQueryFriendList();
		// This delegate is stored by ntQueryAvailablesInvitees and invoked from
		// OnQueryAvailablesInviteesFinished.
		ntQueryAvailablesInvitees(delegate(string json_msg)
		{
			JSONNode js = JSON.Parse(json_msg);
			JSONNode node = js["inviteeList"];
			// A reply without "inviteeList" still sets the flag, so the coroutine does not wait on
			// it.
			if (node == null) {
				PublicHolder.Instance.GlobalData.Logger("OnQueryAvailablesInviteesFinished null");
				mbIsFinishQueryFriendNotInGame = true;
				return;
			}
			PublicHolder.Instance.GlobalData.Logger("OnQueryAvailablesInviteesFinished " + node.AsArray.Count);
			if (mNotInGameFriends == null) {
				mNotInGameFriends = new Dictionary<string, CSSocialGuyInfo>();
			}
			
			foreach (JSONNode res in node.AsArray.Childs)
			{
				string id = res["aid"].Value;
				CSSocialGuyInfo guy = null;
				string icon = res["icon"].Value;
				// Icon values that do not start with "http" are stored as an empty string.
				if (!icon.StartsWith("http")) {
					icon = string.Empty;
				}
				// A known invitee is updated in place, so fields other than Name and IconUrl keep
				// their earlier values.
				NotInGameFriends.TryGetValue(id, out guy);
				if (guy != null) {
					guy.Name = res["nick"].Value;
					guy.IconUrl = icon;
				}
				else {
					guy = new CSSocialGuyInfo();
					guy.Name = res["nick"].Value;
					guy.IconUrl = icon;
					guy.ID = id;
				}
				// Only invitees with a non-blank nickname are written to the dictionary.
				if (guy.Name.Trim().Length > 0) {
					NotInGameFriends[guy.ID] = guy;
				}
			}
			mbIsFinishQueryFriendNotInGame = true;
		});

		// The waits run one after another, so the coroutine ends once all three flags are true,
		// whatever order they were set in.
		while (!mbIsFinishQueryFriendInGame)
		{
			yield return new WaitForSeconds(1.0f);
		}

		while (!mbIsFinishQueryFriendNotInGame)
		{
			yield return new WaitForSeconds(1.0f);
		}

		while (!mbIsFinishQueryUserAccount)
		{
			yield return new WaitForSeconds(1.0f);
		}
	}

	public void StartRetriveGuyProfileIcon(CSSocialGuyInfo guy) {
		StartCoroutine(RetrieveProfileIcon(guy));
	}

	public override Dictionary<string, CSSocialGuyInfo> InGameFriends
	{
		get
		{
			return mInGameFriends;
		}
	}

	public override Dictionary<string, CSSocialGuyInfo> NotInGameFriends
	{
		get
		{
			return mNotInGameFriends;
		}
	}

	private void ntQueryMyAccount()
	{
		// The answer arrives through OnQueryMyAccountFinished.
		PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoQueryMyAccount");
	}

	public override void OnQueryMyAccountFinished(string json_msg)
	{
		PublicHolder.Instance.GlobalData.Logger("OnQueryMyAccountFinished: json: " + json_msg);
		JSONNode js = JSON.Parse(json_msg);
		JSONNode node = js["myAccount"];
		if (node == null) {
			PublicHolder.Instance.GlobalData.Logger("OnQueryMyAccontFinished null");
			return;
		}

		// The casts use SimpleJSON's implicit conversion of a node to its string value.
		mPlayerInfo.Name = (String)node["nick"];
		mPlayerInfo.IconUrl = (String)node["icon"];
		mPlayerInfo.ID = (String)node["aid"];

		PublicHolder.Instance.GlobalData.Logger(string.Format("OnQueryMyAccontFinished {0} {1}", mPlayerInfo.Name, mPlayerInfo.IconUrl));
		
		// Retrived is set before the icon download starts, since the download runs later as a
		// coroutine.
		mPlayerInfo.Retrived = true;

		StartRetriveGuyProfileIcon(mPlayerInfo);
		
		mbIsFinishQueryUserAccount = true;
	}

	private void ntQueryFriendList()
	{
		PublicHolder.Instance.GlobalData.Logger("ntQueryFriendList ...");
		PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoQueryFriendList");
	}

	public override void OnQueryFriendListFinished(string json_msg)
	{
		PublicHolder.Instance.GlobalData.Logger("OnQueryFriendListFinished json: " + json_msg);

		JSONNode js = JSON.Parse(json_msg);
		JSONNode node = js["friendList"];

		if (node == null) {
			PublicHolder.Instance.GlobalData.Logger("OnQueryFriendListFinished null");
			return;
		}

		PublicHolder.Instance.GlobalData.Logger("OnQueryFriendListFinished " + node.AsArray.Count);

		// Friends are added or overwritten by id and marked IsInGame; entries missing from this
		// reply are not removed here.
		foreach (JSONNode res in node.AsArray.Childs)
		{
			CSSocialGuyInfo pi = new CSSocialGuyInfo();
			pi.Name = res["nick"].Value;
			pi.IconUrl = res["icon"].Value;
			pi.ID = res["aid"].Value;
			pi.IsInGame = true;
			mInGameFriends[pi.ID] = pi;
		}

		// query process finish!!
		mbIsFinishQueryFriendInGame = true;
	}


	public void SyncFriendFromChannel()
	{
		PublicHolder.Instance.GlobalData.Logger("SyncFriendFromChannel");
		byte mySnType = PublicHolder.Instance.GlobalData.mySnType;

		// Starts from every in-game friend id and drops those the server list already holds for
		// the same social network type.
		List<string> friendIDsToAdd = new List<string>(mInGameFriends.Keys);
		List<uint> friendIDsToRemove = new List<uint>();

		// Remove friend in list who is already added
		for (int i = friendIDsToAdd.Count - 1; i >= 0; i--)
		{
			// Walking from the end lets RemoveAt remove an item without shifting indices that have
			// not been visited yet.
			CSGlobalData.FriendProperty f = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find(
				(CSGlobalData.FriendProperty obj) => {
					return (obj.SnType == mySnType) && obj.SnID.Equals(friendIDsToAdd[i]);
				}
			);
			if (f != null) {
				// don't remove self
				if (f.id != PublicHolder.Instance.GlobalData.myId) {
					friendIDsToAdd.RemoveAt (i);
				}
			}
		}

		// maximum 50 friend
		while (friendIDsToAdd.Count > 50)
		{
			int count = friendIDsToAdd.Count;
			// Random ids are dropped until at most 50 remain; with 53 ids, three random removals
			// happen.
			friendIDsToAdd.RemoveAt(UnityEngine.Random.Range(0, count));
		}
		
		for (int i = 0; i < PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Count; i++)
		{
			CSGlobalData.FriendProperty f = PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend[i];
			if (f == null)
				continue;
			// Server friends of this network type with AddMethod 1 who are no longer in-game
			// friends become removal candidates, apart from the player's own id.
			if ((f.SnType == mySnType) && (f.AddMethod == 1) && !mInGameFriends.ContainsKey(f.SnID)) {
				// don't remove self
				if (f.id != PublicHolder.Instance.GlobalData.myId) {
					friendIDsToRemove.Add(f.id);
				}
			}
		}

		// Each MoveNext on this iterator sends one add or delete request; cb advances it when the
		// server answers, so requests go out one at a time.
		System.Collections.IEnumerator it = SyncFriendFromChannelCo(friendIDsToAdd, friendIDsToRemove);
		bool isFriendInfoChanged = false;
		CSNetWorkCallBack.CallbackDelegate cb = null;
		cb = delegate(bool isSuccess, DataFormat.Table tab) {
			PublicHolder.Instance.GlobalData.Logger(string.Format("sync cb {0}", isSuccess));

			if (isSuccess && (tab != null) && (tab.Value.Count > 0)) {
				PublicHolder.Instance.GlobalData.Logger(tab.Value[0][0].Trim());
			}
			// A reply whose first cell is "0" marks that the friend list changed, which triggers
			// one GetFriendInfoFromServer call after the last reply.
			if (isSuccess && (tab != null) && (tab.Value.Count > 0) && tab.Value[0][0].Trim().Equals("0")) {
				isFriendInfoChanged = true;
			}

			// Once the iterator has no more requests, the handler unsubscribes from both events.
			if (!it.MoveNext())
			{
				PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithSocialNetwork_Event -= cb;
				PublicHolder.Instance.NetworkCallback.Callback_DelFriend_Event -= cb;
				if (isFriendInfoChanged)
				{
					PublicHolder.Instance.GlobalData.GetFriendInfoFromServer();
				}
			}
		};

		// The same handler listens to both events because the iterator sends adds first and
		// deletions after them.
		PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithSocialNetwork_Event -= cb;
		PublicHolder.Instance.NetworkCallback.Callback_AddFriendWithSocialNetwork_Event += cb;
		PublicHolder.Instance.NetworkCallback.Callback_DelFriend_Event -= cb;
		PublicHolder.Instance.NetworkCallback.Callback_DelFriend_Event += cb;

		// This sends the first request; every later request is sent from cb.
		it.MoveNext();
	}
	
	/// <summary>
	/// Yields after each request so the caller decides when the next one is sent.
	/// </summary>
	private IEnumerator SyncFriendFromChannelCo(IEnumerable<string> friendIDsToAdd, IEnumerable<uint> friendIDsToRemove) {
		foreach (string friendId in friendIDsToAdd) {
			PublicHolder.Instance.GlobalData.client.AddFriendWithSocialNetwork(PublicHolder.Instance.GlobalData.myId, 
			                                                                    PublicHolder.Instance.GlobalData.mySnType, 
			                                                                    friendId, true);
			PublicHolder.Instance.GlobalData.Logger("sync add friend " + friendId);

			yield return null;
		}

		foreach (uint friendId in friendIDsToRemove) {
			PublicHolder.Instance.GlobalData.client.DelFriend(PublicHolder.Instance.GlobalData.myId, 
			                                                  friendId, true);
			PublicHolder.Instance.GlobalData.Logger("sync del friend " + friendId.ToString());
			
			yield return null;
		}
	}

	/// <summary>
	/// Only one callback is held; a second query made before the answer arrives replaces the first
	/// callback.
	/// </summary>
	private AvailablesInviteesCallback availablesInviteesCallback;
	public void ntQueryAvailablesInvitees(AvailablesInviteesCallback callback)
	{
		PublicHolder.Instance.GlobalData.Logger("ntQueryAvailablesInvitees ...");
		availablesInviteesCallback = callback;
		PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoQueryAvailablesInvitees");
	}

	public override void OnQueryAvailablesInviteesFinished(string json_msg)
	{
		if (availablesInviteesCallback != null) {
			availablesInviteesCallback(json_msg);
			// Cleared after the call so a repeated answer does not invoke the callback again.
			availablesInviteesCallback = null;
		}
	}

	public void ntApplyFriend(string targetAccountId)
	{
		if (inviteTargetAccountIdQueue == null) {
			inviteTargetAccountIdQueue = new Queue<string>();
		}
		PublicHolder.Instance.GlobalData.Logger("ntApplyFriend " + targetAccountId);
		inviteTargetAccountIdQueue.Enqueue(targetAccountId);
		// The request is sent only when the queue was empty; otherwise OnApplyFriendFinished sends
		// it after the earlier ones finish.
		if (inviteTargetAccountIdQueue.Count == 1) {
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoApplyFriend", targetAccountId);
		}
	}

	public override void OnApplyFriendFinished(string json_msg)
	{
		// Each answer is matched to the queue head, in the order the requests were sent.
		string targetAccountId = inviteTargetAccountIdQueue.Dequeue();
		PublicHolder.Instance.GlobalData.Logger("OnApplyFriendFinished " + targetAccountId);

		// The plugin reports success as the string "true"; the event receives code 1 on success
		// and -2 otherwise.
		if (json_msg == "true") {
			PublishChannelHandler.Singleton.FireOnCompleteSendInviteMessageEvent(targetAccountId, 1, "Success.");
		}
		else {
			PublishChannelHandler.Singleton.FireOnCompleteSendInviteMessageEvent(targetAccountId, -2, "Failed.");
		}

		if (inviteTargetAccountIdQueue.Count > 0) {
			// The next target is sent with Peek and stays queued until its own answer dequeues it.
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("DoApplyFriend", 
			                                                           inviteTargetAccountIdQueue.Peek());
		}
	}
	
}
