/*
 * Holds references for a menu screen as public fields exposed to the Unity inspector: fame, score
 * and gold labels, title and reward transforms, an area scroll list and area buttons. It has no
 * methods of its own.
 */
using UnityEngine;
using System.Collections.Generic;


public class CSMenuTitle : MonoBehaviour
{

	public Vector3 vPosOnCamera;
	public SpriteText STCurFame;
	public Transform TrCurTitle;  
    public Transform TrNextWindow;
	public SpriteText STNextFame;
	public Transform TrNextTitle;
	public GameObject[] ObjTitleReward;
	/// <summary>
	/// Private, so Unity does not serialize it and it cannot be set in the inspector.
	/// </summary>
	private GameObject theReward;
	public Transform TrTitleReward;
	public SpriteText STScore;
	public SpriteText STGold;
	
	public SpriteText STScoreNew;
	public SpriteText STGoldNew;
	
	public CCScrollList SLArea;
	
	//Menu Item
	public Transform[] TrBtnDis; //array for the unlockable ornot area list button
	public Transform[] TrBtnEn;
	public SpriteText[] STAreaNames;
	private List<GameObject> ListBtns;
	public SpriteText STEnterRankHint;
	public Transform TrAllBarBtns;
	public GameObject[] ObjBtns;
    public Transform TrBtnRelocate;
    public Transform TrClickLocate;
    public Transform TrCancelLocate;
    public Transform TrLocateLogo;
    public Transform TrLocateBtnInBar;
    public Transform TrLocation;
    public Transform HeadBanner;
    
	public float yValue;
	public SpriteText STTimeLeft;
}
