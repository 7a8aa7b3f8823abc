/*
 * Shows the purchased-jade reward tiers one at a time, read from the shared
 * PurchasedJadeRewardSystem held in global data. The player pages through them with the arrow
 * buttons or a horizontal swipe over a "scrollArea" collider. ShowReward pulls the current tier's
 * texts, progress and reward from that system and picks one of three reward panels. Accepting
 * checks the connection first, reconnecting if needed, then requests the bonus from the server.
 * The reply updates totals, weapons, coins and treasure and opens a reward board; confirming that
 * board advances the system or closes the window.
 */
using UnityEngine;

public class CSPurchasedJadeReward : MonoBehaviour {
	public Transform TrMoveLeftBtn;
	public Transform TrMoveRightBtn;
	public CCNumericSprite STLevel;
	public CCNumericSprite STRewardNumber;
	/// <summary>
	/// Index 2 is the panel used for reward types above 2000.
	/// </summary>
	public Transform[] TrRewards;  // 0: treasure; 1: weapon;
	public CSReuseablePicture PSTreasure;
	public CSReuseablePicture PSWeapon;
	public SpriteText STRewardDescribe;
	public SpriteText STRewardRequiredNum;
	public SpriteText STCurrentProgress;
	public CSSkillProgress purchaseProgress;
	public SpriteText STPurchasedRewardLv;
	
