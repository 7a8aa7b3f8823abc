/*
 * Drives one row of a friend ranking list, which shows either a friend or the local player: name,
 * rank, score, title, ninja level, head animation, a profile icon fetched from the publish
 * channel, and buttons for viewing details and giving energy. SetContent rebinds the row and wires
 * up the icon callback. UpdateView fills the fields, and Update refreshes the energy-giving state
 * every 30 frames. The details button checks the connection with a heartbeat, requests the
 * player's detail table, parses it into CharacterDetails and hands the row index to CSNinja. All
 * methods read the bound data through mDataHold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameProto;
using DataFormat;
using MobileClient;

public class CSFriend : CCListItem {

	public SpriteText STName ;
	public SpriteText STRank ;
	public CSReuseablePicture PSHead ;
	public UIButton btnFriend ;
	public UIButton btnSend ;
	public Transform TrMeHint ;
	public Transform TrYourTitle ;
	public TitleName title;
	public SpriteText STTimeLeft ;
	/// <summary>
	/// Layers picked by ShowSendState: 0 when a friend can receive energy now, 1 while the friend's
	/// cooldown runs, 2 when the friend rejects energy, 3 and 4 for the own row accepting or
	/// rejecting energy.
	/// </summary>
	public Transform[] TrSendState ;
	public PackedSprite PSGoodRank ;
	public CCNumericSprite STScore ;
	public Transform TrYixinHead ;
	public Transform TrCoolDown;	 //冷却状态层
	public SpriteText STNinjaLv ;//显示Level;
	
	private uint FriendNinjaIndex;
	private uint FriendNinjaLv = 1;
	private uint FriendWeaponId = 501;
	private uint FriendWeaponLv = 1;
	private int FriendWeaponRank = 1;
	private int FriendWeaponPlus;


	/// <summary>
	/// The data UpdateView last drew. It is compared by reference, so rebinding the same object
	/// skips the full redraw.
	/// </summary>
	protected CSGlobalData.FriendProperty mLastData = null;

	public override void SetContent( object content , int dataIdx )
	{
		// Detach the icon callback from the previously bound friend before rebinding, so an icon
		// that arrives late cannot paint the previous friend's picture onto this reused row.
		CSGlobalData.FriendProperty oldData = mDataHold as CSGlobalData.FriendProperty;
		if(oldData != null && PublishChannelHandler.Singleton != null && PublishChannelHandler.Singleton.InGameFriends != null && PublishChannelHandler.Singleton.InGameFriends.ContainsKey(oldData.SnID))
			PublishChannelHandler.Singleton.InGameFriends[oldData.SnID].OnIconRetrived -= OnYixinIconRetrievedOver;
		base.SetContent (content,dataIdx);

		//yixinhead
		CSGlobalData.FriendProperty data = mDataHold as CSGlobalData.FriendProperty;

		if(data == null)
			return;
		
		// The own row gets its picture from PlayerInfo in UpdateView, so no friend icon lookup is
		// done here.
		if(data.id == PublicHolder.Instance.GlobalData.myId){
			return;
		}
		
		if(PublishChannelHandler.Singleton != null && PublishChannelHandler.Singleton.InGameFriends != null){
			if(PublishChannelHandler.Singleton.InGameFriends.ContainsKey(data.SnID)){
				// IsGetIcon means a retrieval has finished. ProfileTex can still be null, which
				// hides the icon.
				if(PublishChannelHandler.Singleton.InGameFriends[data.SnID].IsGetIcon){
					if(PublishChannelHandler.Singleton.InGameFriends[data.SnID].ProfileTex != null){
						TrYixinHead.renderer.enabled = true;
						TrYixinHead.renderer.material.mainTexture = PublishChannelHandler.Singleton.InGameFriends[data.SnID].ProfileTex ;
					}else{
						TrYixinHead.renderer.enabled = false;
					}
				}else{
					TrYixinHead.renderer.enabled = false;
					// Subscribe first, then start a 64x64 retrieval. The result arrives in
					// OnYixinIconRetrievedOver.
					PublishChannelHandler.Singleton.InGameFriends[data.SnID].OnIconRetrived += OnYixinIconRetrievedOver;
					PublishChannelHandler.Singleton.StartRetriveGuyProfileIcon(PublishChannelHandler.Singleton.InGameFriends[data.SnID], 64, 64);
				}
			}else{
				TrYixinHead.renderer.enabled = false;
			}
		}else{
			TrYixinHead.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Shows the icon or hides it. It then unsubscribes and sets IsGetIcon on the friend currently
	/// bound, so later binds reuse ProfileTex instead of fetching it again.
	/// </summary>
	void OnYixinIconRetrievedOver(Texture2D icon){
		if(icon != null){
			TrYixinHead.renderer.enabled = true;
			TrYixinHead.renderer.material.mainTexture = icon ;
		}else{
			TrYixinHead.renderer.enabled = false;
		}
		
		CSGlobalData.FriendProperty data = mDataHold as CSGlobalData.FriendProperty;
		
		if(data == null)
			return;
		PublishChannelHandler.Singleton.InGameFriends[data.SnID].OnIconRetrived -= OnYixinIconRetrievedOver ;
		PublishChannelHandler.Singleton.InGameFriends[data.SnID].IsGetIcon = true ;
	}

	public override void RefeshItemContent()
	{
		UpdateView();	
	}
	
	// Update is called once per frame
	void Update () {

        // Refreshes the countdown text and state every 30th frame rather than every frame. At 60
        // fps this is about twice a second.
        if (Time.frameCount % 30 == 0)
        {
            UpdateSendState();
        }
	}
	
	//更新赠送体力状态
	void UpdateSendState(){
		
		// Picks a TrSendState layer. The own row depends only on the player's reject flag, and a
		// friend's row depends on that friend's reject flag or else on the remaining cooldown.
		if(FriendProperty == null ){
			return;
		}
		
		if(FriendProperty.id == PublicHolder.Instance.GlobalData.myId){
			
			if(!PublicHolder.Instance.GlobalData.isRejectReceiveEnergy){
				ShowSendState(3);
			}else{
				ShowSendState(4);
			}
			
		}else if(FriendProperty.IsRejectReceiveEnergy){

			STTimeLeft.Text = string.Empty;
			
			ShowSendState(2);
		}else{
			// The remaining cooldown as server time minus next give time. For 1h 5m 3s left the
			// text is "01:05:03", and for 4m 9s it is "04:09". Only the Hours component is used,
			// so a whole day is not shown.
			TimeSpan ts = FriendProperty.nextGiveEnergy - PublicHolder.Instance.GlobalData.ServerTime;
			
			if(ts.Ticks > 0){
				
				ShowSendState(1);

				if(ts.Hours > 0){
					STTimeLeft.Text = ts.Hours.ToString().PadLeft(2, '0') + ":"
					+ ts.Minutes.ToString().PadLeft(2, '0') + ":"
					+ ts.Seconds.ToString().PadLeft(2, '0');
				}else{
					STTimeLeft.Text = ts.Minutes.ToString().PadLeft(2, '0') + ":"
						+ ts.Seconds.ToString().PadLeft(2, '0');
				}
				
			}else{
				
				ShowSendState(0);
				
				STTimeLeft.Text = string.Empty ;
			}
			
		}
	}

	public void UpdateView()
	{	
		CSGlobalData.FriendProperty data = mDataHold as CSGlobalData.FriendProperty;
		
		if(data == null)
			return;
		
		// Same object bound again: only the own row refreshes its level, head animation and send
		// state, since those can change. A friend's row keeps what was drawn.
		if(mLastData == data && mLastData != null){

			if(data.id == PublicHolder.Instance.GlobalData.myId){
				STNinjaLv.Text = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel.ToString();
				PSHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix, false);
				UpdateSendState();
			}
			
			return;

		}

		// The cooldown layer is hidden at zero scale for the own row and for friends usable for
		// continue.
		if(data.isCanBeUseForContinue == true || data.id == PublicHolder.Instance.GlobalData.myId){
			TrCoolDown.localScale = Vector3.zero;
		}else{
			TrCoolDown.localScale = Vector3.one;
		}
		
		mLastData = data ;
		
		UpdateSendState();

		// Button delegates are set on each fresh bind, so the handlers read whichever
		// FriendProperty is bound at click time.
		btnFriend.SetInputDelegate(ClickFriendBtn);
		btnSend.SetInputDelegate(ClickSendEnergyBtn);

		if(data.id == PublicHolder.Instance.GlobalData.myId){
			
			if(PublishChannelHandler.Singleton.PlayerInfo != null){
					
				if(PublishChannelHandler.Singleton.PlayerInfo.ProfileTex != null){
					TrYixinHead.renderer.enabled = true;
					TrYixinHead.renderer.material.mainTexture = PublishChannelHandler.Singleton.PlayerInfo.ProfileTex ;
				}else{
					TrYixinHead.renderer.enabled = false;
				}
			}else{
				TrYixinHead.renderer.enabled = false;
			}
			
			TrYourTitle.GetComponent<CSTitleControl> ().ShowTitle( PublicHolder.Instance.GlobalData.Title.Title,PublicHolder.Instance.GlobalData.bSpecialTitle, true);
			TrMeHint.localScale = Vector3.one ;

			STRank.FontColor = Color.white;
			STRank.FontSize = 25;

			STScore.Text = PublicHolder.Instance.GlobalData.myBestScore.ToString() ;
			STTimeLeft.Text = string.Empty ;
			STNinjaLv.Text = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel.ToString() ;
			PSHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix, false);
			
		}else{
			TrYourTitle.GetComponent<CSTitleControl> ().ShowTitle( data.title,data.bSpecialTitleTag,true);
			TrMeHint.localScale = Vector3.zero ;

			STRank.FontColor = Color.black;
			STRank.FontSize = 20;
			
			STScore.Text = data.thisWeekHighScore.ToString();
			STNinjaLv.Text = data.NinjaLevel.ToString() ;
			PSHead.DoAnim(data.Suffix, false);
		}
		
		// Idx is zero-based. Ranks 1 to 3 show a medal sprite frame instead of text, so Idx 0
		// gives rank 1 and frame 0. Idx 5 shows the text "6".
		int RankIdx = data.Idx + 1;

		if(RankIdx <= 3){
					
			PSGoodRank.transform.localScale = Vector3.one;
			PSGoodRank.DoAnim(RankIdx - 1);
			
			STRank.Text = string.Empty;

		}else{

			PSGoodRank.transform.localScale = Vector3.zero;
			
			STRank.Text = RankIdx.ToString() ;
		}

		// Names longer than 8 characters are cut. "ShadowBlade" becomes "ShadowBl...".
		if (data.nickname.Length <= 8) {
			STName.Text = data.nickname;	
		} else {
			STName.Text = data.nickname.Substring(0,8)+"...";	
		}
	}
	
	void ClickFriendBtn(ref POINTER_INFO ptr)
	{
		// Only taps react, and other pointer events are ignored.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
            PublicHolder.Instance.GlobalData.Logger(" click friend btn ", false);
            if (FriendProperty != null)
            {
                // Details are requested from the server only once. Later clicks use the cached
                // CharDetails directly.
                if (FriendProperty.CharDetails == null)
                {
					// When HeartBeat returns false, the request waits for NetStatusChangedEvent.
					// Removing the handler before adding it keeps repeated taps from subscribing
					// twice. Queued sends are cleared and EnableServer(false) is called.
					if(!PublicHolder.Instance.GlobalData.client.HeartBeat()){
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickFriendBtnEntry;
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += ClickFriendBtnEntry;
						
						CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
						
						PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
						
						PublicHolder.Instance.GlobalData.EnableServer(false);
					}else{
						ClickFriendBtnEntry(true);
					}
                }
                else
                {
                    CSNinja.singleNinja.ClickFriendBtn(FriendProperty.Idx, false);
                }
				
            }
        }
	}
	
	/// <summary>
	/// Ends the wait for the network status by hiding the wait circle and unsubscribing. Only on
	/// success does it request the friend's details, showing the wait circle again until
	/// OnClickFriendBtn runs.
	/// </summary>
	void ClickFriendBtnEntry(bool isSuccess){
		
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickFriendBtnEntry;
		
		if(isSuccess){
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -= OnClickFriendBtn;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event += OnClickFriendBtn;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.client.GetPlayerDetailInfo (FriendProperty.id , true);
		}
	}
	
	/// <summary>
	/// Parses row 0 of the detail table. Ninja kind i uses columns i*4 to i*4+3 for id, point,
	/// weapon id and weapon level, so i = 2 reads columns 8 to 11. Dragon levels come from column
	/// 28+i, and the weapon plus value comes from column 33.
	/// </summary>
	void OnClickFriendBtn(bool isSuccess,Table tab)
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -= OnClickFriendBtn;
		if (isSuccess && tab != null) {
			TableManager tm = SystemEnv.GetInstance().GetManager<TableManager>();
			WeaponTable wt = tm.GetTable<WeaponTable>();
            MobileClient.Weapon wr;
            List<CSGlobalData.FriendDetail> fds = new List<CSGlobalData.FriendDetail>();
			List<ViewDragonInfoData> paramDragonInfo = new List<ViewDragonInfoData>();
            CSGlobalData.CharacterDetails cd = null;
            
            uint ninjaId = 0;
			int ninjaPoint = 0;
			uint weaponid;
            uint weaponLevel;
            uint weaponRank;
			uint ads=0;
			uint weaponPlus;
			
            for (int i = 0; i < PublicHolder.Instance.GlobalData.NinjaKind; i++)
            {
                if (!uint.TryParse(tab.Value[0][i * 4 + 0], out ninjaId))
                {
                    ninjaId = 0;
                }
                // A ninja id of 0, or one that fails to parse, means that kind is not included in
                // the details.
                if (ninjaId > 0)
                {
					if(!int.TryParse(tab.Value[0][i*4+1] , out ninjaPoint))
	                {
	                    ninjaPoint = 0;
	                }
                    if (!uint.TryParse(tab.Value[0][i * 4 + 2], out weaponid))
                    {
                        // A weapon id that fails to parse falls back to the default weapon
                        // template, and its level falls back to 1.
                        weaponid = (uint)PublicHolder.Instance.GlobalData.weaponTemp_Default.id;
                    }
                    if (!uint.TryParse(tab.Value[0][i * 4 + 3], out weaponLevel))
                    {
                        weaponLevel = 1;
                    }
                    wr = wt.GetRecordByKey(weaponid);
                    
					// The weapon's rank is taken from the Star field of its WeaponTable record.
					weaponRank = wr.Star ;
					
					fds.Add(new CSGlobalData.FriendDetail((uint)i, ninjaId,ninjaPoint, weaponid,weaponLevel, (int)weaponRank));
                }
            }

            for (int i = 0; i < PublicHolder.Instance.GlobalData.DragonKind - 1; i++)
            {
                if (!uint.TryParse(tab.Value[0][28 + i], out ads))
                {
                    ads = 0;
                }
                // Dragons with level 0, or an unparsable level, are left out of the list.
                if (ads > 0)
                {
					ViewDragonInfoData vdi = new ViewDragonInfoData();
					vdi.DragonIndex = (uint)i;
                    vdi .DragonLevel = ads;
					paramDragonInfo.Add(vdi);
                }
            }        
			
			if(!uint.TryParse(tab.Value[0][33] , out weaponPlus))
            {
                weaponPlus = 0;
            }
            
            cd = new CSGlobalData.CharacterDetails(fds ,paramDragonInfo, weaponPlus);

            // Cache the parsed details so that later clicks skip the request, then open the view
            // through CSNinja.
            FriendProperty.CharDetails = cd;

            CSNinja.singleNinja.ClickFriendBtn(FriendProperty.Idx, false);
		}
	}
	
	/// <summary>
	/// Own row: if the player was rejecting energy, accepting is restored locally and on the
	/// server, and otherwise the ObjAcceptEnergy object is instantiated. Friend row: the tap is
	/// ignored while the friend rejects energy or the cooldown runs, and otherwise state 1 is shown
	/// at once before the send.
	/// </summary>
	void ClickSendEnergyBtn(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if(FriendProperty != null ){
				
				if(FriendProperty.id == PublicHolder.Instance.GlobalData.myId){
					if(PublicHolder.Instance.GlobalData.isRejectReceiveEnergy){
					
						ShowSendState(3);
					
						PublicHolder.Instance.GlobalData.client.SetRejectEnergyStatus(PublicHolder.Instance.GlobalData.myId,0,false);
						
						PublicHolder.Instance.GlobalData.isRejectReceiveEnergy = false;
						
					}else{
						GameObject.Instantiate(CSNinja.singleNinja.ObjAcceptEnergy);		
					}
					
				}else{
					
					if(FriendProperty.IsRejectReceiveEnergy == true){
						return;
					}
					if((FriendProperty.nextGiveEnergy - PublicHolder.Instance.GlobalData.ServerTime).Ticks > 0 ){
						return;
					}
				
					ShowSendState(1);
					
					CSNinja.singleNinja.ClickSendEnergy(FriendProperty.Idx);
					
				}
				
				// Marks the parent list dirty after any handled tap, including the own-row
				// actions.
				mParentList.MakeDirty() ;
			}
		}
	}
	
	void ClickAddFriendBtn(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			CSBtnManager.singleBtnManager.ClickAddFriendWithID();
		}
	}
	
	/// <summary>
	/// Shows exactly the layer at _idx by scaling the others to zero. An index outside the array
	/// hides all of them.
	/// </summary>
	void ShowSendState(int _idx)
	{
		for(int i = 0 ; i < TrSendState.Length ; i ++){
			
			TrSendState[i].localScale = Vector3.one * (i == _idx ? 1 : 0) ;
			
		}
	}
	
	/// <summary>
	/// Typed view of the bound data. It is null when nothing, or something other than a
	/// FriendProperty, is bound.
	/// </summary>
	public CSGlobalData.FriendProperty FriendProperty
	{
		get
		{
			return mDataHold as CSGlobalData.FriendProperty;
		}
	}
}
