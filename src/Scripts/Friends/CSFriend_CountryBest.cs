/*
 * Shows one row of the domain best-ranking list and, when tapped, opens the domain info view for
 * that row's player. UpdateView fills the row from the DomainProperty held in mDataHold. For the
 * local player's own row it reads global data instead. A tap goes straight to CSNinja when
 * CharDetails is already cached. Otherwise it reconnects if needed, requests the player's detail
 * table, parses it into CharacterDetails and stores that on the DomainProperty, so later taps skip
 * the network.
 */
using UnityEngine;
using System.Collections.Generic;
using MobileClient;
using GameProto;

public class CSFriend_CountryBest : CCListItem
{
	public Transform TrMeHint;
	public CSReuseablePicture PSHead;
	public SpriteText STName;
	public SpriteText STNextDistirct;
	public Transform TrYourTitle;
	public CCNumericSprite STCup;
	public SpriteText STNinjaLv;


	public override void RefeshItemContent ()
	{
		UpdateView();
	}
	
	private uint FriendNinjaLv = 1;
	private uint FriendWeaponId = 501;
	private uint FriendWeaponLv = 1;
	private int FriendWeaponRank = 1;
	private uint FriendNinjaIndex;
	private int FriendWeaponPlus;
	private MobileClient.Weapon weaponTableItem;
	private List<CSGlobalData.FriendDetail> FriendDetail = new List<CSGlobalData.FriendDetail>();
	public UIButton btnFriend;

	/// <summary>
	/// Last DomainProperty drawn; UpdateView compares it by reference and skips the redraw when the
	/// same object is held again.
	/// </summary>
	protected CSGlobalData.DomainProperty mLastData = null;
	public void UpdateView ()
	{
		CSGlobalData.DomainProperty tmpdata = mDataHold as CSGlobalData.DomainProperty;
		
		if (tmpdata == null) {
			
			return;
		}
		
		if (mLastData != null && mLastData == tmpdata) {
			return;
		}
		mLastData = tmpdata;
		
		// The player's own row takes title, head animation and ninja level from global data, so it
		// shows current state rather than the list's copy; the me-hint is shown by scaling to one
		// and hidden by scaling to zero.
		if (tmpdata.ID == PublicHolder.Instance.GlobalData.myId) {
			
			TrYourTitle.GetComponent<CSTitleControl>().ShowTitle(PublicHolder.Instance.GlobalData.Title.Title, PublicHolder.Instance.GlobalData.bSpecialTitle,false);
			PSHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix,false);
			TrMeHint.transform.localScale = Vector3.one;
			
			STNinjaLv.Text = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel.ToString();
			
		} else {
			
			TrMeHint.transform.localScale = Vector3.zero;
			TrYourTitle.GetComponent<CSTitleControl>().ShowTitle(tmpdata.Title, tmpdata.bSpecialTitleTag,false);
			PSHead.DoAnim(tmpdata.Suffix,false);
			STNinjaLv.Text = tmpdata.NinjaLevel.ToString();
		}
	
		STCup.Text = tmpdata.Cup.ToString();
		
		// Tap handling is bound here, so the row's button reaches ClickDomainInfo only after
		// UpdateView has run with non-null data.
		btnFriend.SetInputDelegate(ClickDomainInfo);
	
