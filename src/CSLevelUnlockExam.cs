/*
 * Level-unlock exam popup: attaches to the main camera at vPosOnCamera and shows the current level
 * and the exam description. "Later" closes it, and "Enter" opens the title menu and then closes
 * it.
 */
using UnityEngine;

public class CSLevelUnlockExam : MonoBehaviour {
	
	public Vector3 vPosOnCamera;
	public CCNumericSprite STLevel;
	public SpriteText STLevelUnlockExamDes;
	
	// Use this for initialization
	private void Start () {
	
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		STLevel.Text = PublicHolder.Instance.GlobalData.Title.CurrentLevelIndex.ToString();
		STLevelUnlockExamDes.Text = PublicHolder.Instance.GlobalData.Title.GetLevelUnlockExamDes();
	}
	
	private void ClickLaterExam()
	{
		Destroy(gameObject);
	}
	
	private void ClickEnterExam()
	{
		CSBtnManager.singleBtnManager.ClickOpenMenuTitle();
		Destroy(gameObject);
	}
}
