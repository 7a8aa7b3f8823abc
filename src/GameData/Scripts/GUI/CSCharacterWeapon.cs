/*
 * Shows the weapon panel for one ninja: a scrolling weapon list, details of the selected weapon,
 * and buttons to equip it or to open the upgrade or evolve views. ShowWeaponList finds the ninja's
 * current weapon or a fallback, stores its instance ID in preInstID, fills the list and shows its
 * details. List cells forward taps to CSBtnManager.ShowWeaponInfo. Equipping first checks the
 * connection and reconnects if needed, then sends SelectWeapon. The server's reply updates both
 * the newly equipped weapon and the one it replaced. preInstID decides whether the Equip button or
 * the state label is shown.
 */
using UnityEngine;

public class CSCharacterWeapon : MonoBehaviour
{
	public Vector3 vPosOnCamera;
	public CCScrollList SLWeaponList;
	public CSReuseablePicture PSWeaponSelected;
	public CSReuseablePicture PSWeaponName;
	public PackedSprite PSWeaponLogo;
	public SpriteText STWeaponSkill;
	public PackedSprite PSWeaponProperty;
	public SpriteText STScoreAdd;
	public SpriteText STCoinAdd;
	public SpriteText STSpecialKillAdd;
	public SpriteText STNUm;
	public SpriteText ST5StarsSkill;
	public Transform TrBtnEquip;
	public Transform TrBtnSelected;
	public SpriteText STWeaponState;
	public Transform TrStars;
	public SpriteText STWeaponLv;
	public CSReuseablePicture PSHead;

