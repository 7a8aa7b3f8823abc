/*
 * Holds inspector-set references for the menu title screen: fame and next-title labels, reward
 * objects, and score and gold labels. It also holds an area scroll list with its enabled and
 * disabled buttons, the location-status transforms and an activity timer label. It has no methods
 * of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSMunuTitle : MonoBehaviour {
	public Vector3 vPosOnCamera;
	//fame
	public SpriteText STCurFame;
	public Transform TrCurTitle;
	
	public Transform TrNextWindow;
	public SpriteText STNextFame;
	public Transform TrNextTitle;
	
	//gift
	public GameObject[] ObjTitleReward;
	GameObject theReward;
	public Transform TrTitleReward ;
	
	//score 
	public SpriteText STScore;
	public SpriteText STGold;
	public SpriteText STScoreNew;
	public SpriteText STGoldNew;
	
	public CCScrollList SLArea;
	public Transform[] TrBtnDis;
	public Transform[] TrBtnEn;
	public SpriteText[] STAreaNames;
	List<GameObject> ListBtns;
	public SpriteText STEnterRankHint;
	public Transform TrAllBarBtns;
	public GameObject[] ObjBtns;
	//status
	public Transform TrBtnRelocate;
	public Transform TrClickLocate;
	public Transform TrCancelLocate;
	public Transform TrLocateLogo;
	public Transform TrLocateBtnInBar;
	public Transform TrLocation;
	public Transform HeadBanner;
	
	public float yValue;
	
	//activity
	public SpriteText STTimeLeft;
}
