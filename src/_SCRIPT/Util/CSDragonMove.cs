/*
 * Flies a dragon object across the screen once DragonStartToMove is called: that method resets its
 * state, retries every 0.2 s while rush mode is open, and after 0.5 s DragonMove applies the
 * texture and rotation and sets isMoving. Update then accelerates it rightward with a slight fall
 * and grows its scale until x reaches 400. InitDragon, also run on disable, clears the flags.
 */
using UnityEngine;

public class CSDragonMove : MonoBehaviour
{
	public float speed;
	public bool  isMoving;
	public bool  isEnlarge;
	public float angle;
	public Vector3  eularAngle;
	
	void Update()
	{
		if(isMoving)
		{
			if(!isEnlarge)
			{
				// angle rises by 0.3π per adjusted second; after 1 s it is about 0.94 rad (sine
				// about 0.81), so it keeps rising until the sine reaches 0.9, then freezes.
				if(Mathf.Sin(angle)<0.9f)
					 angle += CSNinja.adjustDeltaTime*Mathf.PI*0.3f;
				else
					isEnlarge = true;
			}
			
			speed += CSNinja.adjustDeltaTime*70;
			// Starting from x = -250, speed grows by 70 per adjusted second, so it crosses x = 400
			// sooner with each frame.
			if(transform.localPosition.x<400)
			{
				transform.localPosition += new Vector3(CSNinja.adjustDeltaTime * speed,
													   CSNinja.adjustDeltaTime * -20,
													   0);
			}
			else
			{
				isMoving = false;
			}
			
			// Growth is scaled by sin(angle), so it starts slowly from 0.1 and settles at a steady
			// rate once angle freezes.
			transform.localScale +=Vector3.one*CSNinja.adjustDeltaTime*0.07f*Mathf.Sin(angle);	
		}
	}
	
	public void DragonStartToMove()
	{
		if(CSNinja.isOpenRush)
		{
			Invoke("DragonStartToMove",0.2f);
			return ;
		}
		angle = 0;
		isEnlarge = false;
		speed = 0;
		transform.localScale = Vector3.one*0.1f;
		transform.localPosition = new Vector3(-250,80,1100);
		Invoke("DragonMove",0.5f);
		
	}
	private void DragonMove()
	{
		if(renderer.material.mainTexture == null)
		{
			// The index is DragonName minus one.
			CSNinja.singleNinja.PutTextureOnDragon((int)PublicHolder.Instance.GlobalData.ninjaInUse.DragonName-1);
	
		}
		transform.localEulerAngles = eularAngle;
		isMoving = true;
	}
	
	private void OnDisable()
	{
		InitDragon();
	}
	public void InitDragon()
	{
		isMoving = false;
		isEnlarge = false;
	}
}
