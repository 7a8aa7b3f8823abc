/*
 * Animates one rain drop. It falls diagonally from a fixed height until it passes a random line
 * between the up and down markers, then becomes a ripple. The ripple grows, fades and drifts
 * sideways with the global move rate, and afterwards the drop returns to the shared pool. Drops
 * that land lower are drawn larger and make wider ripples. SetUpAndDown must run first, and it
 * also re-initialises a drop taken from the pool.
 */
using UnityEngine;

public class CSRainDrop : MonoBehaviour {
	private Transform TrUp=null;
	private Transform TrDown=null;
	public int xSpeed;
	public int ySpeed;
	private float yDiff=0;
	private int iupPos=0;
	private int idownPos=0;
	public GameObject ObjRainCircle;
	public Transform TrRainCircle;
	public Transform TrRainDrop;
	private bool isFalling;
	private bool isAdjusting=false;
	private float scale;
	public int Speed;
	public Transform TrRainParent;
	private void InitialData(){
		if(TrUp==null || TrDown==null){
			print(" almost never happen on initial rain drop data ");
			Destroy(gameObject);
			return;
		}
		iupPos = (int)TrUp.transform.position.y;
		idownPos = (int)TrDown.transform.position.y;
		// Random.Range with ints excludes the maximum, so yDiff is in 0..num-1. Example: num 100
		// and yDiff 50 give drop scale 1 - 0.5 * 0.7 = 0.65 and a ripple scale of 2.
		int num = iupPos-idownPos;
		yDiff = Random.Range(0,num);
		transform.localScale = Vector3.one*(1-(num-yDiff)/num*0.7f);
		// Starts at y 150 and z 300, with x offset between -180 and 259 from the camera.
		transform.position = new Vector3(Camera.mainCamera.transform.position.x+Random.Range(-180,260),
		                                 150,300);
		TrRainCircle.renderer.enabled = false;
		TrRainDrop.renderer.enabled = true;
		isFalling = true;
		isAdjusting=false;
		transform.parent = Camera.mainCamera.transform.parent;
	}
	public void SetUpAndDown(Transform _up, Transform _down, Transform _parent){
		TrUp = _up;
		TrDown = _down;
		TrRainParent = _parent;
		InitialData();
	}
	void Update(){
		if(isFalling){
			transform.position += new Vector3(xSpeed*CSNinja.adjustDeltaTime, -ySpeed*CSNinja.adjustDeltaTime, 0);
			if(TrUp!=null)
			{
				if(transform.position.y < TrUp.position.y-yDiff){
					transform.parent = Camera.mainCamera.transform;
					isFalling = false;
					TrRainCircle.renderer.enabled = true;
					TrRainDrop.renderer.enabled = false;
					// Clears any pending DestroySelf before scheduling a new one 0.5 s later.
					CancelInvoke();
					TrRainCircle.localScale = Vector3.zero;
					// Ripple scale runs from 1 at the top line to almost 3 at the bottom.
					scale = Mathf.Clamp(2*yDiff/(iupPos-idownPos)+1, 1f, 3f);
					TrRainCircle.renderer.material.color = new Color(TrRainCircle.renderer.material.color.r,
					                                                 TrRainCircle.renderer.material.color.g,
					                                        TrRainCircle.renderer.material.color.b,1f);
					isAdjusting=true;
					Invoke("DestroySelf",0.5f);
					return;
				}
			}
		}else{
			if(isAdjusting)
			{
				// The ripple grows by 2 * scale per second while alpha drops by 2 per second,
				// reaching zero around the 0.5 s DestroySelf timer.
				TrRainCircle.localScale += Vector3.one*scale*CSNinja.adjustDeltaTime*2f;
				TrRainCircle.renderer.material.color = new Color(TrRainCircle.renderer.material.color.r,
				                                                 TrRainCircle.renderer.material.color.g,
				                                        TrRainCircle.renderer.material.color.b,
			                                            TrRainCircle.renderer.material.color.a-2f*CSNinja.adjustDeltaTime);
			}
			transform.position += new Vector3(Speed*CSNinja.adjustDeltaTime*
			                                  PublicHolder.Instance.GlobalData.flmoveRate*scale,0,0);
		}
		
		// A drop more than 260 units left of the camera goes back to the pool.
		if(transform.position.x < Camera.mainCamera.transform.position.x-260){
			DestroySelf();
		}
		// Outside the gaming state the drop is destroyed outright instead of pooled.
		if(PublicHolder.Instance.GlobalData.theGameState!=GameState.Gaming){
			Destroy(gameObject);
		}
	}
	private void DestroySelf(){
		isAdjusting=false;
		// Only drops given a parent are pooled. Contains stops a double enqueue when both the
		// timer and the off-screen check call this method.
		if(TrRainParent!=null){
			if(!PublicHolder.Instance.GlobalData.qRainDrop.Contains(gameObject))
				PublicHolder.Instance.GlobalData.qRainDrop.Enqueue(gameObject);
			gameObject.SetActive(false);
		}else{
			Destroy(gameObject);
		}
	}
}
