/*
 * Lays out the top UI corners and hint icons to fit the screen's aspect ratio, stores the
 * resulting left and right x limits in the shared data, and sets the background materials' shader.
 * Each frame it then moves the camera. While the game is in the Gaming state, the camera eases
 * toward the target ninja. Otherwise, if the shared UI-camera flag is set, the main camera drifts
 * right. It also counts down the shared button cooldown.
 */
using UnityEngine;

public class CSMainCamera : MonoBehaviour {
	
	Transform Target;
	public Transform TargetNinja;

	public Vector3 Offset ;

	public float offsetX = 0;

	public float offsetY = 0;
	private int intCameraYOrigin;
	public int smoothTime;

	public Transform TrGameUILeft_Up;
	public Transform TrGameUIRight_Up;
	public Transform TrUICamera;
	
	public Transform TrTestPos;



	public Material[] MatBackground ;
	public Shader shaderWithColor;
	public Shader shaderWithNoColor;

	//hint icon
	public Transform TrLeftDown;
	public Transform TrRightDown;
	public Transform TrLeftUp;
	public Transform TrRightUp;


	//activity code
	public GameObject TTrActivityCode;


	private bool isUseShaderWithColor;
	/// <summary>
	/// Reused each frame as a scratch copy of the camera position, so x and y can both be changed
	/// before one assignment.
	/// </summary>
	Vector3	SavePos=new Vector3(0f,0f,0f);


	void Awake()
	{

		isUseShaderWithColor = false;
		//unified the frame to 60 fps
		Application.targetFrameRate = 60;
		float Awidth=Screen.width;
		float AHeight=Screen.height;
		// Width over height as floats. For example, 1920x1080 gives 1.777..., which lands in the
		// second band below. A ratio outside every band falls to the final else, which changes
		// only the x of the two top UI transforms.
		float aspectRatio=Awidth/AHeight;

		isUseShaderWithColor = true;
		if(aspectRatio > 1.65f && aspectRatio < 1.67f  ){
			TrGameUILeft_Up.transform.localPosition = new Vector3(-184.5729f,105.2304f,50f);
			TrGameUIRight_Up.transform.localPosition = new Vector3(175f,119.8725f,10f);

			TrLeftDown.localPosition = new Vector3(-18f,0f,0f);
			TrRightDown.localPosition= new Vector3(20f,0f,0f);
			TrLeftUp.localPosition = new Vector3(-15f,0f,0f);
			TrRightUp.localPosition = new Vector3(20f,0f,0f);
		}
		else if(aspectRatio >1.77f && aspectRatio < 1.79f ){
			TrGameUILeft_Up.transform.localPosition = new Vector3(-198f,105.2304f,50f);
			TrGameUIRight_Up.transform.localPosition = new Vector3(190f,119.8725f,10f);

			TrLeftDown.localPosition = new Vector3(-30f,0f,0f);
			TrRightDown.localPosition= new Vector3(30f,0f,0f);
			TrLeftUp.localPosition = new Vector3(-30f,0f,0f);
			TrRightUp.localPosition = new Vector3(32f,0f,0f);
		}
		else if(aspectRatio >1.69f && aspectRatio < 1.71f  ){
			TrGameUILeft_Up.transform.localPosition = new Vector3(-188.9135f,104.9187f,50f);
			TrGameUIRight_Up.transform.localPosition = new Vector3(180f,119.8725f,10f);

			TrLeftDown.localPosition = new Vector3(-23f,0f,0f);
			TrRightDown.localPosition= new Vector3(30f,0f,0f);
			TrLeftUp.localPosition = new Vector3(-25f,0f,0f);
			TrRightUp.localPosition = new Vector3(25f,0f,0f);
		}
		else if(aspectRatio >1.59f && aspectRatio < 1.61f  ){
			TrGameUILeft_Up.transform.localPosition = new Vector3(-176f,104.8718f,50f);
			TrGameUIRight_Up.transform.localPosition = new Vector3(167f,TrGameUIRight_Up.transform.localPosition.y,TrGameUIRight_Up.transform.localPosition.z);

			TrLeftDown.localPosition = new Vector3(-10f,0f,0f);
			TrRightDown.localPosition= new Vector3(10f,0f,0f);
			TrLeftUp.localPosition = new Vector3(-10f,0f,0f);
			TrRightUp.localPosition = new Vector3(10f,0f,0f);
		}
		else{
			TrGameUILeft_Up.transform.localPosition = new Vector3(-164f,TrGameUILeft_Up.transform.localPosition.y,TrGameUILeft_Up.transform.localPosition.z);
			TrGameUIRight_Up.transform.localPosition = new Vector3(154f,TrGameUIRight_Up.transform.localPosition.y,TrGameUIRight_Up.transform.localPosition.z);
		}

		PublicHolder.Instance.GlobalData.isUICameraMove = true;


		Target = TargetNinja;
		// The limits are read after the layout, so they match the chosen band. The int cast
		// truncates toward zero, so -184.5729 becomes -184.
		PublicHolder.Instance.GlobalData.iLeftLimit = (int)TrGameUILeft_Up.transform.localPosition.x;
		PublicHolder.Instance.GlobalData.iRightLimit = (int)TrGameUIRight_Up.transform.localPosition.x;
		if(isUseShaderWithColor){
			for(int i=0;i<MatBackground.Length;i++){
				MatBackground[i].shader = shaderWithColor;
			}
		}else{
			for(int i=0;i<MatBackground.Length;i++){
				MatBackground[i].shader = shaderWithNoColor;
			}
		}
	}
	
	
	void Update()
	{
		// Until the shared data exists, the whole frame is skipped, including the button
		// countdown.
		if(PublicHolder.Instance.GlobalData == null)
		{
			return ;
		}
		if(PublicHolder.Instance.GlobalData.theGameState == GameState.Gaming)
		{
			//check the y
			SavePos =transform.position;
			// Lerp clamps its factor to [0,1]. With camera x 0, target x 10, offsetX 2,
			// adjustDeltaTime 0.016 and smoothTime 5, the factor is 0.08 and the new x is 0.96.
			SavePos.x=Mathf.Lerp(transform.position.x,Target.position.x+offsetX,CSNinja.adjustDeltaTime*smoothTime);
			// Vertical follow pauses while the background changes or the ninja is dying, so y
			// stays where it was.
			if(Target.position.y !=transform.position.y && !CSNinja.isChangingBG &&!CSNinja.singleNinja.isDying )
			{
				SavePos.y=Mathf.Lerp(transform.position.y,Target.position.y+offsetY,CSNinja.adjustDeltaTime*20);
				// Keeps the camera between y -32 and 0, whatever the target does.
				SavePos.y=Mathf.Clamp(SavePos.y,-32,0);
			}


			transform.position = SavePos;
		}else if(PublicHolder.Instance.GlobalData.isUICameraMove){
			// Moves Camera.main, not this transform, 100 units per adjusted second to the right.
			UnityEngine.Camera.main.transform.position += new Vector3( CSNinja.adjustDeltaTime*100,0,0);
		}
		if(PublicHolder.Instance.GlobalData.isBtnClick){
			// Button cooldown: once it drops below zero, the click lock is released.
			PublicHolder.Instance.GlobalData.flBtnEnableTime -= CSNinja.adjustDeltaTime;
			if(PublicHolder.Instance.GlobalData.flBtnEnableTime < 0){
				PublicHolder.Instance.GlobalData.isBtnClick = false;
			}
		}
	}
}
