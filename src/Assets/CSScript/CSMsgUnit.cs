/*
 * A recyclable list row that shows one message from its held data item. It switches between
 * energy, gift and plain-message layouts by message type, shortens long text, and on the Yixin
 * channel shows the sender's head picture from the friend's profile texture, fetching the texture
 * asynchronously when it is not loaded yet. SetContent binds new data and the picture, UpdateView
 * (reached through RefeshItemContent) sets layout and text, and a tap on the read button passes
 * the message's idx to the global message control.
 */
using UnityEngine;

public class CSMsgUnit : CCListItem
{
	public SpriteText STName;
	public SpriteText STMsg;
	public Transform TrMsg;
	public Transform TrEnergy;
	public Transform TrGift;
	
	public UIButton BtnReadMsg;
	
	public Transform TrHeadLogo;
	public Transform TrSystemLogo;
	
	/// <summary>
	/// Social id of the sender whose icon event this row may be subscribed to; null when none, and
	/// used to unsubscribe on rebind and when the icon arrives.
	/// </summary>
	private string snID;
	
	public override void RefeshItemContent ()
	{
		UpdateView();
	}
	
    public override void SetContent(object content, int dataIdx)
    {
		// Unhook the previous sender's icon event before the row is reused, otherwise an icon
		// arriving late for the old sender would overwrite this row's picture.
		if(snID != null && PublishChannelHandler.Singleton != null && PublishChannelHandler.Singleton.InGameFriends != null && PublishChannelHandler.Singleton.InGameFriends.ContainsKey(snID)){
			PublishChannelHandler.Singleton.InGameFriends[snID].OnIconRetrived -= OnYixinIconRetrievedOver;
		}
		snID = null;
        base.SetContent(content, dataIdx);
		
		CSGlobalData.MsgUnit msg = mDataHold as CSGlobalData.MsgUnit;
		if(msg == null){
			return;
		}
		
		if(PublishChannelHandler.Singleton != null && PublishChannelHandler.Singleton.ChannelType == PublishChannelTypes.Channel_Yixin){
			// Maps the message's SenderId to a friend record to get the SnID that keys
			// InGameFriends; no match, no friend entry or another channel all hide the head
			// picture.
			CSGlobalData.FriendProperty aFriend =  PublicHolder.Instance.GlobalData.AllFriends.ListAllFriend.Find(delegate(CSGlobalData.FriendProperty someone)
            {  
                return someone.id == msg.SenderId;
            });
			if(aFriend != null){
				snID = aFriend.SnID;
				if(PublishChannelHandler.Singleton.InGameFriends != null && PublishChannelHandler.Singleton.InGameFriends.ContainsKey(snID)){
					// An already-fetched icon is applied at once (hidden if its texture is null);
					// otherwise the row subscribes and starts a 64x64 fetch that
					// OnYixinIconRetrievedOver applies later.
					if(PublishChannelHandler.Singleton.InGameFriends[snID].IsGetIcon){
						if(PublishChannelHandler.Singleton.InGameFriends[snID].ProfileTex != null){
							TrHeadLogo.renderer.enabled = true;
							TrHeadLogo.renderer.material.mainTexture = PublishChannelHandler.Singleton.InGameFriends[snID].ProfileTex;
						}else{
							TrHeadLogo.renderer.enabled = false;
						}
					}else{
						PublishChannelHandler.Singleton.InGameFriends[snID].OnIconRetrived += OnYixinIconRetrievedOver;
						PublishChannelHandler.Singleton.StartRetriveGuyProfileIcon(PublishChannelHandler.Singleton.InGameFriends[snID], 64, 64);
					}
				}else{
					TrHeadLogo.renderer.enabled = false;
				}
			}else{
				TrHeadLogo.renderer.enabled = false;
			}
		}else{
				TrHeadLogo.renderer.enabled = false;
		}
    }
	
	/// <summary>
	/// Applies a fetched icon, or hides the head renderer when the icon is null; the
	/// self-unsubscribe at the end is reached only while the row still holds a MsgUnit.
	/// </summary>
	private void OnYixinIconRetrievedOver(Texture2D icon)
	{
		if(icon != null){
			TrHeadLogo.renderer.enabled = true;
			TrHeadLogo.renderer.material.mainTexture = icon;
		}else{
			TrHeadLogo.renderer.enabled = false;
		}
		
		CSGlobalData.MsgUnit msg = mDataHold as CSGlobalData.MsgUnit;
		if(msg == null){
			return;
		}
		PublishChannelHandler.Singleton.InGameFriends[snID].OnIconRetrived -= OnYixinIconRetrievedOver;
	}
	
	public void UpdateView()
	{
		CSGlobalData.MsgUnit msg = mDataHold as CSGlobalData.MsgUnit;
		if(msg == null){
			return;
		}
		BtnReadMsg.SetInputDelegate(ClickReadMsgBtn);
		
		// Parts are shown or hidden by scaling to one or zero; energy messages show the head logo,
		// while the three bonus types and all other types show the system logo.
		if(msg.MsgType == MsgType.Energy){
			TrEnergy.localScale = Vector3.one;
			TrMsg.localScale = Vector3.zero;
			TrGift.localScale = Vector3.zero;
			
			TrHeadLogo.localScale = Vector3.one;
			TrSystemLogo.localScale = Vector3.zero;
		}else if(msg.MsgType == MsgType.AddFriendBonus || msg.MsgType == MsgType.TitleBonus ||msg.MsgType == MsgType.ContinueBonus){
			TrEnergy.localScale = Vector3.zero;
			TrMsg.localScale = Vector3.zero;
			TrGift.localScale = Vector3.one;
			
			TrHeadLogo.localScale = Vector3.zero;
			TrSystemLogo.localScale = Vector3.one;
		}else{
			TrEnergy.localScale = Vector3.zero;
			TrMsg.localScale = Vector3.one;
			TrGift.localScale = Vector3.zero;
			
			TrHeadLogo.localScale = Vector3.zero;
			TrSystemLogo.localScale = Vector3.one;
		}
		// Example: 25 characters become the first 19 plus "." (20 shown); exactly 20 characters
		// are shown unchanged.
		if(msg.MsgContent.Length > 20)
		{
			STMsg.Text = msg.MsgContent.Substring(0, Mathf.Min(19, msg.MsgContent.Length)) + ".";
		}else
		{
			STMsg.Text = msg.MsgContent;
		}
		STName.Text = msg.Title;
	}
	
	private void ClickReadMsgBtn(ref POINTER_INFO ptr)
	{
		// Only taps act; other pointer events are ignored.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP){
			if(Msg != null){
				if(PublicHolder.Instance.GlobalData.MsgControl != null){
					PublicHolder.Instance.GlobalData.MsgControl.ClickReadMsg(Msg.idx);
				}else{
					print("msg control pointer is null!!!");
				}
			}
		}
	}
	
	/// <summary>
	/// The row's data cast to MsgUnit, null when the data is absent or of another type.
	/// </summary>
	public CSGlobalData.MsgUnit Msg{
		get{
			return mDataHold as CSGlobalData.MsgUnit;
		}
	}
}
