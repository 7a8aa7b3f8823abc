/*
 * A confirm panel that first makes sure the client can reach the server, then fetches the player's
 * weapon list and records entries for weapon 517 in the global list_BanWeaponTemp. ClickConfirm
 * either goes straight to the request or waits for NetStatusChangedEvent. Each network handler
 * unsubscribes itself on entry, so each answer is handled once. The wait circle is shown while a
 * request is out and hidden when its answer comes. The panel destroys itself after the weapon list
 * answer, and OnDestroy drops both subscriptions.
 */
using UnityEngine;
using GameProto;

public class CSUnlockGuangJian : MonoBehaviour {

	public Vector3 vPosOnCamera;
	
	// Use this for initialization
	void Start () {
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
	}
	
	void ClickConfirm()
	{
        // 连接服务器
		if(!PublicHolder.Instance.GlobalData.client.HeartBeat())
		{
            // Removing before adding keeps repeated clicks from subscribing the handler twice.
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetGuanJianFromServer;
            PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent += GetGuanJianFromServer;
			
			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.EnableServer(false);
		}
		else
		{
            GetGuanJianFromServer(true);
		}
	}

    void GetGuanJianFromServer(bool isSuccess)
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetGuanJianFromServer;
        CSCallBackEvent.singleCallBack.isHideWaitCircle = true;

		// A failed connection ends here and leaves the panel open for another confirm.
		if(isSuccess)
		{
            PublicHolder.Instance.NetworkCallback.Callback_GetWeaponList_Event -= WeaponSystemAnswer;
            PublicHolder.Instance.NetworkCallback.Callback_GetWeaponList_Event += WeaponSystemAnswer;

			CSCallBackEvent.singleCallBack.isShowWaitCircle = true;
			PublicHolder.Instance.GlobalData.client.GetWeaponList(PublicHolder.Instance.GlobalData.myId, true);
		}
	}
	
	void WeaponSystemAnswer(bool isSuccess, DataFormat.Table tab)
	{
        PublicHolder.Instance.NetworkCallback.Callback_GetWeaponList_Event -= WeaponSystemAnswer;
		
		CSCallBackEvent.singleCallBack.isHideWaitCircle = true;
		
		if(tab != null)
		{
			Debug.LogWarning(tab.ToString());
		}
		if(isSuccess && tab != null)
		{
			// Row columns read here: 0 instance id, 1 equip role, 2 weapon id, 3 level, 4 exp.
			// Rows whose instance id or weapon id won't parse are skipped, and role, level and exp
			// fall back to 0.
			for(int i = 0; i < tab.Value.Count; i++)
			{
				PlayerWeaponData _playerWeaponData = new PlayerWeaponData();
				
				ulong instId = 0;
				if(!ulong.TryParse(tab.Value[i][0], out instId))
				{
					PublicHolder.Instance.GlobalData.Logger(" inst id is not correct  ", false);
					continue;
				}
				_playerWeaponData.weaponInstId = instId;
				
				uint weaponId = 0;
				if(!uint.TryParse(tab.Value[i][2], out weaponId))
				{
					PublicHolder.Instance.GlobalData.Logger("weapon id is not correct " , false);
					continue;
				}
				if(weaponId == 517)
				{
					// An instance id already in the list is not added again, so repeated fetches
					// add no duplicates.
					BanWeaponTemp item = PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Find(
						obj => obj.instID == instId);
					if(item == null)
					{
						uint equipRole = 0;
						
						if(!uint.TryParse(tab.Value[i][1], out equipRole))
						{
							equipRole = 0;
						}
						_playerWeaponData.equipRole = equipRole;
						
						_playerWeaponData.weaponId = weaponId;
						uint _lv = 0;
						if(!uint.TryParse(tab.Value[i][3], out _lv))
						{
							_lv = 0;
						}
						_playerWeaponData.weaponLv = _lv;
						uint _exp = 0;
						if(!uint.TryParse(tab.Value[i][4], out _exp))
						{
							_exp = 0;
						}
						_playerWeaponData.weaponExp = _exp;
						PublicHolder.Instance.GlobalData.list_BanWeaponTemp.Add(
							new BanWeaponTemp(_playerWeaponData));
					}
				}
			}
		}
		
		// Runs on failure too, so the panel closes once the list answer arrives.
		Destroy(gameObject);
	}

    void OnDestroy()
    {
        PublicHolder.Instance.NetworkCallback.NetStatusChangedEvent -= GetGuanJianFromServer;
        PublicHolder.Instance.NetworkCallback.Callback_GetWeaponList_Event -= WeaponSystemAnswer;
    }
}
