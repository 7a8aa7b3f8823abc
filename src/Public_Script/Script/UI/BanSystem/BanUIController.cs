/*
 * Runs the weapon screens from one controller that is created on first use and kept across scene
 * loads. Each screen (system, upgrade, evolve, dialog, info, evolve effect, lottery) is built from
 * its prefab on first access through a property. Its Destroy method clears the field, so the next
 * access builds a fresh one. Upgrade and evolve requests share the b_Inconnecting flag. A request
 * sets it, checks the link with a heartbeat and, if that fails, waits for a network status event;
 * it then sends the server call, and the answer handler clears the flag, parses the reply table
 * and passes the result to the open screen.
 */
using System.Collections.Generic;
using System.Linq;
using DataFormat;
using ClientProvider;
using GameProto;
using UnityEngine;
public class BanUIController : MonoBehaviour
{
	/// <summary>
	/// Each prefab is set in the inspector and pairs with the private instance below it, which
	/// stays null until the matching property first creates it.
	/// </summary>
	public GameObject prefab_WeaponSystem;
	BanWeaponSystem _banWeaponSystem;
	
	public GameObject prefab_WeaponUpgrade;
	BanWeaponUpgrade _banWeaponUpgrade;
	
	public GameObject prefab_WeaponEvolute;
	BanWeaponEvolute _banWeaponEvolute;
	
	public GameObject prefab_DialogView;
	BanDialogView _banDialogView;
	
	public GameObject prefab_WeaponInfoView;
	BanWeaponInfoView _weaponInfoView;
	
	public GameObject prefab_EvoluteFXView;
	BanEvoluteFXView _evoluteFXView;
	
	public GameObject prefab_lotteryView;
	/// <summary>
	/// Kept as a bare GameObject because no component is taken from the lottery prefab.
	/// </summary>
	GameObject _lotteryView;
	
	public enum PreviousState
	{
		System,
		Upgrade,
		Evolute,
	}
	
	/// <summary>
	/// Written by ComeLotteryView and read by DestroyLotteryView to reopen the screen that was
	/// showing before the lottery. The default is System, the first enum member.
	/// </summary>
	public PreviousState previousState;
	public BanWeaponTemp previousWeaponTemp;
	
	/// <summary>
	/// Starts true, so AddWeapon appends templates unless this is changed.
	/// </summary>
	bool b_WeaponReaded = true;
	bool b_MaterialReaded;
	
	/// <summary>
	/// Set while an upgrade or evolve request is in flight so a second request is ignored. It is
	/// cleared by the answer handlers, by a failed reconnect and by ComeWeaponSystem.
	/// </summary>
	public bool b_Inconnecting = false;
	
	/// <summary>
	/// The Instance getter replaces this default with the bank's coins when it creates the
	/// controller. UpdateCoin writes it back to the bank.
	/// </summary>
	public ulong i_Coin=1000000;
	
	public bool b_UseInternet = true;
	
	[HideInInspector]
	public bool b_ReuseCell = true;
	
	private static BanUIController _Instance=null;
	
	public static BanUIController Instance
	{
		get
		{
			// A controller assigned through the setter is reused as is. Otherwise the
			// "Ban/BanUIController" resource is loaded and instantiated, and its coin total is
			// seeded from the bank. Awake does not assign _Instance, so a copy placed in a scene
			// is found only if the setter is used.
			if (_Instance == null) 
			{
				PublicHolder.Instance.GlobalData.Logger(" get ban ui controller ui", false);
				
				_Instance = ((GameObject)BanTools.CreateObject(Resources.Load("Ban/BanUIController"))).GetComponent<BanUIController>();
				_Instance.i_Coin = PublicHolder.Instance.GlobalData.Bank.Coins;
			}
			return _Instance;
		}
		set
		{
			_Instance = value;
		}
	}
	
