/*
 * Shows a texture loaded from Resources on this object's renderer. It keeps the loaded asset and
 * an instantiated copy of it, and it frees the old pair each time a new texture is requested and
 * again when the object is destroyed. On enable, the inspector fields choose which texture loads
 * first.
 */
using UnityEngine;


public class CSReuseablePicture : MonoBehaviour
{
	public string sPicName;
	public string sPrefix;
	public int iDefaultIndex = -1;
	private Texture2D thePic;
	private Object ReuseablePic;
	
	public SwordName theSwordName;
	
	/// <summary>
	/// These checks run in order and each successful load replaces the previous one. A named
	/// picture therefore beats the sword index, and the sword index beats iDefaultIndex.
	/// </summary>
	void OnEnable()
	{
		if(iDefaultIndex >= 0)
		{
			DoAnim(iDefaultIndex);
		}
		if(theSwordName != SwordName.Default)
		{
			DoAnim((int)theSwordName);
		}
		
		if(!string.IsNullOrEmpty(sPicName))
		{
			DoAnim(string.Empty,true);
		}
	}
	
	/// <summary>
	/// Builds the resource path as the prefix plus the number; for example, prefix "logo" and index
	/// 2 load "logo2". If nothing loads, the method returns, ReuseablePic stays null, and the
	/// current texture stays on screen.
	/// </summary>
	public void DoAnim(int _idx)
	{
		if(ReuseablePic != null)
		{
			Resources.UnloadAsset(ReuseablePic);
		}
		
		ReuseablePic = Resources.Load(sPrefix + _idx.ToString(),typeof(Texture2D));
		if(ReuseablePic == null)
		{
			return;
		}
		
		if(!renderer.enabled)
		{
			renderer.enabled = true;
		}
		
		if(thePic != null)
		{
			Destroy(thePic);	
		}
		
		// The renderer gets an instantiated copy, so Destroy on thePic removes only that copy,
		// while the asset itself is released through Resources.UnloadAsset.
		thePic = (Texture2D)Instantiate(ReuseablePic);
		renderer.material.mainTexture = thePic;
	}
	
	/// <summary>
	/// When isPreLoad is true, _idx is ignored and sPicName is loaded as a full path.
	/// </summary>
	public void DoAnim(string _idx, bool isPreLoad = false)
	{
		if(ReuseablePic != null)
		{
			Resources.UnloadAsset(ReuseablePic);
		}
	
		if(!isPreLoad)
		{
			ReuseablePic = Resources.Load(sPrefix + _idx,typeof(Texture2D));
		}
		else
		{
			ReuseablePic = Resources.Load(sPicName,typeof(Texture2D));
		}
		
		if(ReuseablePic == null)
		{
			return;
		}
		
		if(!renderer.enabled)
		{
			renderer.enabled = true;
		}
		
		if(thePic != null)
		{
			Destroy(thePic);	
		}
		
		thePic = (Texture2D)Instantiate(ReuseablePic);
		renderer.material.mainTexture = thePic;
	}
	
	void OnDestroy()
	{
		if(thePic != null)
		{
			Destroy(thePic);	
		}
		
		if(ReuseablePic != null)
		{
			Resources.UnloadAsset(ReuseablePic);
		}
	}
	
}
