/*
 * Runs a camera-attached panel where the player trades jades for fish through one of two packages.
 * Start reads package records 1 and 2 and fills the cost and reward labels. A buy click checks the
 * jade balance and stores the package id, and ClickBuyFishGiftbtn then checks the connection. If
 * the heartbeat fails, it waits for NetStatusChangedEvent; otherwise it goes straight to
 * ClickBuyFishGiftbtnEntry, which sends BuyFish. OnClickBuyFishGiftbtn applies the server reply to
 * the bank and shows a result popup. Both network handlers are one-shot and are also removed in
 * OnDestroy.
 */
using System;
using MobileClient;
using SmoothMoves;
using UnityEngine;

public class CSFishGift : MonoBehaviour
{
	
	public Vector3 vPosOnCamera;
	public SpriteText MyFishCount;
	
	/// <summary>
	/// Package id (1 or 2) set by the click handlers before the request starts, and sent as a byte
	/// by ClickBuyFishGiftbtnEntry.
	/// </summary>
	private int fishGiftId;
	
	public GameObject ObjExchangeResult;
	/// <summary>
	/// Current result popup; any previous one is destroyed before a new one is made, so at most one
	/// is shown.
	/// </summary>
	private GameObject TheExchangeResult;
	public CCNumericSprite BambooCost;
	public CCNumericSprite MapleCost;
	public SpriteText BambooReward;
	public SpriteText MapleReward;
	
	#region DB_Table
	private MobileClient.TableManager tableMgr;
	
	private MobileClient.FishPackageTable Fishtable;
	private FishPackage fishBamboo;
	private FishPackage fishMaple;
	
	private FishConversion ItemFishCost;
	
	private FishConversionTable ItemFishCostTable;
	
	private ItemTable itemtable;
	#endregion 
	
	// Use this for initialization
	void Awake()
	{
		tableMgr = SystemEnv.GetInstance().GetManager<TableManager>();
        Fishtable = tableMgr.GetTable<MobileClient.FishPackageTable>();
		
		ItemFishCostTable = tableMgr.GetTable<MobileClient.FishConversionTable>();
		itemtable = tableMgr.GetTable<MobileClient.ItemTable>();
	}
	void Start ()
	{
		this.gameObject.transform.parent = Camera.mainCamera.transform;
		this.gameObject.transform.localPosition = this.vPosOnCamera;
		MyFishCount.Text = System.Convert.ToString( PublicHolder.Instance.GlobalData.Bank.Fishs );
		// Keys 1 and 2 match the ids passed to SetFishGiftId by ClickBuyFishGift1 and
		// ClickBuyFishGift2.
		fishBamboo = Fishtable.GetRecordByKey(1);
		fishMaple = Fishtable.GetRecordByKey(2);
		
		BambooCost.Text = fishBamboo.Use_gouyu.ToString();
		MapleCost.Text = fishMaple.Use_gouyu.ToString();
		
		BambooReward.Text = fishBamboo.Get_Fish.ToString();
		MapleReward.Text = fishMaple.Get_Fish.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void ClickBuyFishGift1()
	{
		// With too few jades (for example 5 against a cost of 10) the buy-coin prompt opens and no
		// request is sent.
		if(PublicHolder.Instance.GlobalData.Bank.Jades < fishBamboo.Use_gouyu)
		{
			CSBtnManager.singleBtnManager.ShowBuyCoin(0);
		}
		else 
		{
			SetFishGiftId(1);
			ClickBuyFishGiftbtn();
		}
	}
	
	private void ClickBuyFishGift2()
	{
		if(PublicHolder.Instance.GlobalData.Bank.Jades < fishMaple.Use_gouyu)
		{
			CSBtnManager.singleBtnManager.ShowBuyCoin(0);
		}
		else
		{
			SetFishGiftId(2);
			ClickBuyFishGiftbtn();
		}
	}
	
	public  void ClickBuyFishGiftbtn()
	{
		///if isBtnNotWork is true mean have another callback now
		if(CSBtnManager.singleBtnManager.isBtnNotWork)
			return;
		
		// Repeated clicks within 0.5 seconds hit the isBtnNotWork check above and return early.
		CSBtnManager.singleBtnManager.DisableBtn(0.5f);
			
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
			// Removing before adding keeps the handler from being subscribed twice if the player
			// clicks again while waiting for reconnection.
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickBuyFishGiftbtnEntry;
			PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent+=ClickBuyFishGiftbtnEntry;
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
			ClickBuyFishGiftbtnEntry(true);
		}
		
		
		
	}
	
	private void ClickBuyFishGiftbtnEntry(bool isSuccess)
	{
		// Unsubscribes itself so later status changes do not send another purchase.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickBuyFishGiftbtnEntry;
		
		//close waitcircle
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		// On a failed reconnect only the wait circle is hidden and nothing is sent.
		if(isSuccess)
		{
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.NetworkCallback.Callback_BuyFish_Event -= OnClickBuyFishGiftbtn;
			PublicHolder.Instance.NetworkCallback.Callback_BuyFish_Event+=OnClickBuyFishGiftbtn;
			PublicHolder.Instance.GlobalData.client.BuyFish(PublicHolder.Instance.GlobalData.myId,(byte)fishGiftId,true);		
		}
	}
	
	void OnClickBuyFishGiftbtn(bool isSuccess,DataFormat.Table tab)
	{
		PublicHolder.Instance.NetworkCallback.Callback_BuyFish_Event -= OnClickBuyFishGiftbtn;
		//close waitcircle
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		// Starts non-zero, so a failed call, a null table or an unparsable first field skips the
		// popup below.
		int errorCode = -10;
		
		if(isSuccess && tab != null)
		{
			// Row 0 holds the error code, new jade total, new fish total and the amount to show,
			// in fields 0 to 3.
			if(int.TryParse(tab.Value[0][0],out errorCode)==false)
				errorCode = -10;	
				
			// Balances are updated only when all four fields are present.
			if(tab.FieldCount >= 4)
			{	
				PublicHolder.Instance.GlobalData.Bank.ResetJade(tab.Value[0][1],true);
				PublicHolder.Instance.GlobalData.Bank.ResetFish(tab.Value[0][2]);
			}
		}
		
		if(errorCode == 0)
		{
			if(TheExchangeResult != null)
			{
				Destroy(TheExchangeResult);
			}
			TheExchangeResult = (GameObject)Instantiate(ObjExchangeResult);
			uint num = 0;
			// An unparsable amount is shown as 0.
			if(uint.TryParse(tab.Value[0][3],out num)==false)
				num =0;
			TheExchangeResult.GetComponent<CSLotteryResult>().ShowExchangeReword(4, num,null,true);
		}
	}
	
	private void SetFishGiftId(int _fishGiftId)
	{
		fishGiftId = _fishGiftId;
	}
	
	
	public void ClickCloseBuyGift(){
		if(this.gameObject != null)
		{
			Destroy(this.gameObject);
		}
	}
	
	private void OnDestroy()
	{
		// Drops both handlers so a reply that arrives after the panel closes does not reach a
		// destroyed object.
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= ClickBuyFishGiftbtnEntry;
		PublicHolder.Instance.NetworkCallback.Callback_BuyFish_Event -= OnClickBuyFishGiftbtn;
	}
	
}