	void Awake()
	{
		// Keeps the controller, and through it the screen references and saved state, alive across
		// scene changes.
		DontDestroyOnLoad(gameObject);
	}
	
	//system
	public BanWeaponSystem banWeaponSystem
	{
		get
		{
			// A screen destroyed by Unity compares equal to null here, so it is rebuilt from the
			// prefab instead of returned dead.
			if (_banWeaponSystem == null)
			{
				_banWeaponSystem = ((GameObject)BanTools.CreateObject(prefab_WeaponSystem)).GetComponent<BanWeaponSystem>();
			}
			
			return _banWeaponSystem;
		}
	}
	
	public void ComeWeaponSystem(BanWeaponTemp BanWeaponTemp)
	{
		// Opening this screen also unblocks requests, so a request whose answer never came cannot
		// lock the upgrade and evolve buttons for good.
		b_Inconnecting = false;
		
		if (PublicHolder.Instance.GlobalData.isNewWeaponGuide)
		{
			CSNinja.singleNinja.ShowNewWeaponGuide(null, 5);
		}
		
		banWeaponSystem.gameObject.SetActive(true);
		
		// The selection must be set before StartWeapon so the screen starts with it. The debug key
		// in Update passes null.
		banWeaponSystem.selectedWeaponTemp = BanWeaponTemp;
		
		banWeaponSystem.StartWeapon();
	}
	
	//upgrade
	public BanWeaponUpgrade banWeaponUpgrade
	{
		get
		{
			if (_banWeaponUpgrade == null)
			{
				_banWeaponUpgrade = ((GameObject)BanTools.CreateObject(prefab_WeaponUpgrade)).GetComponent<BanWeaponUpgrade>();
			}
			
			return _banWeaponUpgrade;
		}
	}
	
	public void ComeWeaponUpgrade(BanWeaponTemp weaponTemp)
	{
		banWeaponUpgrade.gameObject.SetActive(true);
		banWeaponUpgrade.selectedWeaponTemp = weaponTemp;
		banWeaponUpgrade.StartWeapon();
	}
	
	public void DestroyWeaponUpgrade()
	{
		if(_banWeaponUpgrade!=null)
		{
			Destroy(_banWeaponUpgrade.gameObject);
			_banWeaponUpgrade=null;
		}
	}
	
	//evolute
	public BanWeaponEvolute banWeaponEvolute
	{
		get
		{
			if (_banWeaponEvolute == null)
			{
				_banWeaponEvolute = ((GameObject)BanTools.CreateObject(prefab_WeaponEvolute)).GetComponent<BanWeaponEvolute>();
			}
			
			return _banWeaponEvolute;
		}
	}
	
	public void ComeWeaponEvolute(BanWeaponTemp weaponTemp)
	{
		banWeaponEvolute.gameObject.SetActive(true);
		banWeaponEvolute.selectedWeaponTemp=weaponTemp;
		banWeaponEvolute.StartWeapon();
	}
	
	public void DestroyWeaponEvolute()
	{
		if(_banWeaponEvolute!=null)
		{
			Destroy(_banWeaponEvolute.gameObject);
			_banWeaponEvolute=null;
		}
	}
	
	//dialogview
	public BanDialogView banDialogView
	{
		get
		{
			if (_banDialogView == null)
			{
				_banDialogView = ((GameObject)BanTools.CreateObject(prefab_DialogView)).GetComponent<BanDialogView>();
			}
			
			return _banDialogView;
		}
	}
	
	public void ComeDialogView(string str,BanDialogView.YesDelegate func1)
	{
		// The overload with only a yes handler calls SetMode(true). The overload with yes and no
		// handlers calls SetMode(false).
		banDialogView.SetMode(true);
		
		banDialogView.Read(str);
		
		// Removing before adding means the same handler passed again is attached once. Differing
		// handlers from earlier calls stay attached to the same dialog.
		banDialogView.myYesDelegate-=func1;
		banDialogView.myYesDelegate+=func1;
	}
	
