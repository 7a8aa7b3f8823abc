/*
 * Attaches a not-enough-level notice to the main camera and fills one of three panels with a text.
 * Start reparents the object under the camera at vPosOnCamera. ShowNotEnoughLv hides the unused
 * panels by scaling them to zero and shows the chosen one at unit scale. Closing destroys the
 * whole object.
 */
using UnityEngine;

public class CSDialog : MonoBehaviour
{
	public Vector3 vPosOnCamera;//於camera上方的相對camera座標位置
	public Transform TrNotEnoughLv;//NotEnoughLv提醒視窗
	public Transform TrWepLvDes;//OwnWeapon裝備說明
	public Transform TrWepPieceDes;//OwnWeapon碎片說明
	public Transform TrNoeEnoughTitle;//OwnWeapon標題Tanslation_notEnoughLv
	public SpriteText ST_WepRequireTitle;//OwnWeapon要求習得武器名稱
	public SpriteText ST_WepRequireLv;//OwnWeapon要求等級
	public SpriteText ST_WepPieceState;//OwnWeapon碎片進度描述

	void Start ()
	{
		this.transform.parent = Camera.mainCamera.transform;
		this.transform.localPosition = vPosOnCamera;
	}

	//顯示notEnoughLv
	public void ShowNotEnoughLv(string discription, bool isPiece = false, int pieceIndex = 0, bool isSword = false)
	{
		// Sword mode shows only the title panel with the text as given. Otherwise isPiece picks
		// the piece panel with the raw text, or the level panel, where "5" shows as "Lv.5".
		if (isSword == false)
		{
			TrNoeEnoughTitle.localScale = Vector3.zero;
			
			if(isPiece)
			{
				TrWepPieceDes.localScale = Vector3.one;
				TrWepLvDes.localScale = Vector3.zero;
				ST_WepPieceState.Text =  discription;
			}
			else
			{
				TrWepPieceDes.localScale = Vector3.zero;
				TrWepLvDes.localScale = Vector3.one;
				ST_WepRequireLv.Text =  "Lv." + discription;
			}
		}
		else
		{
			TrWepLvDes.localScale = Vector3.zero;
			TrWepPieceDes.localScale =  Vector3.zero;
			TrNoeEnoughTitle.localScale = Vector3.one;
			ST_WepRequireTitle.Text =  discription;
		}
	}

	//按下關閉按鈕
	void ClickCloseNotEnoughLv()
	{
		Destroy (this.gameObject);
	}
}
