/*
 * Shows one social contact in the invite list with a name, a profile icon and either a send-invite
 * button or an invited marker, and runs the invite flow on tap. SetContent moves the icon
 * subscription from the previous CSSocialGuyInfo to the new one and starts an icon download when
 * none has finished yet. A tap checks the connection, reconnecting when HeartBeat fails, then
 * sends IniviteFriendToOurGame with a channel code chosen from the publishing channel. The
 * server's result code decides the reward, marker and message. On a new invite a channel invite
 * message is also sent, and its completion handler can restore the button.
 */
using UnityEngine;
using System;
using System.Text;
using ClientProvider;
using GameProto;

public class CSFriend_Invite : CCListItem
{
	public SpriteText STName;
	public Transform TrInvited;
	public UIButton btnSendInvite;
	public Transform TrYixinHead;
	/// <summary>
	/// Last CSSocialGuyInfo drawn by UpdateView; reference equality skips the redraw.
	/// </summary>
	protected CSSocialGuyInfo mLastData = null;

	public override void SetContent (object content, int dataIdx)
	{
		// Unsubscribing from the previous data first stops a recycled list item from receiving the
		// icon of a contact it no longer shows.
		CSSocialGuyInfo oldData=mDataHold as CSSocialGuyInfo;
		if(oldData!=null)
			oldData.OnIconRetrived-=OnYixinIconRetrievedOver;
		base.SetContent (content, dataIdx);
		
		CSSocialGuyInfo tmpData=mDataHold as CSSocialGuyInfo;
		
		if (tmpData==null)
		{
			return;
		}
	
		// IsGetIcon means a download already finished, so a null ProfileTex hides the head instead
		// of fetching again; without an IconUrl there is nothing to fetch and the head is hidden
		// too.
		if(tmpData.IsGetIcon)
		{
			if(tmpData.ProfileTex!=null)
			{
				TrYixinHead.renderer.enabled=true;
				TrYixinHead.renderer.material.mainTexture=tmpData.ProfileTex;
			}
			else
			{
				TrYixinHead.renderer.enabled=false;
			}
		} 
		else
		{
			if(!string.IsNullOrEmpty(tmpData.IconUrl))
			{
				tmpData.OnIconRetrived+=OnYixinIconRetrievedOver;
				// Requests a 64 by 64 icon; the texture arrives through OnIconRetrived.
				PublishChannelHandler.Singleton.StartRetriveGuyProfileIcon(tmpData,64,64);
			}
			else
			{
				TrYixinHead.renderer.enabled=false;
			}
		}
	}
	