	public void ComeDialogView(string str,BanDialogView.YesDelegate func1,BanDialogView.NoDelegate func2)
	{
		banDialogView.SetMode(false);
		
		banDialogView.Read(str);
		
		banDialogView.myYesDelegate-=func1;
		banDialogView.myYesDelegate+=func1;
		
		banDialogView.myNoDelegate-=func2;
		banDialogView.myNoDelegate+=func2;
	}
	
	public void DestroyDialogView()
	{
		if(_banDialogView!=null)
		{
			Destroy(_banDialogView.gameObject);
			_banDialogView=null;
		}
	}
		
	//infoview
	public BanWeaponInfoView weaponInfoView
	{
		get
		{
			if(_weaponInfoView==null)
			{
				_weaponInfoView=((GameObject)BanTools.CreateObject(prefab_WeaponInfoView)).GetComponent<BanWeaponInfoView>();
			}
			
			return _weaponInfoView;
		}
	}
	
	public void ComeWeaponInfoView(int weaponID)
	{
		weaponInfoView.Read(weaponID);
	}
	
	public void ComeWeaponInfoView(BanWeapon weapon)
	{
		weaponInfoView.Read(weapon);
	}
	
	public void DestroyWeaponInfoView()
	{
		if(_weaponInfoView!=null)
		{
			Destroy(_weaponInfoView.gameObject);
			_weaponInfoView=null;
		}
	}
	//evolute FX view
	public BanEvoluteFXView evoluteFXView
	{
		get
		{
			if(_evoluteFXView==null)
			{
				_evoluteFXView=((GameObject)BanTools.CreateObject(prefab_EvoluteFXView)).GetComponent<BanEvoluteFXView>();
			}
			
			return _evoluteFXView;
		}
	}
	
	public void ComeEvoluteFXView(BanWeapon weapon,BanEvoluteFXView.YesDelegate func1)
	{
		// The effect view is given the weapon's evolve target ID, not its current ID.
		evoluteFXView.Read(weapon.targetWeaponID);
		
		evoluteFXView.myYesDelegate-=func1;
		evoluteFXView.myYesDelegate+=func1;
	}
	
	
	public void DestroyEvoluteFXView()
	{
		if(_evoluteFXView!=null)
		{
			Destroy(_evoluteFXView.gameObject);
			_evoluteFXView=null;
		}
	}
	//lottery View
	public GameObject lotteryView
	{
		get
		{
			if(_lotteryView==null)
			{
				_lotteryView=((GameObject)BanTools.CreateObject(prefab_lotteryView));
			}
			
			return _lotteryView;
		}
	}
	
	public void ComeLotteryView(BanWeaponTemp selectedWeaponTemp)
	{
		previousWeaponTemp=selectedWeaponTemp;
		
		// Checks system, upgrade, then evolve, and the first active screen wins. If none is
		// active, previousState keeps whatever it held from before.
		if(_banWeaponSystem!=null && _banWeaponSystem.gameObject.activeSelf==true)
		{
			previousState=PreviousState.System;
		}
		else if(_banWeaponUpgrade!=null && _banWeaponUpgrade.gameObject.activeSelf==true)
		{
			previousState=PreviousState.Upgrade;
		}
		else if(_banWeaponEvolute!=null && _banWeaponEvolute.gameObject.activeSelf==true)
		{
			previousState=PreviousState.Evolute;
		}
		
		PublicHolder.Instance.GlobalData.Logger("state:"+previousState.ToString(), false);
		
		lotteryView.SetActive(true);
	}
	
