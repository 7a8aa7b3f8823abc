/*
 * Shows the reward panel for a lottery draw or an exchange, pinned in front of the main camera.
 * ShowLottery and ShowExchangeReword both sort an item ID into one of three picture slots by
 * numeric range and look up its pictures in the item table. A ten-draw instead spawns one reward
 * tile per item in a grid. The share handler opens a share panel and moves this panel's picture
 * and the parent's cat animation aside, saving the picture position so the close handler can put
 * it back. TrParent, stored by either Show call, is the object whose CSLottery cat animation gets
 * moved.
 */
using UnityEngine;
using DataFormat;
using MobileClient;
using System.Collections.Generic;

public class CSLotteryResult : MonoBehaviour {
	public Vector3 vPosOnCamera;
	public Transform TrLotteryItem;     // 大图

	/// <summary>
	/// The three slots are chosen by item ID: index 0 for IDs in (0,300) or above 1000, index 1 for
	/// (400,500), and index 2 for the rest. The name and count arrays use the same indices.
	/// </summary>
	public CSReuseablePicture[] LotteryItem1;
	public CSReuseablePicture[] LotteryItem1Name;
	public CCNumericSprite[] LotteryItem1Count;

	private Item LotteryItem;
	private int ItemCount;
	public GameObject ObjShareFriend;
	public Transform TrAcceptBtn;
	public Transform TrShareBtn;

    public GameObject Obj10LotterReward;

	private Transform TrParent;
	private Vector3 vItemParentPos;

	/// <summary>
	/// Decides whether the share and close handlers move the item picture, and which depth the cat
	/// animation goes back to on close.
	/// </summary>
	public bool isLotteryResult = false;

	// Use this for initialization
	void Start() {
		// Parenting to the camera keeps the panel at vPosOnCamera in view as the camera moves.
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
	}

	// Update is called once per frame
	void Update() {
	}

