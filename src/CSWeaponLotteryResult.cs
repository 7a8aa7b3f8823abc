/*
 * Plays the reveal of a weapon lottery draw: one item under model 1 or 2, or several items under
 * model 3. ShowWeaponLotteryItem destroys the previous reveal's objects, picks which of the three
 * result roots is visible, spawns opening particles and schedules the rest by Invoke, with method
 * names as strings and fixed delays. Each revealed item is also credited to the player: ids above
 * 500 go to BanUIController.AddWeapon as weapons, and other ids go to the treasure store. When the
 * reveal ends, ShowAllBtn asks the lottery interface to show its buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MobileClient;
using GameProto;

public class CSWeaponLotteryResult : MonoBehaviour {

	/// <summary>
	/// Draw mode passed to ShowWeaponLotteryItem; only 1, 2 and 3 start a reveal.
	/// </summary>
	uint model;
	public Transform[] weaponLotteryResult;
	public Transform LotteryResult1;

	public GameObject ObjWeaponLotteryItem;
	GameObject TheWeaponLotteryItem;
	public Transform LotteryBackGround1;
	public Transform[] LotteryBackGround10;
	Item WeaponLotteryItem;		//通用表中的数据
	Weapon weaponTableItem;
	List<WeaponItemData> weaponList = new List<WeaponItemData>();

	WeaponLotteryBox_GouYu weaponJade;
	WeaponLotteryBox_RenBi weaponCoin;
	WeaponTenthProbability weaponTenth;

	/// <summary>
	/// WeaponRank and WeaponLv come from the weapon's Star value, remapped in the switch blocks;
	/// they are set by ShowWeaponLotteryItem and read later by WeaponLotteryResultItem.
	/// </summary>
	int WeaponRank;
	int WeaponLv;
	int WeaponIniLv;

	public Transform TrWeaponLotteryInterface;

	public float InvokeTime;
	/// <summary>
	/// Index into weaponList of the next item to reveal in a multi-item draw; it starts at a random
	/// position and wraps around.
	/// </summary>
	int LoopTimes;
	/// <summary>
	/// Number of items already revealed in a multi-item draw; it also selects the
	/// LotteryBackGround10 slot.
	/// </summary>
	int RealShowTimes;

	TableManager tableMgr;
	ItemTable itemtable;
	WeaponTable weaponTable;
	WeaponLotteryBox_GouYuTable weaponJadeTable;
	WeaponLotteryBox_RenBiTable weaponCoinTable;
	WeaponTenthProbabilityTable weaponTenthTable;

	public GameObject LotteryParticle;
	GameObject TheLotteryParticle;
	List<GameObject> listWepItem = new List<GameObject>();
	List<GameObject> listParItem = new List<GameObject>();
	/// <summary>
	/// Z rotation of the next flying particle: it starts at 54 and drops by 36 per reveal, giving
	/// 54, 18, -18 and so on.
	/// </summary>
	Vector3 particleAngle = new Vector3(0, 0, 0 + 54);
	public Transform TrGold;
	public Transform TrGold10;
	public GameObject LotteryOpenBackParticle;
	GameObject TheLotteryOpenBackParticle;
	public GameObject LotteryOpenFrontParticle;
	GameObject TheLotteryOpenFrontParticle;
	public Transform ChestOpen;
	public Transform TrChestFinalPos;

	public GameObject goodWeaponEffect;
	public GameObject excellentWeaponEffect;
	public GameObject goodWeaponEffect_L;
	public GameObject excellentWeaponEffect_L;
	GameObject theWeaponEffect;
	List<GameObject> WeaponEffectList = new List<GameObject>();
	public Transform TrGoldParent;

	/// <summary>
	/// The tables are cached here, so ShowWeaponLotteryItem can only run after Awake.
	/// </summary>
	void Awake() {
		tableMgr = SystemEnv.GetInstance().GetManager<TableManager>();
		itemtable = tableMgr.GetTable<ItemTable>();
		weaponTable = tableMgr.GetTable<WeaponTable>();
		weaponJadeTable = tableMgr.GetTable<WeaponLotteryBox_GouYuTable>();
		weaponCoinTable = tableMgr.GetTable<WeaponLotteryBox_RenBiTable>();
		weaponTenthTable = tableMgr.GetTable<WeaponTenthProbabilityTable>();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowWeaponLotteryItem(List<WeaponItemData> _weaponList, uint _model) {
		if (TheWeaponLotteryItem != null) {
			Destroy(TheWeaponLotteryItem);
		}
		if (TheLotteryParticle != null) {
			Destroy(TheLotteryParticle);
		}
		if (theWeaponEffect != null) {
			Destroy(theWeaponEffect);
		}
		weaponList = _weaponList;
		model = _model;
		// A one-item list starts a reveal only for models 1 and 2, and a longer list only for
		// model 3; an empty list or any other mix just destroys the previous objects.
		if (weaponList.Count == 1) {
			WeaponLotteryItem = itemtable.GetRecordByKey(weaponList[0].cfgId);		//通用表中的数据
			WeaponRank = 0;
			WeaponLv = 0;
			// Ids above 500 are weapons. Stars 5–9 fold into rank 4 or 5 plus a level; for
			// example, Star 6 gives rank 4 with level 2, and Star 8 gives rank 5 with level 1.
			// Stars up to 4 keep rank equal to star with level 0.
			if (weaponList[0].cfgId > 500) {
				weaponTableItem = weaponTable.GetRecordByKey(weaponList[0].cfgId);
				WeaponRank = weaponTableItem.Star;
				switch (WeaponRank) {
					case 5: WeaponRank = 4; WeaponLv = 1; break;
					case 6: WeaponRank = 4; WeaponLv = 2; break;
					case 7: WeaponRank = 5; WeaponLv = 0; break;
					case 8: WeaponRank = 5; WeaponLv = 1; break;
					case 9: WeaponRank = 5; WeaponLv = 2; break;
					default: break;
				}
			}
			
			if (model == 1) {
				WeaponIniLv = (int)weaponList[0].level;
				weaponLotteryResult[0].localScale = new Vector3(1, 1, 1);
				weaponLotteryResult[0].localPosition = new Vector3(0, 0, 0);
				weaponLotteryResult[1].localScale = new Vector3(0, 0, 0);
				weaponLotteryResult[2].localScale = new Vector3(0, 0, 0);
				LotteryBackGround1.localScale = new Vector3(1, 1, 1);

				weaponLotteryResult[0].animation.Play();

				if (TheLotteryOpenBackParticle != null) {
					Destroy(TheLotteryOpenBackParticle);
				}
				TheLotteryOpenBackParticle = (GameObject)Instantiate(LotteryOpenBackParticle);
				TheLotteryOpenBackParticle.transform.parent = weaponLotteryResult[0];
				TheLotteryOpenBackParticle.transform.localPosition = new Vector3(0, 0, -5);
				if (TheLotteryOpenFrontParticle != null) {
					Destroy(TheLotteryOpenFrontParticle);
				}
				TheLotteryOpenFrontParticle = (GameObject)Instantiate(LotteryOpenFrontParticle);
				TheLotteryOpenFrontParticle.transform.parent = weaponLotteryResult[0];
				TheLotteryOpenFrontParticle.transform.localPosition = new Vector3(0, 7, -5);
				// Timeline: opening sound at 1 s, chest move at 2 s, item spawned at 2.3 s and
				// buttons at 3 s.
				Invoke("PlayGiftBoxSmall", 1f);

				Invoke("showWeaponLotteryResult1", 2f);
			} else if (model == 2) {
				WeaponIniLv = (int)weaponList[0].level;
				weaponLotteryResult[1].localScale = new Vector3(1.2f, 1.2f, 1.2f);
				weaponLotteryResult[1].localPosition = new Vector3(0, 0, 0);
				weaponLotteryResult[0].localScale = new Vector3(0, 0, 0);
				weaponLotteryResult[2].localScale = new Vector3(0, 0, 0);
				LotteryBackGround1.localScale = new Vector3(1, 1, 1);

				TrGoldParent.animation.Play();

				if (TheLotteryOpenBackParticle != null) {
					Destroy(TheLotteryOpenBackParticle);
				}
				TheLotteryOpenBackParticle = (GameObject)Instantiate(LotteryOpenBackParticle);
				TheLotteryOpenBackParticle.transform.parent = weaponLotteryResult[1];
				TheLotteryOpenBackParticle.transform.localPosition = new Vector3(0, 0, -5);
				if (TheLotteryOpenFrontParticle != null) {
					Destroy(TheLotteryOpenFrontParticle);
				}
				TheLotteryOpenFrontParticle = (GameObject)Instantiate(LotteryOpenFrontParticle);
				TheLotteryOpenFrontParticle.transform.parent = weaponLotteryResult[1];
				TheLotteryOpenFrontParticle.transform.localPosition = new Vector3(0, 7, -5);
				// Model 2 shows root 1 at scale 1.2 and plays the gold animation and a different
				// opening sound; the rest of the timeline matches model 1.
				Invoke("PlayGiftBoxBig", 1f);

				Invoke("showWeaponLotteryResult1", 2f);
			}
		} else if (weaponList.Count > 1 && model == 3) {
			// Objects from the previous multi-item draw are destroyed before the lists are
			// cleared, so no spawned object is left without a reference.
			if (listWepItem.Count > 0) {
				foreach (GameObject item in listWepItem) {
					if (item != null) {
						Destroy(item);
					}
				}
			}
			if (listParItem.Count > 0) {
				foreach (GameObject item in listParItem) {
					if (item != null) {
						Destroy(item);
					}
				}
			}
			if (WeaponEffectList.Count > 0) {
				foreach (GameObject item in WeaponEffectList) {
					if (item != null) {
						Destroy(item);
					}
				}
			}
			listWepItem.Clear();
			listParItem.Clear();
			WeaponEffectList.Clear();

			weaponLotteryResult[2].localScale = new Vector3(1, 1, 1);
			weaponLotteryResult[1].localScale = new Vector3(0, 0, 0);
			weaponLotteryResult[0].localScale = new Vector3(0, 0, 0);
			LotteryBackGround1.localScale = new Vector3(0, 0, 0);
			// Random.Range with ints excludes the maximum, so the start lies in 0 to Count-1. For
			// example, 10 items starting at 7 reveal in the order 7, 8, 9, 0, …, 6.
			LoopTimes = UnityEngine.Random.Range(0, weaponList.Count);
			RealShowTimes = 0;

			Invoke("PlayGiftBoxBig", 1f);
			// The first reveal runs at 1.1 s; each later one is chained from
			// showWeaponLotteryResult10 itself.
			Invoke("showWeaponLotteryResult10", 1.1f);

			TrGold10.animation.Play();
			TrGold.animation.Play();

			if (TheLotteryOpenBackParticle != null) {
				Destroy(TheLotteryOpenBackParticle);
			}
			TheLotteryOpenBackParticle = (GameObject)Instantiate(LotteryOpenBackParticle);
			TheLotteryOpenBackParticle.transform.parent = ChestOpen;
			TheLotteryOpenBackParticle.transform.localPosition = new Vector3(0, 0, -5);
			if (TheLotteryOpenFrontParticle != null) {
				Destroy(TheLotteryOpenFrontParticle);
			}
			TheLotteryOpenFrontParticle = (GameObject)Instantiate(LotteryOpenFrontParticle);
			TheLotteryOpenFrontParticle.transform.parent = ChestOpen;
			TheLotteryOpenFrontParticle.transform.localPosition = new Vector3(-8, -9, -5);
		}
	}

	/// <summary>
	/// Reveals one item per call and re-invokes itself after InvokeTime until RealShowTimes reaches
	/// the list size, then shows the buttons after 1 s. LotteryBackGround10 must have at least as
	/// many slots as there are items.
	/// </summary>
	void showWeaponLotteryResult10() {
		if (RealShowTimes < weaponList.Count) {
			TheLotteryParticle = (GameObject)Instantiate(LotteryParticle);
			listParItem.Add(TheLotteryParticle);
			TheLotteryParticle.transform.parent = weaponLotteryResult[2];
			// The particle starts 15 units above the gold chest and glides to the slot over 0.5 s.
			TheLotteryParticle.transform.localPosition = TrGold10.localPosition + new Vector3(0, 15, -10);
			TheLotteryParticle.transform.localEulerAngles = particleAngle;
			iTween.MoveTo(TheLotteryParticle, iTween.Hash("position", LotteryBackGround10[RealShowTimes].localPosition, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
			particleAngle -= new Vector3(0, 0, 36);

			Debug.Log("the cfgId is " + weaponList[LoopTimes].cfgId);
			WeaponLotteryItem = itemtable.GetRecordByKey(weaponList[LoopTimes].cfgId);		//通用表中的数据
			if (LoopTimes == weaponList.Count - 1) {
				WeaponIniLv = (int)weaponList[LoopTimes].level;
			} else {
				WeaponIniLv = (int)weaponList[LoopTimes].level;
			}
			TheWeaponLotteryItem = (GameObject)GameObject.Instantiate(ObjWeaponLotteryItem);
			listWepItem.Add(TheWeaponLotteryItem);
			TheWeaponLotteryItem.transform.parent = LotteryBackGround10[RealShowTimes];
			TheWeaponLotteryItem.transform.localPosition = new Vector3(0, 0, -2);
			if (weaponList[LoopTimes].cfgId > 500) {
				weaponTableItem = weaponTable.GetRecordByKey(weaponList[LoopTimes].cfgId);
				WeaponRank = weaponTableItem.Star;
				WeaponLv = 0;
				switch (WeaponRank) {
					case 5: WeaponRank = 4; WeaponLv = 1; break;
					case 6: WeaponRank = 4; WeaponLv = 2; break;
					case 7: WeaponRank = 5; WeaponLv = 0; break;
					case 8: WeaponRank = 5; WeaponLv = 1; break;
					case 9: WeaponRank = 5; WeaponLv = 2; break;
					default: break;
				}

				// Rank 5 gets the excellent effect and the epic sound, rank 4 gets the good effect
				// and the normal sound, and lower ranks get neither.
				if (WeaponRank == 5) {		//传说
					theWeaponEffect = (GameObject)Instantiate(excellentWeaponEffect);
					theWeaponEffect.transform.parent = LotteryBackGround10[RealShowTimes];
					theWeaponEffect.transform.localPosition = new Vector3(0, 0, 0);
					WeaponEffectList.Add(theWeaponEffect);
					Invoke("PlayGiftEpic", 0.5f);
				} else if (WeaponRank == 4) {
					theWeaponEffect = (GameObject)Instantiate(goodWeaponEffect);
					theWeaponEffect.transform.parent = LotteryBackGround10[RealShowTimes];
					theWeaponEffect.transform.localPosition = new Vector3(0, 0, 0);
					WeaponEffectList.Add(theWeaponEffect);
					Invoke("PlayGiftNormal", 0.5f);
				}
				TheWeaponLotteryItem.GetComponent<CSWeaponLotteryItem>().showWeaponItemDetail(WeaponLotteryItem.PictrueID, WeaponLotteryItem.NamePictrue, WeaponLv, WeaponRank, 2, WeaponIniLv);
				// The weapon is credited as it is revealed, using its instance id, config id and
				// level.
				BanUIController.Instance.AddWeapon(weaponList[LoopTimes].InstId, (int)weaponList[LoopTimes].cfgId, WeaponIniLv);
			} else {
				TheWeaponLotteryItem.GetComponent<CSWeaponLotteryItem>().showHammerItemDetail(WeaponLotteryItem.PictrueID, WeaponLotteryItem.NamePictrue, (int)weaponList[LoopTimes].Count, 2);
				// For non-weapons the config id is cast directly to a TreasureName, and Count is
				// added to that treasure.
				PublicHolder.Instance.GlobalData.Treasure.AddTreasure((TreasureName)((int)weaponList[LoopTimes].cfgId), (int)weaponList[LoopTimes].Count);
			}

			LoopTimes ++;
			if (LoopTimes > weaponList.Count - 1) {
				LoopTimes = 0;
			}

			RealShowTimes ++;
			Invoke("showWeaponLotteryResult10", InvokeTime);
		} else {
			Invoke("ShowAllBtn", 1f);
		}
	}

	/// <summary>
	/// Moves roots 0 and 1 to the final chest position over 0.5 s, even though only one of them is
	/// visible; the item appears at 0.3 s and the buttons at 1 s.
	/// </summary>
	void showWeaponLotteryResult1() {
		iTween.MoveTo(weaponLotteryResult[1].gameObject, iTween.Hash("position", TrChestFinalPos.localPosition, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveTo(weaponLotteryResult[0].gameObject, iTween.Hash("position", TrChestFinalPos.localPosition, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
		Invoke("WeaponLotteryResultItem", 0.3f);
		Invoke("ShowAllBtn", 1f);
	}

	/// <summary>
	/// Relies on WeaponLotteryItem, WeaponRank, WeaponLv and WeaponIniLv as left by
	/// ShowWeaponLotteryItem for the single item at index 0.
	/// </summary>
	void WeaponLotteryResultItem() {
		TheLotteryParticle = (GameObject)Instantiate(LotteryParticle);
		TheLotteryParticle.transform.parent = LotteryResult1;
		TheLotteryParticle.transform.localPosition = weaponLotteryResult[0].localPosition + new Vector3(0, 5, -10);
		TheLotteryParticle.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		iTween.MoveTo(TheLotteryParticle, iTween.Hash("position", LotteryBackGround1.localPosition, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));

		TheWeaponLotteryItem = (GameObject)GameObject.Instantiate(ObjWeaponLotteryItem);
		TheWeaponLotteryItem.transform.parent = LotteryBackGround1;
		TheWeaponLotteryItem.transform.localPosition = new Vector3(0, 0, -1);
		if (WeaponRank == 5) {		//传说级
			theWeaponEffect = (GameObject)Instantiate(excellentWeaponEffect_L);
			theWeaponEffect.transform.parent = LotteryBackGround1;
			theWeaponEffect.transform.localPosition = new Vector3(0, 0, 0);
			Invoke("PlayGiftEpic", 0.5f);
		} else if (WeaponRank == 4) {
			theWeaponEffect = (GameObject)Instantiate(goodWeaponEffect_L);
			theWeaponEffect.transform.parent = LotteryBackGround1;
			theWeaponEffect.transform.localPosition = new Vector3(0, 0, 0);
			Invoke("PlayGiftNormal", 0.5f);
		}
		// Ids 202–205 are not above 500, so WeaponRank stays 0 for them, and this branch is the
		// only one that spawns an effect for them.
		if (weaponList[0].cfgId == 202 || weaponList[0].cfgId == 203 || weaponList[0].cfgId == 204 || weaponList[0].cfgId == 205) {		//不是抽到武器，为：400、封印之尸、勾玉、竹简
			theWeaponEffect = (GameObject)Instantiate(goodWeaponEffect_L);
			theWeaponEffect.transform.parent = LotteryBackGround1;
			theWeaponEffect.transform.localPosition = new Vector3(0, 0, 0);
			Invoke("PlayGiftNormal", 0.5f);
		}

		if (weaponList[0].cfgId > 500) {
			TheWeaponLotteryItem.GetComponent<CSWeaponLotteryItem>().showWeaponItemDetail(WeaponLotteryItem.PictrueID, WeaponLotteryItem.NamePictrue, WeaponLv, WeaponRank, 1, WeaponIniLv);
			BanUIController.Instance.AddWeapon(weaponList[0].InstId, (int)weaponList[0].cfgId, WeaponIniLv);
		} else {
			TheWeaponLotteryItem.GetComponent<CSWeaponLotteryItem>().showHammerItemDetail(WeaponLotteryItem.PictrueID, WeaponLotteryItem.NamePictrue, (int)weaponList[0].Count, 1);
			PublicHolder.Instance.GlobalData.Treasure.AddTreasure((TreasureName)((int)weaponList[0].cfgId), (int)weaponList[0].Count);
		}
	}

	/// <summary>
	/// Removes the reveal objects and hides the panel; the lists keep their destroyed entries until
	/// the next multi-item draw clears them.
	/// </summary>
	void ClickConfirmBtn() {
		if (listWepItem.Count > 0) {
			foreach (GameObject item in listWepItem) {
				if (item != null) {
					Destroy(item);
				}
			}
		}
		if (listParItem.Count > 0) {
			foreach (GameObject item in listParItem) {
				if (item != null) {
					Destroy(item);
				}
			}
		}
		if (TheWeaponLotteryItem != null) {
			Destroy(TheWeaponLotteryItem);
		}
		if (TheLotteryParticle != null) {
			Destroy(TheLotteryParticle);
		}
		if (theWeaponEffect != null) {
			Destroy(theWeaponEffect);
		}

		if (gameObject != null) {
			gameObject.SetActive(false);
		}
	}

	void ClickOnceMoreBtn() {
		if (TheLotteryParticle != null) {
			Destroy(TheLotteryParticle);
		}
		if (theWeaponEffect != null) {
			Destroy(theWeaponEffect);
		}

		TrWeaponLotteryInterface.GetComponent<CSWeaponLotteryInterface>().ClickOnceMoreBtn ();
	}

	void ShowAllBtn() {
		TrWeaponLotteryInterface.GetComponent<CSWeaponLotteryInterface>().showBtn();
	}

	/// <summary>
	/// These wrappers exist so that sounds can be scheduled by name through Invoke with a delay.
	/// </summary>
	void PlayGiftBoxSmall() {
		CSAudioControl.singleAudio.PlayGiftBoxSmall();
	}

	void PlayGiftBoxBig() {
		CSAudioControl.singleAudio.PlayGiftBoxBig();
	}

	void PlayGiftNormal() {
		CSAudioControl.singleAudio.PlayGiftNormal();
	}

	void PlayGiftEpic() {
		CSAudioControl.singleAudio.PlayGiftEpic();
	}

	void itweentest() {
		if (LoopTimes < 10) {
			TheLotteryParticle = (GameObject)Instantiate(LotteryParticle);
			TheLotteryParticle.transform.parent = weaponLotteryResult[2];
			TheLotteryParticle.transform.localPosition = TrGold.localPosition;
			TheLotteryParticle.transform.localEulerAngles = particleAngle;
			iTween.MoveTo(TheLotteryParticle, iTween.Hash("position", LotteryBackGround10[LoopTimes].localPosition, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
			Invoke("itweentest", 0.3f);
			Debug.Log(LoopTimes);
			particleAngle -= new Vector3(0, 0, 36);
			LoopTimes ++;
		}
	}

	void OnEnable() {
		CSNinja.singleNinja.isSyncTimeGift = true;
	}
}