	public NinjaName CurrentNinja;
	/// <summary>
	/// Instance ID of the weapon the current ninja holds. It is 0 until ShowWeaponList runs, and a
	/// successful equip reply updates it.
	/// </summary>
	ulong preInstID=0;
	public string sAoyi;
	public Transform TrHeader;
	bool isUpgrade;
	void Start () 
	{
		// Parents the panel to the main camera at vPosOnCamera, so it stays fixed relative to the
		// view.
		transform.parent=Camera.mainCamera.transform;
		transform.localPosition=vPosOnCamera;
	}
	public void ShowWeaponList(NinjaName _ninja)
	{
		CurrentNinja=_ninja;
		PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja(_ninja);
		// The lookup tries, in order: the weapon whose instance ID matches the handler's
		// WeaponInstID; then the first entry whose weapon ID passes IsWeaponIDCorrect; then
		// weaponTemp_Default.
		BanWeaponTemp banWT=PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Find(obj=>obj.instID==PublicHolder.Instance.GlobalData.ninjaHandler.WeaponInstID);
		if(banWT==null)
		{
			for(int i=0;i<PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Count;i++)
			{
				if(PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(PublicHolder.Instance.GlobalData.list_BanWeaponTemp[i].ToBanWeapon().weaponID))
				{
					banWT=PublicHolder.Instance.GlobalData.list_BanWeaponTemp[i];
					break;
				}
			}
			if(banWT==null)
			{
				banWT=PublicHolder.Instance.GlobalData.weaponTemp_Default;
			}
		}
		if(banWT!=null)
		{
			// The global current ID and preInstID are set to the same weapon. ShowWeaponInfo
			// therefore hides Equip until a different weapon is picked.
			preInstID=PublicHolder.Instance.GlobalData.iCurrentWeaponInstID=banWT.instID;
			SLWeaponList.SetDataSource(PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial);
			ShowWeaponInfo(banWT.ToBanWeapon());
			if(PublicHolder.Instance.GlobalData.isNewWeaponGuide)
			{
				// The guide is anchored on the list's first item, which exists once SetDataSource
				// has filled the list.
				CSNinja.singleNinja.ShowNewWeaponGuide(SLWeaponList.Items[0].transform,2);
			}
			Invoke("ForceWeaponListUpdate",0.1f);
		}
		PublicHolder.Instance.GlobalData.Logger(" show weapon list "+PublicHolder.Instance.GlobalData.list_BanWeaponWithoutMaterial.Count,false);
	}
	void ForceWeaponListUpdate()
	{
		SLWeaponList.ForceUpdate();//for android list problem to update the first possition
	}
	/// <summary>
	/// Sets the globally selected weapon to _bw and fills each detail field. It then shows Equip or
	/// the state label by comparing the weapon with preInstID. Finally it forces a list redraw, so
	/// each cell re-reads iCurrentWeaponInstID for its in-use marker.
	/// </summary>
	public void ShowWeaponInfo(BanWeapon _bw)
	{
		PublicHolder.Instance.GlobalData.iCurrentWeaponInstID=_bw.weaponInstID;
		PSWeaponSelected.DoAnim(_bw.weaponPictureID);
		PSWeaponName.DoAnim(_bw.namePictureID);
		// The logo frame is skillType minus one, so skill type 1 shows frame 0.
		PSWeaponLogo.DoAnim(_bw.skillType-1);
		PublicHolder.Instance.GlobalData.Logger(" show weapon info the skill type is "+_bw.skillType+" weapon id is "+_bw.weaponID,false);
		STWeaponSkill.Text="[ "+sAoyi+"-"+_bw.skillName+" ]";
		// A weapon without a property hides the icon by scaling it to zero rather than
		// deactivating it.
		if(_bw.property!=PropertyName.None)
		{
			PSWeaponProperty.transform.localScale=Vector3.one;
			PSWeaponProperty.DoAnim(_bw.protertyIndex);
		}
		else
		{
			PSWeaponProperty.transform.localScale=Vector3.zero;
		}
		STScoreAdd.Text=PublicHolder.Instance.WordsInNinja.StrWordsInCharacterWeapon[0]+_bw.scoreAdd+"%";
		// The second line shows lastTime followed by "s".
		STCoinAdd.Text=PublicHolder.Instance.WordsInNinja.StrWordsInCharacterWeapon[1]+_bw.lastTime+"s";
		STSpecialKillAdd.Text=PublicHolder.Instance.WordsInNinja.StrWordsInCharacterWeapon[2]+_bw.critOdds+"%";
		STWeaponLv.Text=_bw.curLevel.ToString();
		// Counts of 2 or more use "n0" and counts above 0 but below 2 use "n2". For example, 1.5
		// shows "1.50" and 12 shows "12". Zero or less clears the text.
		if (_bw.count>=2f) {
			STNUm.Text=_bw.countInfo+": "+_bw.count.ToString("n0");
		}
		else if(_bw.count>0f)
		{
			STNUm.Text=_bw.countInfo+": "+_bw.count.ToString("n2");
		}
		else
		{
			STNUm.Text=string.Empty;
		}
		ST5StarsSkill.Text=string.Empty;
		if(_bw.weaponInstID==preInstID)//preInst is the sword ninja first got
		{
			ShowBtnEquip(false);
		}
		else
		{
			ShowBtnEquip(true);
		}
		// The owner's head appears only for a valid ninja index; otherwise it is hidden by zero
		// scale, as in the list cells.
		if(PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(_bw.owner))
		{
			PSHead.transform.localScale=Vector3.one;
			PSHead.DoAnim(PublicHolder.Instance.GlobalData.NinjaList[(int)_bw.owner].Suffix);
		}
		else
		{
			PSHead.transform.localScale=Vector3.zero;
		}
		TrStars.GetComponent<CSWeaponStars>().ShowWeaponStars(_bw.star);
		SLWeaponList.ForceUpdate();
	}
	/// <summary>
	/// When Equip is hidden, the selected marker and the state label appear. The label text is word
	/// 3 for upgrade, 4 for evolve, and otherwise 5, in which case the selected marker is hidden
	/// again. When Equip is shown, the label is hidden and the button springs from zero height to
	/// full over 0.3 seconds.
	/// </summary>
	void ShowBtnEquip(bool isEquipBtnShow)
	{
		TrBtnEquip.gameObject.SetActive(isEquipBtnShow);
		TrBtnSelected.gameObject.SetActive(!isEquipBtnShow);
		if(!isEquipBtnShow)
		{
			STWeaponState.renderer.enabled=true;
			// The state is read from preInstID, not from the weapon on display. The two are equal
			// whenever this branch runs, since Equip is hidden only for the equipped weapon.
			WeaponState curState=GetWeaponStateByInstID(preInstID);
			switch (curState) {
			case WeaponState.CanUpgrade:
				STWeaponState.Text=PublicHolder.Instance.WordsInNinja.StrWordsInCharacterWeapon[3];
				break;
			case WeaponState.CanEvolute:
				STWeaponState.Text=PublicHolder.Instance.WordsInNinja.StrWordsInCharacterWeapon[4];
				break;
			default:
				TrBtnSelected.gameObject.SetActive(false);
				STWeaponState.Text=PublicHolder.Instance.WordsInNinja.StrWordsInCharacterWeapon[5];
				break;
			}
		}
		else
		{
			STWeaponState.renderer.enabled=false;
			iTween.Stop(TrBtnEquip.gameObject);
			TrBtnEquip.localScale=new Vector3(1f,0f,1f);
			iTween.ScaleTo(TrBtnEquip.gameObject,iTween.Hash("y",1,"time",0.3f,"delay",0.01f,"easetype",iTween.EaseType.spring));
		}
	}
	/// <summary>
	/// Below max level the result is CanUpgrade. At or above max level it is CanEvolute when
	/// targetWeaponID is non-zero, and Full otherwise. For example, level 10 of max 10 with target
	/// 0 gives Full.
	/// </summary>
	private WeaponState GetWeaponStateByInstID(ulong _instID)
	{
		BanWeaponTemp banWT= PublicHolder.Instance.GlobalData.GetBanWeaponTempByInstID(_instID);
		BanWeapon banW=banWT.ToBanWeapon();
		bool isUpgrade=false;
		bool isEvolute=false;
		if(banW.curLevel>=banW.maxLevel)
		{
			isUpgrade=false;
			if(banW.targetWeaponID!=0)
			{
				isEvolute=true;//based on already has ninja
			}
			else
			{
				isEvolute=false;
			}
		}
		else
		{
			isUpgrade=true;
		}
		if(isUpgrade)
		{
			return WeaponState.CanUpgrade;
		}
		else if(isEvolute)
		{
			return WeaponState.CanEvolute;
		}
		return WeaponState.Full;
	}

