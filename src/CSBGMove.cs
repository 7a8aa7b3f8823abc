/*
 * Scrolls this renderer's material texture sideways each frame during play while the ninja is not
 * dying, at speed times the adjusted delta time times the global move rate.
 */
using UnityEngine;

public class CSBGMove : MonoBehaviour 
{

	public float speed;
	public bool isLine;
	
	// Update is called once per frame
	void Update () 
	{
		if(PublicHolder.Instance.GlobalData == null)
			return;
		
		if((PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)&&!CSNinja.singleNinja.isDying)
		{
			renderer.material.mainTextureOffset -= new Vector2(speed*CSNinja.adjustDeltaTime*PublicHolder.Instance.GlobalData.flmoveRate,0);
			if(renderer.material.mainTextureOffset.x >5)
			{
				renderer.material.mainTextureOffset = new Vector2(0,0);
			}
		}	
	}
}