	public CCTipsHint STAcceptLv;
	public Transform[] TrBtns;
	/// <summary>
	/// Mouse x at press and at release, compared to detect a swipe.
	/// </summary>
	private float preMousePos=0;
	private float curMousePos=0;
	private bool isTouchArea=false;
	private Ray ray;
	public Transform TrRewardBoard;
	private Transform theRewardLogo=null;
	public Transform TrRewardLogo;
	public Transform TrStar;
	/// <summary>
	/// Up to five star instances for the weapon panel, created on demand and destroyed when not
	/// needed.
	/// </summary>
	public Transform[] Stars;
	/// <summary>
	/// Shared with global data, so changes to CurrentShowTag outlive this window; OnDestroy resets
	/// it to AcceptTag.
	/// </summary>
	private CSGlobalData.PurchasedJadeRewardSystem PJR;
	// Use this for initialization
	void Start () {
	    if(PublicHolder.Instance.GlobalData.PurchasedJadeRewards!=null)
		{
				PJR=PublicHolder.Instance.GlobalData.PurchasedJadeRewards;
		}else{
			PublicHolder.Instance.GlobalData.Logger("Exception purchased jade rewards system is null ",false);
			// Without the system the window has nothing to show, so it removes itself before
			// ShowReward can run.
			Destroy(gameObject);
			return;
		}
		ShowReward();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,float.PositiveInfinity)){
				if(hit.collider.tag=="scrollArea"){
					preMousePos=Input.mousePosition.x;
					curMousePos=Input.mousePosition.x;
					isTouchArea=true;
				}
				
			}
		}

		if(Input.GetMouseButtonUp(0)){
			if(isTouchArea){
				curMousePos=Input.mousePosition.x;
				// The threshold is 30 pixels. A 40-pixel drag to the right shows the previous
				// tier, a drag to the left shows the next, and smaller movements do nothing.
				if(curMousePos-preMousePos>30){
					ClickMoveLeftBtn();
				}else if(curMousePos-preMousePos<-30){
					ClickMoveRightBtn();
				}
				isTouchArea=false;
			}
		}
	}

	private void ClickMoveLeftBtn() {
		// Steps back one tier but never below 0, then redraws.
		if (PJR.CurrentShowTag > 0)
		{
			PJR.CurrentShowTag--;
		}
		ShowReward();
	}

	private void ClickMoveRightBtn() {
		// Increments without a bound of its own; ShowReward hides the right arrow once
		// CurrentShowTag reaches TotalRewardKind - 1.
		PJR.CurrentShowTag++;
		ShowReward();
	}

	private void ShowReward() {
		PublicHolder.Instance.GlobalData.Logger(" show reward with index "+PJR.CurrentShowTag, false);
		ShowAcceptBtn(PJR.isConditionForAcceptReward());
		STPurchasedRewardLv.Text = PJR.GetCurrentAcceptLv();
		STLevel.Text = (PJR.CurrentShowTag+1).ToString();
		STRewardDescribe.Text = PJR.GetCurrentDescribe();
		STCurrentProgress.Text = PJR.GetCurrentProgressDescribe();
		STRewardRequiredNum.Text = PJR.GetCurrentRequiredNum(true);
		
		purchaseProgress.ShowProgress(PJR.GetCurrentProgress());
		
		if(PJR.isTotalJadeLargeThanCurrent())
		{
			STRewardRequiredNum.FontColor = Color.green;
		}else{
			STRewardRequiredNum.FontColor = Color.red;
		}
		// Example: with TotalRewardKind 5, AcceptTag 1 and CurrentShowTag 1, the left arrow is
		// hidden and the right arrow is shown. Both arrows are hidden on the last jade reward.
		TrMoveLeftBtn.gameObject.SetActive(PJR.CurrentShowTag > PJR.AcceptTag && !PJR.isLastJadeReward());
		TrMoveRightBtn.gameObject.SetActive(PJR.CurrentShowTag < PJR.TotalRewardKind - 1 && !PJR.isLastJadeReward());
		
		int rewardType = PJR.GetCurrentRewardType();
		int rewardNum = PJR.GetCurrentRewardNum();
		// Panels are chosen in this order: a valid weapon id gives panel 1 with stars, otherwise a
		// type above 2000 gives panel 2 with a count, otherwise treasure panel 0 with a count.
		if(PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(rewardType))
		{
			ShowRewardWithDetails(1);
			PSWeapon.DoAnim(rewardType);
			STRewardNumber.Text = string.Empty;
			MobileClient.Weapon weaponInfo = BanDataManager.Instance.GetWeapon(rewardType);
			int sho = weaponInfo.Star;
			// Star grading: 7 or more shows 5 stars and 4 to 6 shows 4 stars, so a 5-star weapon
			// shows 4. Lower values show as they are.
			if(sho >= 7)
			{
				sho = 5;
			}else if(sho >= 4){
				sho = 4;
			}
			ShowWeaponStar(sho);
		}else if(rewardType > 2000)
		{
			ShowRewardWithDetails(2);
			STRewardNumber.Text = "x"+rewardNum.ToString();
		}else{
			ShowRewardWithDetails(0);
			PSTreasure.DoAnim(rewardType);
			STRewardNumber.Text = "x"+rewardNum.ToString();
		}
		
	}
	
	// 横向显示
	private void ShowWeaponStar(int _num)
	{
		// Walks all five slots, creating any missing star below _num and destroying any star at or
		// above it.
		for(int i=0; i<5; i++)
		{
			if(i<_num)
			{
				if(Stars[i]==null)
				{
					Stars[i] = Instantiate(TrStar) as Transform;
					Stars[i].transform.parent = TrRewards[1];
				}
				// Centres the row: x = 75 - 5(_num - 1) + 10i, so three stars sit at 65, 75 and
				// 85.
				Stars[i].localPosition = new Vector3((_num-1)*-5+i*10+75, -20f, -1f);
			}else if(Stars[i]!=null){
				Destroy(Stars[i].gameObject);
			}
		}
	}
	private void ShowAcceptBtn(bool isAcceptable)
	{
		// Exactly one of the first two buttons is active, and the hint badge shows 1 only when the
		// reward can be accepted.
		TrBtns[0].gameObject.SetActive(!isAcceptable);
		TrBtns[1].gameObject.SetActive(isAcceptable);
		STAcceptLv.HintBadgeNum = isAcceptable?1:0;
	}
	private void ShowRewardWithDetails(int _index)
	{
		// Clamping makes an index outside 0..2 still select a panel; TrRewards must hold at least
		// three entries.
		_index = Mathf.Clamp(_index, 0, 2);
		for(int i=0; i<3; i++)
		{
			TrRewards[i].gameObject.SetActive(i == _index);
		}
	}
	private void ClickAcceptBtn()
	{
		// When the heartbeat fails, it subscribes to the network status event, shows the wait
		// circle and calls EnableServer(false); OnAcceptReward continues once the status event
		// fires. Removing before adding keeps a single subscription.
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnAcceptReward;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnAcceptReward;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}else{
			OnAcceptReward(true);
		}
	}
	private void OnAcceptReward(bool isSuccess)
	{
		// Unsubscribing first means one status change produces at most one bonus request.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnAcceptReward;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_TakeBuyJadeBonus_Event -= OnTakeBuyJadeBonus;
			PublicHolder.Instance.NetworkCallback.Callback_TakeBuyJadeBonus_Event += OnTakeBuyJadeBonus;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			// The server reply arrives in OnTakeBuyJadeBonus.
			PublicHolder.Instance.GlobalData.client.TakeBuyJadeBonus(PublicHolder.Instance.GlobalData.myId, true);
		}
	}
	private void OnTakeBuyJadeBonus(bool isSuccess, DataFormat.Table tab)
	{
		
		PublicHolder.Instance.NetworkCallback.Callback_TakeBuyJadeBonus_Event -= OnTakeBuyJadeBonus;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		PublicHolder.Instance.GlobalData.Logger(" on take buy jade bonus" + isSuccess + " tab is " + tab, false);
		if(isSuccess && tab != null)
		{
			int table_error_code = 0;
			// Cell 0 of row 0 is the result code; an unparsable code becomes -1 and shows that
			// code's message.
			if(!int.TryParse(tab.Value[0][0], out table_error_code))
			{
				table_error_code = -1;
			}
			string sReminderOfGetGift = string.Empty;
			switch(table_error_code){
			case 0:
				// Cells 1 and 2 carry the new jade total and accept tag.
				PJR.ResetTotalJadeAndAcceptTag(tab.Value[0][1], tab.Value[0][2]);
				// From cell 3 on, each reward takes four cells: type at i, weapon instance id at
				// i+2, amount at i+3. With FieldCount 11, the groups start at cells 3 and 7.
				for(int i=3;i<tab.FieldCount;i+=4)
				{
					int rewardType = 0;
					if(!int.TryParse(tab.Value[0][i], out rewardType))
					{
						PublicHolder.Instance.GlobalData.Logger("take buy jade bonus id not correct" + tab.Value[0][i], false);
						// A bad type cell stops processing the remaining groups and the board is
						// not opened, although the totals above are already reset.
						return;
					}
					// Type 0 marks an empty group.
					if(rewardType==0)
					{
						continue;
					}
					if(PublicHolder.Instance.GlobalData.IsWeaponIDCorrect(rewardType))
					{
						ulong instID = 0;
						if(!ulong.TryParse(tab.Value[0][i+2], out instID))
						{
							PublicHolder.Instance.GlobalData.Logger(" take buy jade bonus instID not correct" + tab.Value[0][i+2], false);
							return;
						}
						
						PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Add(new BanWeaponTemp(rewardType, 1, instID));
					}else if(rewardType == 2){
						PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][i+3], true);
					}
					PublicHolder.Instance.GlobalData.Treasure.Reset(tab.Value[0][i], tab.Value[0][i+3]);	
				}
				TrRewardBoard.gameObject.SetActive(true);
				// This logo is destroyed again in ClickConfirmGetReward.
				theRewardLogo = Instantiate(TrRewardLogo) as Transform;
				theRewardLogo.parent = TrRewardBoard;
				theRewardLogo.localPosition = new Vector3(-76, -4f, -1);
				CSBtnManager.singleBtnManager.ShowBuyJadeBonus();
				break;
			// Codes -1, -2 and -3 map to messages 0, 1 and 2; any other nonzero code shows
			// nothing.
			case -1:
				sReminderOfGetGift = PublicHolder.Instance.WordsInNinja.StrWordsInPurchasedJadeReward[0];
				break;
			case -2:
				sReminderOfGetGift = PublicHolder.Instance.WordsInNinja.StrWordsInPurchasedJadeReward[1];
				break;
			case -3:
				sReminderOfGetGift = PublicHolder.Instance.WordsInNinja.StrWordsInPurchasedJadeReward[2];
				break;
			default:
				break;
			}
			if(!string.IsNullOrEmpty(sReminderOfGetGift))
			{
				CSReceiveRewardDialog.Instance.ShowReceivedWord(sReminderOfGetGift, 2.0f);
			}
		}
	}
	private void ClickConfirmGetReward()
	{
		// Closes the board and tells the system the current reward was received. It then shuts the
		// window if every reward is taken, otherwise it redraws the next tier.
		if(theRewardLogo!=null) Destroy(theRewardLogo.gameObject);
		TrRewardBoard.gameObject.SetActive(false);
		PJR.ConfirmReceivedCurrentJade();
		if(PJR.isReceivedAllJadeRewards()){
			CSReceiveRewardDialog.Instance.ShowReceivedWord(PJR.sReceivedAllJadeDescribe, 2.0f);
			Destroy(gameObject);
		}else{
			ShowReward();
		}
	}
	private void OnDestroy(){
		// The next opening starts at the accepted tier. Both handlers are removed in case the
		// window closes while a request is pending.
		PJR.CurrentShowTag = PJR.AcceptTag;
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnAcceptReward;
		PublicHolder.Instance.NetworkCallback.Callback_TakeBuyJadeBonus_Event -= OnTakeBuyJadeBonus;
	}
}