	public void ShowLottery(List<GameProto.LotteryItemData> _lotteryitemdata,Transform _TrParent,bool is10Lottery) {
        TrParent = _TrParent;
        TableManager InstanceTable = SystemEnv.GetInstance().GetManager<TableManager> ();
        ItemTable item_table = InstanceTable.GetTable<ItemTable>();
        if (is10Lottery == false)
        {
            int LotteryCount = _lotteryitemdata.Count;
            // In single-draw mode only a list of exactly one item is drawn; any other count leaves
            // every slot hidden.
            switch (LotteryCount)
            {
                case 1:
                    TrLotteryItem.gameObject.SetActive(true);
                    // && binds tighter than ||, so this reads (id > 0 && id < 300) || id > 1000.
                    // For example 150 and 1200 land here, 450 takes the next branch, and 350 or
                    // 700 fall to the last one.
                    if (_lotteryitemdata[0].itemId > 0 && _lotteryitemdata[0].itemId < 300 || _lotteryitemdata[0].itemId > 1000)
                    {
                        LotteryItem = item_table.GetRecordByKey(_lotteryitemdata[0].itemId);
                        LotteryItem1[0].DoAnim(LotteryItem.PictrueID, false);
                        // IDs above 201 show a name picture. At 201 or below the name is hidden by
                        // scaling it to zero rather than deactivating it.
                        if (_lotteryitemdata[0].itemId > 201)
                        {
                            LotteryItem1Name[0].DoAnim(LotteryItem.NamePictrue, false);
                        }
                        else
                        {
                            LotteryItem1Name[0].transform.localScale = new Vector3(0, 0, 0);
                        }
                        LotteryItem1[0].gameObject.SetActive(true);
                        LotteryItem1Count[0].Text = "X" + _lotteryitemdata[0].itemCount;
                    }
                    else if (_lotteryitemdata[0].itemId > 400 && _lotteryitemdata[0].itemId < 500)
                    {
                        LotteryItem = item_table.GetRecordByKey(_lotteryitemdata[0].itemId);
                        LotteryItem1[1].DoAnim(LotteryItem.PictrueID, false);
                        LotteryItem1Name[1].DoAnim(LotteryItem.NamePictrue, false);
                        LotteryItem1[1].gameObject.SetActive(true);
                        // Besides the picture, a 400-range draw unlocks entry 5 of the global
                        // dragon list and sets the time-gift sync flag on the ninja singleton.
                        PublicHolder.Instance.GlobalData.DragonList[5].Unlock();
                        CSNinja.singleNinja.isSyncTimeGift = true;
                    }
                    else
                    {
                        LotteryItem = item_table.GetRecordByKey(_lotteryitemdata[0].itemId);
                        LotteryItem1[2].DoAnim(LotteryItem.PictrueID, false);
                        LotteryItem1Name[2].DoAnim(LotteryItem.NamePictrue, false);
                        LotteryItem1[2].gameObject.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            for (int i = 0; i < _lotteryitemdata.Count; i++)
            {
                GameObject temObj10 = (GameObject)Instantiate(Obj10LotterReward);
                temObj10.transform.parent = transform;
                // Rows hold five tiles 30 units apart, and each row sits 45 units lower. i=0..3
                // sit at x = -92, -62, -32, -2; i=4 wraps (i+1)%5 to 0 and sits at x = -122. i=5
                // starts the second row at (-92, 7).
                temObj10.transform.localPosition = new Vector3(-122 + 30 * ((i + 1) % 5), 52 - (i / 5) * 45, -3);
                temObj10.GetComponent<CS10LotterRewardItem>().ShowLotterItem(_lotteryitemdata[i].itemId, _lotteryitemdata[i].itemCount);
            }
        }
	}

    public void ShowExchangeReword(uint _itemId, uint _itemCount, Transform _TrParent, bool isFishGift = false)
    {
        TrParent = _TrParent;

        // A fish gift has no share option, so the accept button is moved to take the freed space.
        if (isFishGift)
        {
            TrShareBtn.gameObject.SetActive(false);
            TrAcceptBtn.localPosition = new Vector3(12, -93, -1);
        }

        TableManager InstanceTable = SystemEnv.GetInstance().GetManager<TableManager>();
        ItemTable item_table = InstanceTable.GetTable<ItemTable>();
        TrLotteryItem.gameObject.SetActive(true);
        // Uses the same three-slot mapping as ShowLottery but without the 400-range unlock. The
        // count is shown only in slot 0.
        if (_itemId > 0 && _itemId < 300 || _itemId > 1000)
        {
            LotteryItem = item_table.GetRecordByKey(_itemId);
            LotteryItem1[0].DoAnim(LotteryItem.PictrueID, false);
            LotteryItem1[0].gameObject.SetActive(true);
            if (_itemId > 201)
            {
                LotteryItem1Name[0].DoAnim(LotteryItem.NamePictrue, false);
            }
            else
            {
                LotteryItem1Name[0].transform.localScale = new Vector3(0, 0, 0);
            }
            LotteryItem1Count[0].Text = "X" + _itemCount;
        }
        else if (_itemId > 400 && _itemId < 500)
        {
            LotteryItem = item_table.GetRecordByKey(_itemId);
            LotteryItem1[1].DoAnim(LotteryItem.PictrueID, false);
            LotteryItem1Name[1].DoAnim(LotteryItem.NamePictrue, false);
            LotteryItem1[1].gameObject.SetActive(true);
        }
        else
        {
            LotteryItem = item_table.GetRecordByKey(_itemId);
            LotteryItem1[2].DoAnim(LotteryItem.PictrueID, false);
            LotteryItem1Name[2].DoAnim(LotteryItem.NamePictrue, false);
            LotteryItem1[2].gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Notifies the button manager, then destroys the whole panel.
	/// </summary>
	private void ClickAcceptBtn() {
		if (gameObject != null) {
			CSBtnManager.singleBtnManager.ClickLotteryResultAcceptBtn ();
			Destroy (gameObject);
		}
	}

	private void ClickShareBtn() {
		GameObject temObj = (GameObject)Instantiate(ObjShareFriend);
		temObj.GetComponent<CSShareLogic>().PSCharacter.gameObject.SetActive(false);
		temObj.GetComponent<CSShareLogic>().TrParent = transform;

		// The position is saved only in this case. OnCloseShareBtn restores it under the same
		// condition, so the two stay paired.
		if(isLotteryResult == false) {
			vItemParentPos = TrLotteryItem.parent.localPosition;
			TrLotteryItem.parent.localPosition = new Vector3(-75,40,23);
		}

		TrAcceptBtn.gameObject.SetActive(false);

		if (TrParent != null) {
			// GetComponent returns null when the parent has no CSLottery, so the property access
			// throws. The catch logs the exception; the steps above have already run.
			try{
				TrParent.GetComponent<CSLottery>().TrCatAnim.localPosition = new Vector3(62,0,-165);
			}
			catch(System.Exception ex){
				PublicHolder.Instance.GlobalData.Logger(" click share btn exception " + ex.Message, false);
			}
		}
	}

	private void OnCloseShareBtn() {
		if(isLotteryResult == false) {
			TrLotteryItem.parent.localPosition = vItemParentPos;
		}
		TrAcceptBtn.gameObject.SetActive(true);

		if (TrParent != null) {
			try{
				// On close the cat animation returns to z = -45 for a lottery result and to z = -1
				// otherwise.
				if(isLotteryResult) {
					TrParent.GetComponent<CSLottery>().TrCatAnim.localPosition = new Vector3(116,-18,-45);
				}else{
					TrParent.GetComponent<CSLottery>().TrCatAnim.localPosition = new Vector3(116,-18,-1);
				}

			}
			catch(System.Exception ex){
				PublicHolder.Instance.GlobalData.Logger(" click share btn exception " + ex.Message, false);
			}
		}
	}
}