	/// <summary>
	/// Upgrade opens the upgrade view and evolve opens the evolve view; a full weapon does nothing.
	/// </summary>
	void ClickGoToWeaponView()
	{
		WeaponState ws=GetWeaponStateByInstID(preInstID);
		switch (ws) {
		case WeaponState.CanUpgrade:
			ShowWeaponView(true);
			break;
		case WeaponState.CanEvolute:
			ShowWeaponView(false);
			break;
		default:
			break;
		}
	}
	enum WeaponState
	{
		CanUpgrade=0,
		CanEvolute=1,
		Full=2
	}
	/// <summary>
	/// Destroys the character object and this panel, then opens the view for the weapon that
	/// NinjaList records for CurrentNinja. Unity's Destroy takes effect at the end of the frame, so
	/// the rest of this method still runs.
	/// </summary>
	void ShowWeaponView(bool isUpgrade)
	{
		if(CSBtnManager.singleBtnManager.theObjCharacter!=null)
		{
			Destroy(CSBtnManager.singleBtnManager.theObjCharacter);
		}
		Destroy(gameObject);
		if(isUpgrade)
		{
			BanUIController.Instance.ComeWeaponUpgrade(PublicHolder.Instance.GlobalData.GetBanWeaponTempByInstID(PublicHolder.Instance.GlobalData.NinjaList[(int)CurrentNinja].WeaponInstID));
		}
		else
		{
			BanUIController.Instance.ComeWeaponEvolute(PublicHolder.Instance.GlobalData.GetBanWeaponTempByInstID(PublicHolder.Instance.GlobalData.NinjaList[(int)CurrentNinja].WeaponInstID));
		}
	}

