/*
 * Drives an ice blade that grows upward by scrolling its texture offset from 1 toward 0, enlarging
 * its box collider to match. It also drifts sideways while the game state is Gaming. It is
 * destroyed once it falls 300 units behind the camera or the state becomes GameMenu. Enemy
 * triggers that touch it are destroyed, and enemies left of the fix target are also turned into
 * energy.
 */
using System;
using UnityEngine;

public class CSIceBlade : MonoBehaviour
{
	
	public Transform TrTarget;//record the tr
	
	Transform myTrans;
	public BoxCollider myCollider;//record ium collider
	
	public GameObject theIce;
	public Texture2D[] picIce;
	public int PicIndex = 0;
	
	public int DistanceGrow = 200;
	
	public int Direction; //1 right -1 left
	bool isGrowing;
	
	
	public int Height;
	
	private bool isAlreadyGrow;
	
	public GameObject dieEffect;
	
	public Transform TrFallPoint;
	
	public Transform TrFollowTarget;
	
	public float disgap;
	
	public Transform TrNinja;
	
	// Use this for initialization
	void Start ()
	{
		isGrowing = true;
		myTrans = gameObject.transform;
		
		// An offset of 1 shows none of the ice; growth lowers it toward 0.
		theIce.renderer.material.mainTextureOffset = new Vector2(0f,1f);	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if(PublicHolder.Instance.GlobalData == null)
		{
			return;
		}
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
		{
			#region grow
			if(isGrowing)
			{
				// Growth stops at offset 1 - Height*0.1; for example, Height 5 stops at 0.5, while
				// Height 10 or more runs to 0 and is clamped below.
				if (theIce.renderer.material.mainTextureOffset.y > (1 - Height * 0.1f) )
				{
					// With grown fraction g = 1 - offset, the collider is 60g by 190g with its
					// centre raised 85g; at g = 0.5 that is 30 by 95, centred at 42.5. It is sized
					// before this frame's step, so it trails by one frame.
					myCollider.size = new Vector3(60 * (1 - theIce.renderer.material.mainTextureOffset.y), 190 * (1f - theIce.renderer.material.mainTextureOffset.y), 0f);
					myCollider.center = new Vector3(0f, 85 * (1f - theIce.renderer.material.mainTextureOffset.y), 0f);
					
					theIce.renderer.material.mainTextureOffset -= new Vector2(0f,CSNinja.adjustDeltaTime*6);	
					
					if (theIce.renderer.material.mainTextureOffset.y < 0)
					{
						isGrowing = false;
						theIce.renderer.material.mainTextureOffset = new Vector2(0f, 0f);
					}
				}else
				{
					isGrowing = false;
				}	
			}
			#endregion
			
			// Speed is 100 minus the base rate times the rate; a result above 100 makes the speed
			// negative and moves the blade left.
			myTrans.position += Vector3.right * CSNinja.adjustDeltaTime * (100f - (PublicHolder.Instance.GlobalData.flBaseMoveRate * PublicHolder.Instance.GlobalData.flmoveRate));
		}
		
		if(myTrans.position.x < Camera.mainCamera.transform.position.x - 300 || PublicHolder.Instance.GlobalData.theGameState == GameState.GameMenu)
		{
			Destroy(this.gameObject);
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// Matches tags containing "enemy" but not "ninja".
		if(collider.tag.Contains("enemy") && !collider.tag.Contains("ninja"))
		{
			Debug.Log("enter collider!");
			
			// Enemies right of the fix target are destroyed only if they are enemy_Aim objects
			// whose isChangeParent flag is set.
			if(collider.transform.position.x < CSNinja.singleNinja.csEnemy.TrFixTarget.position.x)
			{
				CSNinja.singleNinja.EnemyTurnToEnergy(collider.transform.position,3,false,false);
				if(collider.gameObject.activeSelf)
				{
					collider.gameObject.SendMessage("DestroySelf");	
				}
			}
			else if(collider.tag.Contains("enemy_Aim"))
			{
				CSEnemy_flyBamAim csFlyBamAim = collider.GetComponent<CSEnemy_flyBamAim>();
				
				if(csFlyBamAim.isChangeParent)
				{
					collider.gameObject.SendMessage("DestroySelf");
				}
			}
		}
	}
}
