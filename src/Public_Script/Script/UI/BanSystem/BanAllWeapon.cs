/*
 * BtnBack shows TrParent again when it is set, then destroys this whole GameObject.
 */
using UnityEngine;

public class BanAllWeapon : MonoBehaviour
{
	//打开本界面时隐藏的界面（武器抽奖），关闭时恢复
	public Transform TrParent;
	
	public void BtnBack()
	{
		if (TrParent != null)
		{
			TrParent.gameObject.SetActive(true);
		}
		Destroy(gameObject);
	}
}