	public void DestroyLotteryView()
	{
		if(_lotteryView!=null)
		{
			Destroy(_lotteryView);
			_lotteryView=null;
		}
		
		// After the lottery closes, the saved screen is reopened with the saved template.
		// previousState always holds one of the three members, so one screen always reopens.
		switch(previousState)
		{
		case PreviousState.System:
			ComeWeaponSystem(previousWeaponTemp);
			break;
		case PreviousState.Upgrade:
			ComeWeaponUpgrade(previousWeaponTemp);
			break;
		case PreviousState.Evolute:
			ComeWeaponEvolute(previousWeaponTemp);
			break;
		}
			
	}
	
	//** logic fuction
	public List<BanWeaponTemp> list_BanWeaponTemp
	{
		get
		{
			// The list lives in global data, so AddWeapon and RemoveWeaponAfterEvolute change the
			// list that every screen reads.
			return PublicHolder.Instance.GlobalData.list_BanWeaponTemp;
		}
	}
	
	public bool IsMaterialReaded()
	{
		// Always sets the flag and returns true.
		b_MaterialReaded=true;
		
		return b_MaterialReaded;
	}
	
	public void UpdateCoin()
	{
		
		// When b_UseInternet is false, the bank keeps its value and i_Coin is not pushed.
		if(b_UseInternet)
		{
			PublicHolder.Instance.GlobalData.Bank.ResetCoin(i_Coin.ToString(),true);
			
			PublicHolder.Instance.GlobalData.Logger("UpdateCoin:"+i_Coin.ToString(),false);
		}
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		// Debug shortcut: the O key opens the system screen with no selected weapon.
		if(Input.GetKeyDown(KeyCode.O))
		{
			ComeWeaponSystem(null);
		}
	}
	
	/// <summary>
	/// MyYes and MyNo only write a log line, usable as dialog handlers.
	/// </summary>
	void MyYes()
	{
		PublicHolder.Instance.GlobalData.Logger("MyYes",false);
	}
	
	void MyNo()
	{
		PublicHolder.Instance.GlobalData.Logger("MyNo",false);
	}
	
	
	#region***********变压 强化武器
	//** 强化请求
	public void WeaponUpgradeRequest()
	{
		if(b_Inconnecting!=true)
		{
			b_Inconnecting=true;
			
			// On a failed heartbeat, queued packets are dropped, the wait circle shows and the
			// server is switched off. The request then resumes in WeaponUpgradeRequestBool when
			// the network status event fires, and b_Inconnecting stays true until then.
			bool result = PublicHolder.Instance.GlobalData.client.HeartBeat();
	        if (result == false)
	        {
	            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= WeaponUpgradeRequestBool;
	            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += WeaponUpgradeRequestBool;
	            PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
	            CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
	            PublicHolder.Instance.GlobalData.EnableServer(false);
	            return;
	        }
	        WeaponUpgradeRequestBool(true);
		}
		
	}

