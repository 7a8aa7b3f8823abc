/*
 * Shows the sender name of a system message on a confirm panel parented to the main camera; an
 * out-of-range index falls back to message 0.
 */
using System;
using UnityEngine;

public class CSAddFriendConfirm : MonoBehaviour 
{
	public Vector3						vPosOnCamera;
		public SpriteText				STAddFriend;
	
	void Start()
	{
		transform.parent=Camera.mainCamera.transform;
		transform.localPosition=vPosOnCamera;
	}
	
	//show this when click the msg box
	public void	ShowAddFriendConfirm(int _idx)
	{
		// An empty message list still fails at index 0.
		if(_idx<0||_idx>=PublicHolder.Instance.GlobalData.MsgSystem.ListOfSystem.Count)
			_idx=0;
		
		CSGlobalData.MsgUnit msg=PublicHolder.Instance.GlobalData.MsgSystem.ListOfSystem[_idx];
		string strName=msg.SenderName;
		STAddFriend.Text=strName;
	}
}
