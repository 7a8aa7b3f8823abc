/*
 * Shows a message in front of the main camera and reports the player's answer through two events.
 * SetMode chooses between the lone OK button and the Yes/No pair, and OK is handled exactly like
 * Yes.
 */
using UnityEngine;

public class BanDialogView : MonoBehaviour
{
	public delegate void YesDelegate();
	public delegate void NoDelegate();
	
	public event YesDelegate myYesDelegate;
	public event NoDelegate myNoDelegate;
	
	public SpriteText text_Content;
	
	//单按钮（确定）
	public GameObject go_BtnOK;
	//双按钮（是/否）
	public GameObject go_BtnYes;
	public GameObject go_BtnNo;
	
	public Vector3 localOffset = new Vector3(0f, 0f, 200f);//比武器界面靠前
	
	void Start()
	{
		// Parented to the camera so that it stays at localOffset in front of the camera as the
		// camera moves.
		transform.parent = Camera.main.transform;
		transform.localPosition = localOffset;
	}
	
	//** true：只有一个确定按钮；false：是/否两个按钮
	public void SetMode(bool single)
	{
		go_BtnOK.SetActive(single);
		go_BtnYes.SetActive(!single);
		go_BtnNo.SetActive(!single);
	}
	
	public void Read(string str)
	{
		text_Content.Text = str;
	}
	
	public void BtnOK()
	{
		BtnYes();
	}
	
	public void BtnYes()
	{
		if (myYesDelegate != null)
		{
			myYesDelegate();
		}
	}
	
	public void BtnNo()
	{
		if (myNoDelegate != null)
		{
			myNoDelegate();
		}
	}
}
