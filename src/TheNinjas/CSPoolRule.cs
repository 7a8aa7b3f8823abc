/*
 * Shows the pool-rules screen, pinned to the main camera, with two tabs. One tab is a road of
 * every pool with its rewards and medal counts; the other is the reward table of the player's
 * current pool. Unless GlobalData.isGetMedalNum says the counts are already in TheAllPoolUnit,
 * Start waits for a connection if the heartbeat fails, requests medal info, and only then opens
 * the road tab. Each tab builds its contents on first open and afterwards only toggles visibility.
 * The ClickPoolSingle handlers open a separate CSPoolSingle window for any pool.
 */
using UnityEngine;

public class CSPoolRule : MonoBehaviour 
{
	public Vector3 vPosOnCamera;
	
	public Transform[] TrBtnEn;
	public Transform[] TrBtnDis;
	public SpriteText[] STDescribe;
	
	public Transform TrMyGroup;
	public Transform TrPoolRoad;
	public CSReuseablePicture PSPoolLogo;
	public PackedSprite PSPoolName;
	public GameObject ObjPoolUnit;
	
	public SpriteText[] STFames;
	public SpriteText[] STCoins;
	public SpriteText[] STPoolName;
	public SpriteText PoolDescribe;
	
	public string[] STPoolDescribe;
	public CCNumericSprite[] STPoolNum;
	
	public Transform TrFireFlame;
	public Transform TrSelect;
	
	public GameObject ObjPoolSingle;
	
	public SpriteText STWaiting;
	
	/// <summary>
	/// Each tab fills its content only once, and these flags record that it has.
	/// </summary>
	bool isClickMyGroup;
	bool isClickPoolRoad;
	
	// Use this for initialization
	void Start () 
	{
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		
		int iIndex = (int)PublicHolder.Instance.GlobalData.thePoolType;
		
		// While medals are unknown, a fresh AllPoolUnit for the current pool is built so the
		// fetched counts land in a new table. Once the counts are fetched, the table is reused.
		if(!PublicHolder.Instance.GlobalData.isGetMedalNum || PublicHolder.Instance.GlobalData.TheAllPoolUnit == null)
		{
			PublicHolder.Instance.GlobalData.TheAllPoolUnit = new CSGlobalData.AllPoolUnit(iIndex);
		}
		
		// Moves the selection marker under the current pool's row in the road.
		TrSelect.transform.parent = STPoolNum[iIndex].transform.parent;
		TrSelect.localPosition = new Vector3(-102, -19.8f, -0.5f);
		
		if(!PublicHolder.Instance.GlobalData.isGetMedalNum)
		{
			if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
			{
				// Removing the handler before adding it keeps a reopened screen from receiving the
				// event twice.
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetMedalNum;
				PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += OnGetMedalNum;
				
				CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
				// Nothing is drawn in the road while waiting, and STWaiting stays visible until
				// ClickPoolRoad hides it.
				PublicHolder.Instance.GlobalData.EnableServer(false);
			}
			else
			{
				OnGetMedalNum(true);
			}
		}
		else
		{
			ClickPoolRoad();
		}
	}
	
	/// <summary>
	/// Runs once the connection status settles: it hides the spinner and requests this player's
	/// medal info. On failure the screen stays on its waiting text.
	/// </summary>
	void OnGetMedalNum(bool isSuccess)
	{
		PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= OnGetMedalNum;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		if(isSuccess)
		{
			PublicHolder.Instance.NetworkCallback.Callback_GetMedalInfo_Event -= OnGetMedalInfo;
			PublicHolder.Instance.NetworkCallback.Callback_GetMedalInfo_Event += OnGetMedalInfo;
			
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.GetMedalInfo(PublicHolder.Instance.GlobalData.myId, true);
		}
		else
		{
			print(" on get medal num fail ..");
		}
	}
	
	void OnGetMedalInfo(bool isSuccess, DataFormat.Table tab)
	{
		PublicHolder.Instance.NetworkCallback.Callback_GetMedalInfo_Event -= OnGetMedalInfo;
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		if(isSuccess)
		{
			if(tab != null)
			{
				// Each row passes its first two columns to ResetMedalNum. The fetched flag is set
				// only when a table arrives, so a null table means the next Start fetches again,
				// though the road is still shown now.
				for(int iI = 0; iI < tab.Value.Count; iI++)
				{
					PublicHolder.Instance.GlobalData.TheAllPoolUnit.ResetMedalNum(tab.Value[iI][0], tab.Value[iI][1]);
				}
	
				PublicHolder.Instance.GlobalData.isGetMedalNum = true;
			}
			ClickPoolRoad();
		}
		else
		{
			print("On get medal info fail ...");
		}
	}
	
	/// <summary>
	/// Switches tabs: the chosen index gets its enabled sprite and black label, and every other tab
	/// gets its disabled sprite and grey label. TrBtnDis and STDescribe must be at least as long as
	/// TrBtnEn.
	/// </summary>
	void ShowBtn(int _idx)
	{
		for(int iI = 0; iI < TrBtnEn.Length; iI++)
		{
			TrBtnEn[iI].localScale = Vector3.one * ((iI == _idx) ? 1 : 0);
			TrBtnDis[iI].localScale = Vector3.one * ((iI == _idx) ? 0 : 1);
			
			if(iI == _idx)
			{
				STDescribe[iI].FontColor = Color.black;
			}
			else
			{
				STDescribe[iI].FontColor = new Color(0.72f, 0.72f, 0.72f, 1);
			}
		}
	}
	