        void WeaponUpgradeRequestBool(bool isSuccess)
        {
            // Hides the wait circle and unsubscribes itself, so one status change triggers at most
            // one send.
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= WeaponUpgradeRequestBool;

            if (isSuccess)
            {
                // Reads the selection and materials from the upgrade screen. If that screen was
                // destroyed, the getter builds a new one with no selection.
                uint weaponId =(uint) banWeaponUpgrade.selectedWeaponTemp.id;
                uint roleId = PublicHolder.Instance.GlobalData.myId;
                ulong weaponInstId = banWeaponUpgrade.selectedWeaponTemp.instID;



                List<MaterialData> list = new List<MaterialData>();

                // There is one type code per material slot, and unused slots stay 0. list_Material
                // must hold at most five entries, or writing _type[5] throws.
                byte[] _type = new byte[5];

                for (int i = 0; i < banWeaponUpgrade.list_Material.Count; i++)
                {
                    BanWeapon banWeapon = banWeaponUpgrade.list_Material[i];

                    MaterialData tempData = new MaterialData();

                    tempData = new MaterialData();

                    // Treasure materials send type 2 and their template id. Weapons send type 1
                    // and their instance id; weaponId and weaponLv only reach the logged list.
                    // Example: a treasure with id 7, then a weapon with instance id 900, gives
                    // types {2,1,0,0,0} and ids {7,900,0,0,0}.
                    if (BanTools.IsMaterial(banWeapon.weaponID))
                    {
                        _type[i] = 2; // TYPE_TREASURE = 2   武器类型  TYPE_WEAPON = 1 
                        tempData.id = (ulong)banWeapon.banWeaponTemp.id;
                    }
                    else
                    {
                        _type[i] = 1;
                        tempData.id = banWeapon.banWeaponTemp.instID;
                        tempData.weaponId = (uint)banWeapon.weaponID;
                        tempData.weaponLv = (uint)banWeapon.curLevel;
                    }
                    list.Add(tempData);
                }

                // The first five ids are unpacked into separate values for the server call, which
                // takes fixed slots. Missing slots stay 0.
                ulong id0 = 0;
                ulong id1 = 0;
                ulong id2 = 0;
                ulong id3 = 0;
                ulong id4 = 0;

                for (int i = 0; i < list.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            id0 = list[i].id;
                            break;
                        case 1:
                            id1 = list[i].id;
                            break;
                        case 2:
                            id2 = list[i].id;
                            break;
                        case 3:
                            id3 = list[i].id;
                            break;
                        case 4:
                            id4 = list[i].id;
                            break;
                    }
                }

                PublicHolder.Instance.GlobalData.Logger("---------Request---------:" + weaponId
                    + " roleId:" + roleId
                    + " weaponInstId:" + weaponInstId
                    + " list:" + BanTools.Serialize(list), false);

                // Removing before adding keeps the answer handler attached once across repeated
                // requests.
                PublicHolder.Instance.NetworkCallback.Callback_StrengthenWeapon_Event -= this.WeaponUpgradeAnswer;
                PublicHolder.Instance.NetworkCallback.Callback_StrengthenWeapon_Event += this.WeaponUpgradeAnswer;

                CSCallBackEvent.singleCallBack.isShowWaitCircle = true;

                // Sends the role, the main weapon's instance id and five type and id pairs in slot
                // order.
                PublicHolder.Instance.GlobalData.client.StrengthenWeapon(roleId, weaponInstId,
                    _type[0], id0,
                    _type[1], id1,
                    _type[2], id2,
                    _type[3], id3,
                    _type[4], id4, true);
            }
            else
            {
                // A reconnect that failed releases the flag so the player can try again.
                b_Inconnecting = false;
            }
        }

        void WeaponUpgradeAnswer(bool isSuccess, Table tab)
        {
            // Hides the wait circle, unsubscribes and clears the flag before the table is checked,
            // so a null or failed reply still unblocks requests.
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

            PublicHolder.Instance.NetworkCallback.Callback_StrengthenWeapon_Event -= this.WeaponUpgradeAnswer;

            b_Inconnecting = false; //接受结果以后重置为可以发送请求状态

            if (tab != null)
            {
                Debug.LogWarning(tab.ToString());
            }

            if (isSuccess && tab != null)
            {
                int result = -1;
                // Row 0 holds the result code in column 0. A code that fails to parse becomes -1
                // and is treated as a failure.
                if (!int.TryParse(tab.Value[0][0], out result))
                {
                    result = -1;
                }

                if (result == 0) //result == 0 说明成功
                {
                    // On success, column 1 is the coin total given to the bank as a string.
                    // Columns 2 to 5 are the instance id, weapon id, level and exp, and each falls
                    // back to 0 if it fails to parse.
                    PublicHolder.Instance.GlobalData.Bank.ResetCoin(tab.Value[0][1], true);                 //设置游戏币

                    WeaponStrengthenAck weaponStrengthenAck = new WeaponStrengthenAck();

                    ulong weaponInstId = 0;
                    if (!ulong.TryParse(tab.Value[0][2], out weaponInstId))
                    {
                        weaponInstId = 0;
                    }
                    uint weaponId = 0;
                    if (!uint.TryParse(tab.Value[0][3], out weaponId))
                    {
                        weaponId = 0;
                    }
                    uint weaponLv = 0;
                    if (!uint.TryParse(tab.Value[0][4], out weaponLv))
                    {
                        weaponLv = 0;
                    }
                    uint exp = 0;
                    if (!uint.TryParse(tab.Value[0][5], out exp))
                    {
                        exp = 0;
                    }
                    weaponStrengthenAck.weaponInstId = weaponInstId;
                    weaponStrengthenAck.weaponLv = weaponLv;
                    weaponStrengthenAck.weaponId = weaponId;
                    weaponStrengthenAck.exp = exp;

                    // The upgrade screen applies the server's result from the ack.
                    banWeaponUpgrade.DoUpgrade(weaponStrengthenAck);
                }
                else
                {
                    // Any nonzero code shows string 17 followed by the code. For example, code 3
                    // shows that text with "3" appended.
                    CSReceiveRewardDialog.Instance.ShowReceivedWord(BanStringController.Instance.GetString(17) + result.ToString(), 2);
                }
            }
        }
	#endregion
	
	#region***********变压 进化武器
	//** 进化请求
	public void WeaponEvoluteRequest()
	{
		if(b_Inconnecting!=true)
		{
            // Follows the same heartbeat and reconnect path as WeaponUpgradeRequest, resuming in
            // WeaponEvoluteRequestBool.
            b_Inconnecting = true;
			bool result = PublicHolder.Instance.GlobalData.client.HeartBeat();
            if (result == false)
            {
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= WeaponEvoluteRequestBool;
                PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += WeaponEvoluteRequestBool;
                PublicHolder.Instance.GlobalData.client.ClearAllSendPackages();
                CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
                PublicHolder.Instance.GlobalData.EnableServer(false);
                return;
            }
            WeaponEvoluteRequestBool(true);
		}
		
	}

        void WeaponEvoluteRequestBool(bool isSuccess)
        {
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= WeaponEvoluteRequestBool;

            if (isSuccess)
            {
                uint weaponId = (uint)banWeaponEvolute.selectedWeaponTemp.id;
                uint roleId = PublicHolder.Instance.GlobalData.myId;
                ulong weaponInstId = banWeaponEvolute.selectedWeaponTemp.instID;

                PublicHolder.Instance.NetworkCallback.Callback_EvolveWeapon_Event -= this.WeaponEvoluteAnswer;
                PublicHolder.Instance.NetworkCallback.Callback_EvolveWeapon_Event += this.WeaponEvoluteAnswer;

                // There are three material slots. The loop runs up to the selected weapon's
                // materialCount but fills only slots that have a material. Example: materialCount
                // 2 with one material gives {inst0, 0, 0}.
                ulong[] id = new ulong[3];

                for (int i = 0; i < banWeaponEvolute.selectedWeaponTemp.ToBanWeapon().materialCount; i++)
                {
                    if (i < banWeaponEvolute.list_Material.Count)
                    {
                        id[i] = banWeaponEvolute.list_Material[i].weaponInstID;
                    }
                }

                PublicHolder.Instance.GlobalData.client.EvolveWeapon(roleId, weaponInstId, id[0], id[1], id[2], true);

                // Logged after sending, with the selected weapon's level.
                PublicHolder.Instance.GlobalData.Logger("---------Request--------- level:" + banWeaponEvolute.selectedWeaponTemp.curLevel
                    + "weaponId:" + weaponId
                    + " roleId:" + roleId
                    + " weaponInstId:" + weaponInstId, false);
            }
            else
            {
                b_Inconnecting = false;
            }
        }

        void WeaponEvoluteAnswer(bool isSuccess, Table tab)
        {
            CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

            PublicHolder.Instance.NetworkCallback.Callback_EvolveWeapon_Event -= this.WeaponEvoluteAnswer;

            // Cleared before parsing, as in the upgrade answer.
            b_Inconnecting = false;

            if (tab != null)
            {
                Debug.LogWarning(tab.ToString());
            }

            if (isSuccess && tab != null)
            {
                // A code that fails to parse becomes -5. Any nonzero code ends handling with no
                // message.
                int result = 0;
                if (!int.TryParse(tab.Value[0][0], out result))
                {
                    result = -5;
                }

                //weaponInstId  weaponId   weaponLv  weaponexp   coin     gold  deleteWeapon1  deleteWeapon2  deleteWeapon3

                if (result == 0)
                {
                    ulong weaponInstId = 0;
                    if (!ulong.TryParse(tab.Value[0][1], out weaponInstId))
                    {
                        weaponInstId = 0;
                    }
                    // A missing or zero instance id or weapon id stops handling before the bank
                    // update, the deletions and DoEvolute.
                    if (weaponInstId <= 0)
                        return;
                    uint weaponId = 0;
                    if (!uint.TryParse(tab.Value[0][2], out weaponId))
                    {
                        weaponId = 0;
                    }
                    if (weaponId <= 0)
                        return;
                    byte weaponLv = 0;
                    // Parsed as a byte, and a level that fails to parse becomes 1 rather than 0.
                    if (!byte.TryParse(tab.Value[0][3], out weaponLv))
                    {
                        weaponLv = 1;
                    }

                    uint exp = 0;
                    if (!uint.TryParse(tab.Value[0][4], out exp))
                    {
                        exp = 0;
                    }

                    // Columns 5 and 6 go to the bank as strings, matching the coin and gold
                    // positions in the column comment above.
                    PublicHolder.Instance.GlobalData.Bank.Reset(tab.Value[0][5], tab.Value[0][6], true);

                    ulong del1 = 0;
                    if (!ulong.TryParse(tab.Value[0][7], out del1))
                    {
                        del1 = 0;
                    }
                    ulong del2 = 0;
                    if (!ulong.TryParse(tab.Value[0][8], out del2))
                    {
                        del2 = 0;
                    }
                    ulong del3 = 0;
                    if (!ulong.TryParse(tab.Value[0][9], out del3))
                    {
                        del3 = 0;
                    }

                    // Columns 7 to 9 list the consumed weapons' instance ids, and 0 marks an empty
                    // slot. They are removed before DoEvolute so the screen rebuilds from the
                    // reduced list.
                    if (del1 > 0)
                    {
                        RemoveWeaponAfterEvolute(del1);
                    }
                    if (del2 > 0)
                    {
                        RemoveWeaponAfterEvolute(del2);
                    }
                    if (del3 > 0)
                    {
                        RemoveWeaponAfterEvolute(del3);
                    }

                    banWeaponEvolute.DoEvolute();
                }
            }
        }

        /// <summary>
        /// Removes the first template with a matching instance id. An id not in the list is
        /// ignored.
        /// </summary>
        void RemoveWeaponAfterEvolute(ulong _weaponInstId)
        {
            BanWeaponTemp temp = PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Find(delegate(BanWeaponTemp obj)
                {
                    return obj.instID == _weaponInstId;
                }
                );

            if (temp != null)
            {
                PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Remove(temp);
            }
        }
	#endregion
	
	public void AddWeapon(ulong instID,int weaponID,int weaponLevel)
	{
		// Duplicates are not checked, so the same instance id added twice appears twice in the
		// shared list.
		if(b_WeaponReaded==true)
		{
			PublicHolder.Instance.GlobalData.Logger("add weapon id is "+instID.ToString(),true);
			
			BanWeaponTemp banWeaponTemp=new BanWeaponTemp(weaponID,weaponLevel,instID);
			
			list_BanWeaponTemp.Add(banWeaponTemp);
		}
	}
}