	/// <summary>
	/// If HeartBeat reports no connection, pending sends are cleared, the wait circle is shown and
	/// the server is re-enabled. NetStatusChangedEvent later calls OnClickEquipWeapon with the
	/// result. Otherwise OnClickEquipWeapon is called at once with true.
	/// </summary>
	void ClickEquipWeapon()
	{
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			// Removing before adding keeps the handler subscribed only once, even if the button is
			// pressed again while waiting.
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnClickEquipWeapon;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent+=OnClickEquipWeapon;
			PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
			CSCallBackEvent.singleCallBack.isShowWaitCircle=true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			OnClickEquipWeapon(true);
		}
	}
	/// <summary>
	/// Unsubscribes so later status changes do not resend, and hides the wait circle. On success it
	/// sends SelectWeapon with the ninja, the held weapon (preInstID) and the chosen one
	/// (iCurrentWeaponInstID). A failed reconnect ends here with no message.
	/// </summary>
	void OnClickEquipWeapon(bool isSuccess)
	{
		print(" OnClickEquipWeapon"+isSuccess+" current to change "+PublicHolder.Instance.GlobalData.iCurrentWeaponInstID);
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnClickEquipWeapon;
		CSCallBackEvent.singleCallBack.isHideWaitCircle=true;
		Debug.LogWarning("Wait For Complete..");
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_SelectWeapon_Event-=OnPutonEquip;
			PublicHolder.Instance.NetworkCallback.Callback_SelectWeapon_Event+=OnPutonEquip;
			CSCallBackEvent.singleCallBack.isShowWaitCircle=true;
			PublicHolder.Instance.GlobalData.client.SelectWeapon( PublicHolder.Instance.GlobalData.myId,(byte)CurrentNinja,preInstID,PublicHolder.Instance.GlobalData.iCurrentWeaponInstID);
		}
		
	}
	/// <summary>
	/// Reads row 0 of the reply. Column 0 is the result code (0 means success); 1 is the new
	/// weapon's instance ID and 2 its owner; 3 to 5 are its weapon ID, level and experience. Column
	/// 6 is the replaced weapon's instance ID, 7 that weapon's new owner, and 8 to 10 its ID, level
	/// and experience. A failed call, a null table or a non-zero code shows word 6.
	/// </summary>
	void OnPutonEquip(bool isSuccess,DataFormat.Table tab)
	{
		print(" OnPutonEquip"+isSuccess+" tab is "+tab);
		CSCallBackEvent.singleCallBack.isHideWaitCircle=true;
		PublicHolder.Instance.NetworkCallback.Callback_SelectWeapon_Event-=OnPutonEquip;
		if(isSuccess&&tab!=null)
		{
			int ifailed = -1;
			// Each unparseable field falls back to a default. A bad result code becomes -1 and
			// counts as failure, and a bad owner becomes -1 and fails the index check below.
			if (!int.TryParse (tab.Value [0] [0], out ifailed)) {
				ifailed = -1;			
			}
			
			if (ifailed == 0) {
				int iOwner=-1;
				if (!int.TryParse (tab.Value [0] [2], out iOwner)) {
					iOwner = -1;			
				}
				
				ulong instid=0;
				if (!ulong.TryParse (tab.Value [0] [1], out instid)) {
					instid = 0;			
				}
				
				BanWeaponTemp curPutonWeapon=PublicHolder.Instance.GlobalData.GetBanWeaponTempByInstID(instid);
				int iWeaponID=0;//CAN NOT USE WEAPON INSTID DEFINE OTHERS
				int iWeaponLevel=0;
				int iWeaponExp=0;
				if(curPutonWeapon!=null)
				{
					// A stat is overwritten only when its column parses; otherwise the cached
					// value stays.
					if (int.TryParse (tab.Value [0] [3], out iWeaponID)) {
						curPutonWeapon.id=iWeaponID;
					}
					
					if (int.TryParse (tab.Value [0] [4], out iWeaponLevel)) {
						curPutonWeapon.curLevel=iWeaponLevel;
					}
					
					if (int.TryParse (tab.Value [0] [5], out iWeaponExp)) {
						curPutonWeapon.curExp=iWeaponExp;	
					}
				}
				// This check runs after the stat updates, so the weapon's stats may already have
				// changed when the error word is shown.
				if (!PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect (iOwner)||curPutonWeapon==null) {
					CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterWeapon[6],2f);
					return;					
				}
				PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)iOwner);
				// The owner's handler now records instid. preInstID follows, so ShowWeaponInfo
				// below hides Equip for this weapon.
				PublicHolder.Instance.GlobalData.ninjaHandler.WeaponInstID=preInstID=instid;
				curPutonWeapon.owner=iOwner;
				int iWeapon0wner=-1;
				if (!int.TryParse (tab.Value [0] [7], out iWeapon0wner)) {
					iWeapon0wner = -1;			
				}
				ulong lastWeaponInst=0;
				if (!ulong.TryParse (tab.Value [0] [6], out lastWeaponInst)) {
					lastWeaponInst = 0;			
				}
				BanWeaponTemp lastBanWeapon=PublicHolder.Instance.GlobalData.GetBanWeaponTempByInstID(lastWeaponInst);
				if(lastBanWeapon!=null)
				{
					if (int.TryParse (tab.Value [0] [8], out iWeaponID)) {
						lastBanWeapon.id=iWeaponID;
					}
					
					if (int.TryParse (tab.Value [0] [9], out iWeaponLevel)) {
						lastBanWeapon.curLevel=iWeaponLevel;
					}
					
					if (int.TryParse (tab.Value [0] [10], out iWeaponExp)) {
						lastBanWeapon.curExp=iWeaponExp;	
					}
				}

				// If the replaced weapon's new owner is not a valid ninja index, its owner is set
				// to 127. Otherwise that ninja is selected in the handler, and its WeaponInstID is
				// set only when the replaced weapon was found.
				if(!PublicHolder.Instance.GlobalData.IsNinjaIndexCorrect(iWeapon0wner))
				{
					if(lastBanWeapon!=null)
					{
						lastBanWeapon.owner=127;
					}
				}
				else
				{
					PublicHolder.Instance.GlobalData.ninjaHandler.HandleNinja((NinjaName)iWeapon0wner);
					if(lastBanWeapon!=null)
					{
						PublicHolder.Instance.GlobalData.ninjaHandler.WeaponInstID=lastWeaponInst;
						lastBanWeapon.owner=iWeapon0wner;
					}
				}
				// Redisplaying after preInstID has changed shows the state label and refreshes the
				// list markers.
				ShowWeaponInfo(curPutonWeapon.ToBanWeapon());
				if(CSBtnManager.singleBtnManager.theObjCharacter!=null)
				{
					CSBtnManager.singleBtnManager.theObjCharacter.GetComponent<CSCharacterControl>().UpdateSwordInfo(iOwner,instid,iWeapon0wner,lastWeaponInst);				
				}
				if(PublicHolder.Instance.GlobalData.isNewWeaponGuide)
				{
					CSNinja.singleNinja.ShowNewWeaponGuide(TrHeader,3);
				}
			}
			else
			{
				CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterWeapon[6],2f);
			}
		}
		else
		{
			CSReceiveRewardDialog.Instance.ShowReceivedWord(PublicHolder.Instance.WordsInNinja.StrWordsInCharacterWeapon[6],2f);
		}
	}
	/// <summary>
	/// Refreshes the character object's level view for CurrentNinja before destroying the panel.
	/// </summary>
	void ClickCloseWeapon()
	{
		if(CSBtnManager.singleBtnManager.theObjCharacter!=null)
		{
			CSBtnManager.singleBtnManager.theObjCharacter.GetComponent<CSCharacterControl>().UpdateNinjaLvView(CurrentNinja);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Removes both network handlers so a late reply or status change is not delivered to a
	/// destroyed panel.
	/// </summary>
	void OnDestroy()
	{
		PublicHolder.Instance.NetworkCallback.Callback_SelectWeapon_Event-=OnPutonEquip;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent-=OnClickEquipWeapon;
		CSNinja.singleNinja.HideBlack(0.5f);
	}
}