		STName.Text = tmpdata.Name;
		STNextDistirct.Text = tmpdata.GetBestDistrictName();
	}
	void ClickDomainInfo (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			

			if (DomainProperty != null) {
				if (DomainProperty.CharDetails == null) {
					
					// When HeartBeat fails, queued packets are cleared and the server is toggled,
					// and ClickFriendBtnEntry continues on the next NetStatusChangedEvent;
					// removing before adding keeps a single subscription from this item even after
					// repeated taps.
					if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
					{		
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickFriendBtnEntry;
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += ClickFriendBtnEntry;
						
						CSCallBackEvent.singleCallBack.isShowWaitCircle=true;
						PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
						PublicHolder.Instance.GlobalData.EnableServer(false);
					}else
					{
						ClickFriendBtnEntry(true);
					}
				}
				else
				{
					CSNinja.singleNinja.ClickDomainInfo (DomainProperty);
				}
			}
		}
	}
	void ClickFriendBtnEntry(bool isSuccess)
	{
		// Unsubscribes itself so it runs once per status change; on failure only the wait circle
		// is hidden and nothing is requested.
		CSCallBackEvent.singleCallBack.isHideWaitCircle=true;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickFriendBtnEntry;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -=OnClickFriendBtn;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event +=OnClickFriendBtn;
			CSCallBackEvent.singleCallBack.isShowWaitCircle=true;
			PublicHolder.Instance.GlobalData.client.GetPlayerDetailInfo(DomainProperty.ID,true);
			
		}
	}
	/// <summary>
	/// tab.Value[0] is one flat row: four columns per ninja kind from column 0 (level, plus, weapon
	/// id, weapon level), dragon levels from column 28 and the base team at column 33; for example
	/// ninja kind 2 reads columns 8 to 11.
	/// </summary>
	void OnClickFriendBtn (bool isSuccess,DataFormat.Table tab)
	{
		CSCallBackEvent.singleCallBack.isHideWaitCircle=true;
		PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -=OnClickFriendBtn;
		if(isSuccess&&tab!=null)
		{
			
			TableManager	manager=SystemEnv.GetInstance().GetManager<TableManager>();
			WeaponTable table2 = manager.GetTable<WeaponTable>(); 
			Weapon tmpWeapon;
			List<CSGlobalData.FriendDetail> listfriend=new List<CSGlobalData.FriendDetail>();
			List<ViewDragonInfoData> listdragon=new List<ViewDragonInfoData>();
			CSGlobalData.CharacterDetails tmpchardetails=null;

			uint tmpLv=0;
			int tmpPlus=0;
			uint tmpWeaponId=0;
			uint tmpWeapoLv=0;
			int tmpWeapoStar=0;
			for(int i=0;i<PublicHolder.Instance.GlobalData.NinjaKind;i++)
			{
				if(!uint.TryParse(tab.Value[0][i*4],out tmpLv))
				{
					tmpLv=0;
				}
				// A level of 0 or an unparsable level leaves that ninja out; the weapon's star
				// comes from the weapon table record for the parsed or default weapon id.
				if(tmpLv>0)
				{
					if(!int.TryParse(tab.Value[0][i*4+1],out tmpPlus))
					{
						tmpPlus=0;
					}
					
					if(!uint.TryParse(tab.Value[0][i*4+2],out tmpWeaponId))
					{
						
						tmpWeaponId=(uint)(PublicHolder.Instance.GlobalData.weaponTemp_Default.id);
					}
					if(!uint.TryParse(tab.Value[0][i*4+3],out tmpWeapoLv))
					{
						tmpWeapoLv=1;
					}

					tmpWeapon=table2.GetRecordByKey(tmpWeaponId);
					tmpWeapoStar=tmpWeapon.Star;
					listfriend.Add(new CSGlobalData.FriendDetail((uint)i, tmpLv, tmpPlus, tmpWeaponId, tmpWeapoLv, tmpWeapoStar));
					

				}
			}
			
			
			
			uint tmpdragonId=0;
			
			// Runs DragonKind minus one times; dragon i reads column i+28, and only non-zero
			// values become entries with DragonIndex i and that value as DragonLevel.
			for(int i=0;i<PublicHolder.Instance.GlobalData.DragonKind-1;i++)
			{
				if(!uint.TryParse(tab.Value[0][i+28],out tmpdragonId))
				{
					tmpdragonId=0;
				}
				
				
				
				if(tmpdragonId>0)
				{
					ViewDragonInfoData vdg=new ViewDragonInfoData();
					vdg.DragonIndex=(uint)(i);
					vdg.DragonLevel=tmpdragonId;
					listdragon.Add(vdg);}
				
				
			}

			
			uint baseTeam=0;
			if(!uint.TryParse(tab.Value[0][33], out baseTeam))
			{
				baseTeam=0;
			}
			
			
			tmpchardetails=new CSGlobalData.CharacterDetails(listfriend,listdragon,baseTeam);
			
			// Caching the details on the shared DomainProperty makes the next tap on this row go
			// straight to CSNinja.
			DomainProperty.CharDetails=tmpchardetails;

			CSNinja.singleNinja.ClickDomainInfo (DomainProperty);
			
		}
	}
	
	public CSGlobalData.DomainProperty DomainProperty
	{get{
			return mDataHold as CSGlobalData.DomainProperty;
		}
		
	}
}
