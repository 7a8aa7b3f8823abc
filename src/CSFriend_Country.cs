/*
 * Draws one row of a domain ranking from the bound DomainProperty, and on tap opens that player's
 * detail view. UpdateView reads the bound data, uses live global data for the player's own row,
 * and shows an icon for the top three ranks or a number otherwise. The first tap with no cached
 * details runs a heartbeat check, requests the player's details and parses the reply table into
 * per-character and per-dragon records. It stores the result in CharDetails before opening the
 * view, so later taps skip the request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataFormat;
using GameProto;
using MobileClient;

public class CSFriend_Country : CCListItem
{
	public Transform TrMeHint;
	public SpriteText STRank;
	public CSReuseablePicture PSHead;//身体图片
	public SpriteText STName;
	public SpriteText STNextDistirct;
	public Transform TrYourTitle;
	public PackedSprite PSGoodRank;//本地图片排行
	public CCNumericSprite STCup;
	public SpriteText STNinjaLv;
	uint FriendNinjaIndex;
	uint FriendNinjaLv = 1;
	uint FriendWeaponId = 501;
	uint FriendWeaponLv = 1;
	int FriendWeaponRank = 1;
	List<CSGlobalData.FriendDetail> FriendDetail = new List<CSGlobalData.FriendDetail>();
	int FriendWeaponPlus;
	Weapon weaponTableItem;	
	public string suffix = string.Empty;
	public UIButton btnFriend;
	
	public override void RefeshItemContent ()
	{
		UpdateView ();
	}

	/// <summary>
	/// Last data object drawn. It is compared by reference, so an in-place change to the same
	/// object is not redrawn.
	/// </summary>
	protected CSGlobalData.DomainProperty mLastData = null;
	public void UpdateView ()
	{
		CSGlobalData.DomainProperty domainData;
		domainData = mDataHold as CSGlobalData.DomainProperty;
		
		if(domainData==null)
		{
			return;
		}
		
		if ((mLastData != null) && (mLastData == domainData))
		{
			return;
		}
		mLastData = domainData;
		
		// The player's own row is highlighted with white, larger rank text, and its title, head,
		// level and suffix come from global data rather than the row data.
		if(domainData.ID == PublicHolder.Instance.GlobalData.myId)
		{
			TrYourTitle.GetComponent<CSTitleControl>().ShowTitle(PublicHolder.Instance.GlobalData.Title.Title,PublicHolder.Instance.GlobalData.bSpecialTitle, true);
			
			PSHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix, false);
			TrMeHint.transform.localScale = Vector3.one;
			STRank.FontColor = Color.white;
			STRank.FontSize = 25;
			STNinjaLv.Text = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel.ToString ();
			suffix = PublicHolder.Instance.GlobalData.ninjaInUse.Suffix;
		}
		else
		{
			TrMeHint.transform.localScale = Vector3.zero;
			STRank.FontColor = Color.black;
			STRank.FontSize = 20;
			TrYourTitle.GetComponent<CSTitleControl>().ShowTitle(domainData.Title, domainData.bSpecialTitleTag, true);
			
			PSHead.DoAnim( domainData.Suffix, false );
			
			STNinjaLv.Text = domainData.NinjaLevel.ToString ();
			suffix = domainData.Suffix;
		}
		STCup.Text = domainData.Cup.ToString();
		// The tap handler is rebound on each redraw.
		this.btnFriend.SetInputDelegate(ClickDomainInfo);
		STName.Text = domainData.Name ;
		if(!string.IsNullOrEmpty( domainData.NextDistrictName ))
		{
			STNextDistirct.Text =  "[" + domainData.NextDistrictName + "]";
		}
		else
		{
			STNextDistirct.Text = string.Empty;
		}
		
		int iRank = (int)domainData.Rank;
		// Ranks 1–3 use sprite frames 0–2 in place of text. For example, rank 57 shows "57" and
		// rank 150 shows "100+".
		if( iRank <= 3)
		{
			PSGoodRank.transform.localScale = Vector3.one;
			PSGoodRank.DoAnim( iRank -1 );
			STRank.Text = string.Empty;
		}
		else
		{
			PSGoodRank.transform.localScale = Vector3.zero;
			if(iRank > 100)
			{
				STRank.Text = "100+";
			}
			else
			{
				STRank.Text = iRank.ToString();
			}
		}
	}
	
	
	void ClickDomainInfo( ref POINTER_INFO ptr )
	{
		if(ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;
		
		// Does nothing when the row has no DomainProperty bound.
		if(DomainProperty == null)
			return;
		
		//这个项目需要显示玩家信息
		if( DomainProperty.CharDetails == null)
		{
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -=  ClickFriendBtnEntry;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent +=  ClickFriendBtnEntry;
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
				// Queued sends are cleared before EnableServer(false); the request then goes out
				// from ClickFriendBtnEntry when the status event fires.
				PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}
			else
			{
				ClickFriendBtnEntry( true );
			}
		}
		else
		{
			CSNinja.singleNinja.ClickDomainInfo( DomainProperty );
		}
	}
	
	/// <summary>
	/// Unsubscribes itself and, only when connected, requests details for this row's ID. The answer
	/// arrives in OnClickFriendBtn.
	/// </summary>
	void ClickFriendBtnEntry( bool isConnected )
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -=  ClickFriendBtnEntry;
		if(isConnected)
		{
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -= OnClickFriendBtn;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event += OnClickFriendBtn;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true ;
			PublicHolder.Instance.GlobalData.client.GetPlayerDetailInfo(DomainProperty.ID, true );
		}
	}
	
	void OnClickFriendBtn ( bool isSuccess, Table tab )
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true ;
		PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -= OnClickFriendBtn;
		if(isSuccess)
		{
			if(tab != null)
			{
				TableManager fTM = SystemEnv.GetInstance().GetManager<TableManager>();
				WeaponTable weaponTable = fTM.GetTable<WeaponTable>();
				Weapon wp ;
				
				List<CSGlobalData.FriendDetail> listFriendsRecord = new List<CSGlobalData.FriendDetail>();
				List<ViewDragonInfoData> listFriendsDragonRecord = new List<ViewDragonInfoData>();
				CSGlobalData.CharacterDetails charDetails = null;
				uint iLevel = 0;int iWYType = 0;uint iWeaponId = 0;uint iWeaponlevel = 0;	uint iDragonLv = 0;
				uint iDetailExtra = 0;
				int iWeaponPlus = 0;
				
					// The first row holds four cells per character kind: level, type, weapon id
					// and weapon level. For example, kind 2 reads cells 8–11. A level of 0 or an
					// unparsable level skips that kind.
					for(int iIndex = 0; iIndex < PublicHolder.Instance.GlobalData.NinjaKind; iIndex ++)
					{

						if(!UInt32.TryParse(tab.Value[ 0 ][iIndex * 4], out iLevel))
							iLevel = 0;
						
						if( iLevel > 0 )
						{
							if(!Int32.TryParse (tab.Value[ 0 ][iIndex * 4 + 1], out iWYType))
								iWYType = 0;
							
							if( !UInt32.TryParse (tab.Value[ 0 ][iIndex * 4 + 2], out iWeaponId))
								iWeaponId = (uint)PublicHolder.Instance.GlobalData.weaponTemp_Default.id;
							if( !UInt32.TryParse (tab.Value[ 0 ][iIndex * 4 + 3], out iWeaponlevel))
								iWeaponlevel = 1;
							
							wp = weaponTable.GetRecordByKey( iWeaponId );
							// The weapon's Star value from the weapon table becomes the plus value
							// of the record.
							iWeaponPlus = wp.Star;
							listFriendsRecord.Add( new CSGlobalData.FriendDetail( (uint)iIndex, iLevel,iWYType, iWeaponId, iWeaponlevel, iWeaponPlus) );
						}
					}
					
				// Dragon levels are read from cell 28 onward, one cell per dragon index, for
				// DragonKind − 1 dragons. Only dragons with a level above 0 are kept.
				for(int jIndex = 0; jIndex < PublicHolder.Instance.GlobalData.DragonKind - 1; jIndex ++)
				{
					if(!UInt32.TryParse(tab.Value[ 0 ][28 + jIndex], out iDragonLv))
						iDragonLv = 0;
					
					if( iDragonLv > 0 )
					{
						ViewDragonInfoData addDrg = new ViewDragonInfoData ();
						addDrg.DragonIndex = (uint)jIndex;
						addDrg.DragonLevel = iDragonLv;
						listFriendsDragonRecord.Add( addDrg );
					}
				}
				
				// Cell 33 is stored as the extra detail value, and it becomes 0 if it cannot be
				// parsed.
				if(!UInt32.TryParse(tab.Value[ 0 ][33], out iDetailExtra))
					iDetailExtra = 0;
				
				charDetails = new CSGlobalData.CharacterDetails(listFriendsRecord,listFriendsDragonRecord,iDetailExtra);
				// The parsed details are cached on the row's data before the detail view opens.
				DomainProperty.CharDetails = charDetails;
				CSNinja.singleNinja.ClickDomainInfo(DomainProperty);
			}
		}
	}
	public CSGlobalData.DomainProperty DomainProperty {
		get
		{
			return mDataHold as CSGlobalData.DomainProperty;
		}
	}
}
