/*
 * Loads a Texture2D by picture ID from Resources onto this object's renderer and records each
 * distinct texture in a shared static list.
 */
using UnityEngine;
using System.Collections.Generic;

public class BanResourceTexture : MonoBehaviour
{
	//** 读过的图片，武器界面关闭时统一卸载
	public static List<Texture2D> list = new List<Texture2D>();
	
	//** 读图片（Resources下以图片号为名）贴到自己身上
	public void Load(string pictureID)
	{
		if (string.IsNullOrEmpty(pictureID))
		{
			return;
		}
		
		Texture2D texture = Resources.Load(pictureID, typeof(Texture2D)) as Texture2D;
		if (texture == null)
		{
			Debug.LogWarning("ban resource texture not found:" + pictureID);
			return;
		}
		
		// The check keeps a texture from being listed twice when several objects load the same
		// picture.
		if (!list.Contains(texture))
		{
			list.Add(texture);
		}
		
		renderer.enabled = true;
		renderer.material.mainTexture = texture;
	}
}
