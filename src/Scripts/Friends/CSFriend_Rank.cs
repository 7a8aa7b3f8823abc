/*
 * Shows one row of the weekly competition ranking, with the rank (a medal sprite for the top
 * three), name, score, title, head and ninja level, and opens the friend detail view when tapped.
 * UpdateView reads the CompetitionProperty in mDataHold. For the local player's own row it reads
 * global data instead. A tap uses cached CharDetails when present. Otherwise it reconnects if
 * needed, requests the player's detail table, parses it into CharacterDetails and then calls
 * CSNinja with the row index. The popup overrides also fade the me-hint sprite's alpha through
 * updateBgPopupColor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MobileClient;
using GameProto;

public class CSFriend_Rank : CCListItem
{
	public SpriteText STRank;
	private uint FriendNinjaLv = 1;
	private uint FriendWeaponId = 501;
	private uint FriendWeaponLv = 1;
	private int FriendWeaponRank = 1;

	private uint FriendNinjaIndex;
	private int FriendWeaponPlus;
	public CSReuseablePicture PSHead;
	public SpriteText STName;
	public Transform TrYourTitle;
	public CCNumericSprite STScore;
	public PackedSprite TrMeHint;
	public PackedSprite PSGoodRank;
	public UIButton btnFriend;
	public SpriteText STNinjaLv;
	public int Rank;
	private int iMark=0;
	public override void RefeshItemContent ()
	{
		UpdateView();
	}
	
	protected CSGlobalData.CompetitionProperty mLastData = null;
	public void UpdateView ()
	{
		CSGlobalData.CompetitionProperty tmpdata = mDataHold as CSGlobalData.CompetitionProperty;
		
		// Even when the data is unchanged, the player's own row refreshes ninja level and head, so
		// a change of ninja in use shows without a full redraw.
		if (tmpdata == null || ( mLastData == tmpdata && mLastData != null)) {		
			if (tmpdata != null && tmpdata.id == PublicHolder.Instance.GlobalData.myId) {
				STNinjaLv.Text = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel.ToString ();
				PSHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix,false);
			}
			return;
		}
		
		mLastData = tmpdata;
		
		if (tmpdata.id == PublicHolder.Instance.GlobalData.myId) {
			STNinjaLv.Text = PublicHolder.Instance.GlobalData.ninjaInUse.NinjaLevel.ToString();
			TrMeHint.transform.localScale = Vector3.one;
			STRank.FontColor = Color.white;
			STRank.FontSize = 25;
			// Names longer than 8 characters are cut to their first 8 followed by "...", e.g. a
			// 10-character name loses its last two.
			if (PublicHolder.Instance.GlobalData.myNickName.Length <= 8) {
				STName.Text = PublicHolder.Instance.GlobalData.myNickName;
			} else {
				STName.Text = PublicHolder.Instance.GlobalData.myNickName.Substring (0, 8) + "...";
			}
			// With isHideRankReward set, the player's own score shows the row's thisWeekHighScore;
			// otherwise it shows myBestScore from global data.
			if(PublicHolder.Instance.GlobalData.isHideRankReward)
			{
				STScore.Text = tmpdata.thisWeekHighScore.ToString ();
			}
			else
			{
				STScore.Text =   PublicHolder.Instance.GlobalData.myBestScore.ToString ();
			}
			TrYourTitle.GetComponent<CSTitleControl>().ShowTitle(PublicHolder.Instance.GlobalData.Title.Title, PublicHolder.Instance.GlobalData.bSpecialTitle,true);
			PSHead.DoAnim(PublicHolder.Instance.GlobalData.ninjaInUse.Suffix,false);
		} else {
			STNinjaLv.Text = tmpdata.NinjaLevel.ToString();
			TrMeHint.transform.localScale = Vector3.zero;
			STRank.FontColor = Color.black;
			STRank.FontSize = 20;
			if (tmpdata.nickname.Length <= 8) {
				STName.Text = tmpdata.nickname;
			} else {
				STName.Text = tmpdata.nickname.Substring (0, 8) + "...";
			}
			STScore.Text =  ((int)tmpdata.thisWeekHighScore).ToString () ;
			TrYourTitle.GetComponent<CSTitleControl>().ShowTitle(tmpdata.title,tmpdata.bSpecialTitleTag,true);
			PSHead.DoAnim(tmpdata.Suffix,false);
		}
		
		btnFriend.SetInputDelegate(ClickFriendBtn);
		// Idx is zero-based: Idx 0 to 2 give ranks 1 to 3, which show medal frames 0 to 2 with
		// empty rank text; from rank 4 on, the number is shown and the medal is hidden.
		int tmpIdx=tmpdata.Idx + 1;
		if(tmpIdx<=3)
		{
			PSGoodRank.transform.localScale=Vector3.one;
			PSGoodRank.DoAnim(tmpIdx-1);
			STRank.Text=string.Empty;
		}
		else
		{
			PSGoodRank.transform.localScale=Vector3.zero;
			STRank.Text = (tmpdata.Idx + 1).ToString ();
		}
			
		Rank=tmpdata.Idx + 1;
	}
	void ClickFriendBtn (ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			

			if (CompetitionProperty != null) {
				if (CompetitionProperty.CharDetails == null) {
					
					// On a failed HeartBeat, queued packets are cleared and the server toggled,
					// and ClickFriendBtnEntry continues on the next status change; remove-then-add
					// keeps one subscription.
					if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
					{					
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=ClickFriendBtnEntry;
						PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent+=ClickFriendBtnEntry;
						CSCallBackEvent.singleCallBack.isShowWaitCircle=true;
						
						
						PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
						PublicHolder.Instance.GlobalData.EnableServer(false);
					}
					else
					{
						ClickFriendBtnEntry(true);
					}
				}
				else
				{
					CSNinja.singleNinja.ClickFriendBtn (CompetitionProperty.Idx,true);
				}
			}
		}
	}
	/// <summary>
	/// Unsubscribes itself so it runs once; only on success does it request details for the row's
	/// id.
	/// </summary>
	void ClickFriendBtnEntry(bool isSuccess)
	{
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=ClickFriendBtnEntry;
		CSCallBackEvent.singleCallBack.isHideWaitCircle=true;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -=OnClickFriendBtn;
			PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event +=OnClickFriendBtn;
			CSCallBackEvent.singleCallBack.isShowWaitCircle=true;
			PublicHolder.Instance.GlobalData.client.GetPlayerDetailInfo(CompetitionProperty.id,true);
			
		}
	}
	
	/// <summary>
	/// tab.Value[0] holds four columns per ninja kind from column 0, dragon levels from column 28
	/// and the base team in column 33; for example ninja kind 3 reads columns 12 to 15.
	/// </summary>
	void OnClickFriendBtn (bool isSuccess,DataFormat.Table tab)
	{
		PublicHolder.Instance.NetworkCallback.Callback_GetPlayerDetailInfo_Event -=OnClickFriendBtn;
		CSCallBackEvent.singleCallBack.isHideWaitCircle=true;
		PublicHolder.Instance.GlobalData.Logger(" on click friend btn back "+isSuccess.ToString()+" tab is "+tab,false);
		if(isSuccess&&tab!=null)
		{
			
			TableManager	manager=SystemEnv.GetInstance().GetManager<TableManager>();
			WeaponTable table2 = manager.GetTable<WeaponTable>(); 
			List<CSGlobalData.FriendDetail> listfriend=new List<CSGlobalData.FriendDetail>();
			List<ViewDragonInfoData> listdragon=new List<ViewDragonInfoData>();
			
			uint tmpLv=0;
			int tmpPlus=0;
			uint tmpWeaponId=0;
			uint tmpWeapoLv=0;
			int tmpWeapoStar=0;
			Weapon tmpWeapon;
			for(int i=0;i<PublicHolder.Instance.GlobalData.NinjaKind;i++)
			{
				if(!uint.TryParse(tab.Value[0][i*4],out tmpLv))
				{
					tmpLv=0;
				}
				// Ninjas with level 0 or an unparsable level are left out; an unparsable weapon id
				// falls back to the default weapon template, and an unparsable weapon level falls
				// back to 1.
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
			
			// Dragon i comes from column i+28 for i below DragonKind minus one; zero or unparsable
			// values are skipped.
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
			
			// Stored on the shared CompetitionProperty so the next tap goes straight to
			// CSNinja.ClickFriendBtn.
			CompetitionProperty.CharDetails=new CSGlobalData.CharacterDetails(listfriend,listdragon,baseTeam);
			
			
			PublicHolder.Instance.GlobalData.Logger(" friend detail count is "+ CompetitionProperty.CharDetails.ListFriendDetail.Count.ToString()
			                                        +" dragon count is "+CompetitionProperty.CharDetails.ListDragon.Count.ToString(),false);

			CSNinja.singleNinja.ClickFriendBtn (CompetitionProperty.Idx,true);
		}
	}
	public override void StartPopupping (float scaleupTime)
	{
		base.StartPopupping (scaleupTime);
		
		
		// TrMeHint is taken out of the clipped UI objects and unclipped, then faded from alpha 0
		// to 1 over scaleupTime.
		SpriteRoot sr1=TrMeHint;
		if(mUiObjs.Contains(sr1))
		{
			mUiObjs.Remove(sr1);
			sr1.Unclip();
		}
		TrMeHint.gameObject.SetActive(true);
		iTween.ValueTo(TrMeHint.gameObject,iTween.Hash("from",0,"to",1
		                                              ,"time",scaleupTime
		                                              ,"easetype",iTween.EaseType.linear
		                                              ,"onupdate","updateBgPopupColor"
		                                              ,"onupdatetarget",gameObject));
		
		
	}
	public override void StartPopuppingBack (float scalebackTime)
	{
		base.StartPopuppingBack (scalebackTime);
		// Fades the hint from alpha 1 to 0 over scalebackTime.
		iTween.ValueTo(TrMeHint.gameObject,iTween.Hash("from",1,"to",0
		                                              ,"time",scalebackTime
		                                              ,"easetype",iTween.EaseType.linear
		                                              ,"onupdate","updateBgPopupColor"
		                                              ,"onupdatetarget",gameObject));
		
		
		
	}
	void updateBgPopupColor(float updateVale)
	{
		// Writes to sharedMaterial, so the alpha applies to every renderer using that material,
		// not only this row.
		TrMeHint.renderer.sharedMaterial.color = new Color(TrMeHint.renderer.sharedMaterial.color.r,TrMeHint.renderer.sharedMaterial.color.g,TrMeHint.renderer.sharedMaterial.color.b,updateVale);
	}
		
	
	public CSGlobalData.CompetitionProperty CompetitionProperty
	{get{
			return mDataHold as CSGlobalData.CompetitionProperty;
		}
		
	}
}
