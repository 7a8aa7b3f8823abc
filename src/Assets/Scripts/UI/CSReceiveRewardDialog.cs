/*
 * Keeps a single floating "received" message on screen by destroying the previous one before it
 * creates the next.
 */
using UnityEngine;
using ClientProvider;
/// <summary>
/// 领取奖励
/// </summary>

public class CSReceiveRewardDialog : MonoBehaviour 
{
	public GameObject ObjReceivedWord;
	
	private GameObject theReceivedWord;
	public static CSReceiveRewardDialog Instance;
	// Use this for initialization
	void Start () 
	{
		// Instance is set in Start, so callers during the same frame before Start runs will find
		// it null or stale.
		Instance = this;
	}
	
	/// <summary>
	/// 在提示框中表现获得了??
	/// </summary>
	/// <param name="_show">显示的文字.</param>
	/// <param name="_showTime">显示多久.</param>
	public void ShowReceivedWord(string _show, float _showTime = 2.0f)
	{
		// Any earlier message is removed first, even when the new text is empty. An empty or null
		// string therefore only clears the current message.
		if(theReceivedWord != null)
		{
			Destroy(theReceivedWord);
		}
		
		if(!string.IsNullOrEmpty(_show))
		{
			theReceivedWord = (GameObject)Instantiate(ObjReceivedWord);
			theReceivedWord.GetComponent<CSReceivedWord>().ShowReceivedWord(_show,_showTime);
		}
	}
}