	void ClickMyGroup()
	{
		ShowBtn(0);
		TrMyGroup.gameObject.SetActive(true);
		
		if(!isClickMyGroup)
		{
			isClickMyGroup = true;
			// Builds seven rows, 15 units apart, from y 29 down to y -61. Each row's logo depends
			// on its distance from the current pool.
			for(int iI = 0; iI < 7; iI++)
			{
				GameObject tempUnit = (GameObject)Instantiate(ObjPoolUnit);
				
				tempUnit.transform.parent = TrMyGroup;
				tempUnit.transform.localPosition = new Vector3(-50, 29 - iI * 15, 0);
				tempUnit.GetComponent<CSPoolRewardUnit>().ShowPoolRewardUnit(PublicHolder.Instance.GlobalData.TheAllPoolUnit.AllUnits[iI].Fame, 
						PublicHolder.Instance.GlobalData.TheAllPoolUnit.AllUnits[iI].Coin, iI, (int)PublicHolder.Instance.GlobalData.thePoolType);
			}
			
			int iIndex = (int)PublicHolder.Instance.GlobalData.thePoolType;
			string tempDescribe = string.Empty;
			
			// The first pool, the last pool (PoolKind - 1) and the middle pools each use their own
			// template. The '@' becomes the pool's name, or the fourth template string for middle
			// pools.
			if(iIndex == 0)
			{
				tempDescribe = STPoolDescribe[0];
				tempDescribe = tempDescribe.Replace("@", PublicHolder.Instance.GlobalData.PoolName[0]);
			}
			else if(iIndex == PublicHolder.Instance.GlobalData.PoolKind - 1)
			{
				tempDescribe = STPoolDescribe[2];
				tempDescribe = tempDescribe.Replace("@", PublicHolder.Instance.GlobalData.PoolName[PublicHolder.Instance.GlobalData.PoolKind - 1]);
			}
			else
			{
				tempDescribe = STPoolDescribe[1];
				tempDescribe = tempDescribe.Replace("@", STPoolDescribe[3]);
			}
			
			PoolDescribe.Text = tempDescribe;
			PSPoolLogo.DoAnim(iIndex);
			PSPoolName.DoAnim(iIndex);
		}
		
		// The road is hidden by zero scale rather than deactivation, and ClickPoolRoad's scale
		// reset brings it back.
		if(TrPoolRoad.gameObject.activeInHierarchy)
		{
			TrPoolRoad.localScale = Vector3.zero;
		}
	}
	
	void ClickPoolRoad()
	{
		// This is reached only once medal data is ready, so the waiting text is hidden.
		STWaiting.gameObject.SetActive(false);
		ShowBtn(1);
		TrMyGroup.gameObject.SetActive(false);
		
		if(!TrPoolRoad.gameObject.activeInHierarchy)
		{
			TrPoolRoad.gameObject.SetActive(true);
		}
		TrPoolRoad.localScale = Vector3.one;
		
		if(!isClickPoolRoad)
		{
			isClickPoolRoad = true;
			
			// STPoolNum, STPoolName, STCoins and STFames need at least PoolKind entries, and null
			// coin or fame labels are skipped.
			for(int iI = 0; iI < PublicHolder.Instance.GlobalData.PoolKind; iI++)
			{
				int iCoin = PublicHolder.Instance.GlobalData.TheAllPoolUnit.CoinReward[iI];
				int iFame = PublicHolder.Instance.GlobalData.TheAllPoolUnit.FameReward[iI];
				
				int iMedal = PublicHolder.Instance.GlobalData.TheAllPoolUnit.Medal[iI];
				
				// 显示奖杯
				if(iMedal > 0)
				{
					STPoolNum[iI].Text = "+" + iMedal.ToString();
				}
				else
				{
					STPoolNum[iI].Text = string.Empty;
				}
				
				STPoolName[iI].Text = PublicHolder.Instance.GlobalData.PoolName[iI];
				
				// Applies the same 20% fame bonus as the reward rows: 25 becomes 30, and 13
				// becomes 15 after truncation.
				if(PublicHolder.Instance.GlobalData.Title.Title >= TitleName.ShangRen)
				{
					iFame = (int)(iFame * 1.2f);
				}
				
				if(STCoins[iI] != null)
				{
					STCoins[iI].Text = "+" + iCoin;
				}
				if(STFames[iI] != null)
				{
					STFames[iI].Text = "+" + iFame;
				}
			}
			
			// The flame marks the current pool, like TrSelect does in Start.
			TrFireFlame.parent = STPoolNum[(int)PublicHolder.Instance.GlobalData.thePoolType].transform.parent;
			TrFireFlame.localPosition = new Vector3(-103, 15, -10);
		}
	}
	
	void ClickCloseSelf()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Each pool button has its own handler, for indexes 0 to 7.
	/// </summary>
	void ClickPoolSingle0()
	{
		ShowSinglePool(0);
	}
	
	void ClickPoolSingle1()
	{
		ShowSinglePool(1);
	}
	
	void ClickPoolSingle2()
	{
		ShowSinglePool(2);
	}
	
	void ClickPoolSingle3()
	{
		ShowSinglePool(3);
	}
	
	void ClickPoolSingle4()
	{
		ShowSinglePool(4);
	}
	
	void ClickPoolSingle5()
	{
		ShowSinglePool(5);
	}
	
	void ClickPoolSingle6()
	{
		ShowSinglePool(6);
	}
	
	void ClickPoolSingle7()
	{
		ShowSinglePool(7);
	}
	
	void ShowSinglePool(int _idx)
	{
		GameObject tempPoolSingle = (GameObject)Instantiate(ObjPoolSingle);
		tempPoolSingle.GetComponent<CSPoolSingle>().ShowGroup(_idx);
	}
}