	/// <summary>
	/// Shows the texture or hides the head when it is null, then sets IsGetIcon on the current data
	/// even for a null icon, so later SetContent calls take the already-fetched branch.
	/// </summary>
	void OnYixinIconRetrievedOver(Texture2D icon)
	{
		if(icon!=null)
		{
			TrYixinHead.renderer.enabled=true;
			TrYixinHead.renderer.material.mainTexture=icon;
		}
		else
		{
			TrYixinHead.renderer.enabled=false;
		}
		
		CSSocialGuyInfo tmpData=mDataHold as CSSocialGuyInfo;
		
		if (tmpData==null)
		{
			return;
		}
		
		tmpData.IsGetIcon=true;
	}
	public override void RefeshItemContent ()
	{
		UpdateView();
	}
	public void UpdateView ()
	{
		CSSocialGuyInfo tmpdata = mDataHold as CSSocialGuyInfo;
		
		if (tmpdata == null) {
			
			return;
		}
		
		if (mLastData != null && mLastData == tmpdata) {
			
			return;
		}
		
		mLastData = tmpdata;
			btnSendInvite.SetInputDelegate(ClickSendInviteBtn);
		STName.Text = tmpdata.Name;
		
		// Exactly one of the invited marker and the send button is visible, toggled by scaling
		// between one and zero.
		if(tmpdata.IsInvited)
		{
			TrInvited.localScale = Vector3.one;
			btnSendInvite.transform.localScale=Vector3.zero;
		}
		else
		{
			TrInvited.localScale = Vector3.zero;
			btnSendInvite.transform.localScale=Vector3.one;
			
		}
	}
	void ClickSendInviteBtn (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			
			// If HeartBeat fails, the flow waits for NetStatusChangedEvent with the wait circle
			// shown while the server is toggled; otherwise it continues at once with success.
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{					
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnSendFriendInvite;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent+=OnSendFriendInvite;
				CSCallBackEvent.singleCallBack.isShowWaitCircle=true;
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}
			else
			{
				OnSendFriendInvite (true);
			}
		}
	}
	void OnSendFriendInvite(bool isSuccess)
	{
		UnityEngine.MonoBehaviour.print (" on send friend invite");
		if (CSSocialGuyInfo == null) {
			return;
		}
		CSCallBackEvent.singleCallBack.isHideWaitCircle=true;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnSendFriendInvite;

		if(isSuccess)
		{

			UnityEngine.MonoBehaviour.print("success  on send friend invite");
			
			CSCallBackEvent.singleCallBack.isShowWaitCircle=true;
			
			PublicHolder.Instance.NetworkCallback.Callback_IniviteFriendToOurGame_Event-=OnIniviteFriendToOurGame;
			PublicHolder.Instance.NetworkCallback.Callback_IniviteFriendToOurGame_Event+=OnIniviteFriendToOurGame;



			// The three branches make the same request and differ only in the channel code: 1, or
			// for one channel its ChannelCode cast to byte.
			PublishChannelTypes tmpChannel=PublishChannelHandler.Singleton.ChannelType;
		
			
			if(tmpChannel==PublishChannelTypes.Channel_Ourplay)
			{
				PublicHolder.Instance.GlobalData.client.IniviteFriendToOurGame(PublicHolder.Instance.GlobalData.myId,
				                                                               1,
				                                                               this.CSSocialGuyInfo.ID,
				                                                               true);
			}
			else if (tmpChannel==PublishChannelTypes.Channel_Wandoujia)
			{
				PublicHolder.Instance.GlobalData.Logger("void OnSendFriendInvite(bool isSuccess): CSSocialGuyInfo.ID: "+  Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(this.CSSocialGuyInfo.ID)),false);
				// Round-tripping through UTF-8 replaces any invalid UTF-16 surrogates with U+FFFD;
				// the result is written back to the contact and then sent and logged.
				this.CSSocialGuyInfo.ID=Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(this.CSSocialGuyInfo.ID));
							PublicHolder.Instance.GlobalData.client.IniviteFriendToOurGame(PublicHolder.Instance.GlobalData.myId,
				                                                               (byte)PublishChannelHandler.Singleton.Channel.ChannelCode,
				                                                               this.CSSocialGuyInfo.ID,
				                                                               true);
				PublicHolder.Instance.GlobalData.Logger("\tvoid OnSendFriendInvite(bool isSuccess): snid: "+ PublishChannelHandler.Singleton.Channel.ChannelCode,false);
				PublicHolder.Instance.GlobalData.Logger("myid: "+PublicHolder.Instance.GlobalData.myId+",CSSocialGuyInfo.ID: "+this.CSSocialGuyInfo.ID,false);
			}
			else{
				
				PublicHolder.Instance.GlobalData.client.IniviteFriendToOurGame(PublicHolder.Instance.GlobalData.myId,
				                                                               1,
				                                                               this.CSSocialGuyInfo.ID,
				                                                               true);
			}
		}
	}
	
	void OnIniviteFriendToOurGame(bool isSuccess,DataFormat.Table tab)
	{
		UnityEngine.MonoBehaviour.print ("OnIniviteFriendToOurGame"+"  on send friend invite");
		if (CSSocialGuyInfo == null) {
			return;
		}
		CSCallBackEvent.singleCallBack.isHideWaitCircle=true;
		PublicHolder.Instance.NetworkCallback.Callback_IniviteFriendToOurGame_Event-=OnIniviteFriendToOurGame;

		// Column 0 of the first row is the result code; an unparsable code is treated as 1, which
		// shows the already-invited message.
		if(isSuccess&&tab.Value!=null&&tab.Value.Count>0)
		{
			
			
			int res=0;
			
			if(!int.TryParse(tab.Value[0][0],out res))
			{
				res=1;
			}
			MonoBehaviour.print(" res is "+res.ToString());
			switch(res)
			{
				// Code 0, a new invite: columns 1 and 2 reset the bank and columns 3 and 4 the
				// energy, then the channel invite message is sent and the completion handler below
				// is subscribed to it.
				case 0:
				
				PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][2],tab.Value[0][1],true);
				PublicHolder.Instance.GlobalData.Energy.Reset(tab.Value[0][3],tab.Value[0][4]);
				
					
					PublishChannelHandler.Singleton.EventOnCompleteSendInviteMessage-=OnYixinInviteOver;
					PublishChannelHandler.Singleton.EventOnCompleteSendInviteMessage+=OnYixinInviteOver;
					
					PublishChannelHandler.Singleton.SendYixinInvite(CSSocialGuyInfo.ID,"来自忍者必须死2 的邀请",string.Empty,"忍者必须死2",string.Empty);
					
					btnSendInvite.transform.localScale=Vector3.zero;
					TrInvited.localScale = Vector3.one;
					
					CSSocialGuyInfo.IsInvited=true;
	
					// The add-friend dialog's invite list is marked dirty and force-updated so its
					// rows pick up IsInvited.
					if(CSBtnManager.singleBtnManager.theAddFriend!=null)
					{
						CSBtnManager.singleBtnManager.theAddFriend.GetComponent<CSAddFriend>().SLYixinInvite.MakeDirty();
						CSBtnManager.singleBtnManager.theAddFriend.GetComponent<CSAddFriend>().SLYixinInvite.ForceUpdate();
					}
					CSReceiveRewardDialog.Instance.ShowReceivedWord(" 成功邀请 ["+this.CSSocialGuyInfo.Name+"] ,获得500忍币 1个饭团" ,4f);
					break;
				
				// Codes 1 and 2 show a message and the invited marker and set IsInvited, but
				// unlike codes 0 and 4 they leave the send button's scale unchanged.
				case 1:
					CSReceiveRewardDialog.Instance.ShowReceivedWord(" 已经邀请过"+this.CSSocialGuyInfo.Name ,2f);
					TrInvited.localScale = Vector3.one;
					CSSocialGuyInfo.IsInvited=true;
					if(CSBtnManager.singleBtnManager.theAddFriend!=null)
					{
						CSBtnManager.singleBtnManager.theAddFriend.GetComponent<CSAddFriend>().SLYixinInvite.MakeDirty();
						CSBtnManager.singleBtnManager.theAddFriend.GetComponent<CSAddFriend>().SLYixinInvite.ForceUpdate();
					}
				break;
					
				case 2:
					CSReceiveRewardDialog.Instance.ShowReceivedWord(" 好友已经在系统中!" ,2f);
					TrInvited.localScale = Vector3.one;
					CSSocialGuyInfo.IsInvited=true;
					if(CSBtnManager.singleBtnManager.theAddFriend!=null)
					{
						CSBtnManager.singleBtnManager.theAddFriend.GetComponent<CSAddFriend>().SLYixinInvite.MakeDirty();
						CSBtnManager.singleBtnManager.theAddFriend.GetComponent<CSAddFriend>().SLYixinInvite.ForceUpdate();
					}
				break;
					
				// Code 4 hides the button and marks the contact invited with a limit message; any
				// other code changes nothing.
				case 4:
					btnSendInvite.transform.localScale=Vector3.zero;
					TrInvited.localScale = Vector3.one;
					CSSocialGuyInfo.IsInvited=true;
					CSReceiveRewardDialog.Instance.ShowReceivedWord(" 邀请已满60次，继续邀请没有奖励！" ,4f);
				break;

			}
		}
		else
		{
			UnityEngine.MonoBehaviour.print("oops... invite friend failed!");
		}
	}


	
	/// <summary>
	/// Unsubscribes first, so one completion is handled per subscription, and acts only when
	/// sourceGuyId matches this item's contact; code 1 marks it invited and refreshes the dialog's
	/// list, and any other code shows the send button again.
	/// </summary>
	void OnYixinInviteOver(string sourceGuyId,int code,string descrp)
	{
		MonoBehaviour.print(" on yixin invite over ~~~~~~");
		PublishChannelHandler.Singleton.EventOnCompleteSendInviteMessage-=OnYixinInviteOver;
		if (sourceGuyId == null) {
			
			return;
			
		}
		MonoBehaviour.print(" outside my id is "+sourceGuyId+" base id is "+sourceGuyId+" code is "+code.ToString()+descrp);
		if(sourceGuyId.Equals(CSSocialGuyInfo.ID))
		{
			if(code==1)
			{MonoBehaviour.print(" on yixin invite over suppose to be ");
				TrInvited.localScale = Vector3.one;
				CSSocialGuyInfo.IsInvited=true;
				if(CSBtnManager.singleBtnManager.theAddFriend!=null)
				{
					CSBtnManager.singleBtnManager.theAddFriend.GetComponent<CSAddFriend>().SLYixinInvite.MakeDirty();
					CSBtnManager.singleBtnManager.theAddFriend.GetComponent<CSAddFriend>().SLYixinInvite.ForceUpdate();
				}
			}
			else
			{
				btnSendInvite.transform.localScale=Vector3.one;
			}
			MonoBehaviour.print("OnYixinInviteOver "+code.ToString()+"   "+descrp+"my id is "+sourceGuyId);
		
		}
		
	}
	public override void StartPopupping (float scaleupTime)
	{
		base.StartPopupping (scaleupTime);
	}
	public override void StartPopuppingBack (float scalebackTime)
	{
		base.StartPopuppingBack (scalebackTime);
	}
	void updateBgPopupColor(float updateVale)
	{
	}
	
	
	/// <summary>
	/// Current data of the item; null when mDataHold is empty or holds another type.
	/// </summary>
	public CSSocialGuyInfo CSSocialGuyInfo
	{get{
			return mDataHold as CSSocialGuyInfo;
		}
		
	}
}
