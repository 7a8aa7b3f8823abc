/*
 * Renders this camera into one screen-sized RenderTexture, which every TrShowObj material shows as
 * "_MainTex" at fading alpha. Each frame the camera follows the target's x and y and keeps its own
 * z.
 */
using UnityEngine;

/// <summary>
/// 拍照
/// </summary>
[RequireComponent(typeof(Camera))]
public class CSTakePhoto : MonoBehaviour {
	public Transform TrTarget;//相机的目标
	public Transform[] TrShowObj;
	RenderTexture buffer;
	int capacity;
	public float DistanceGap = 1;
	Vector3 lastPhotoPos = Vector3.zero;
	
	void Start () {
		capacity = TrShowObj.Length;//图片个数
		buffer = new RenderTexture(Screen.width, Screen.height, 0);
		Begin();
	}
	
	void Begin(){
		camera.targetTexture = buffer;
		for (int i = 0; i < capacity; i++){
			TrShowObj[i].renderer.material.SetTexture("_MainTex", buffer);
            // Alpha steps down by 0.1 per index: index 0 gives 0.4 and index 3 gives 0.1. A fifth
            // object (index 4) gets 0.
            TrShowObj[i].renderer.material.SetFloat("_Alpha", 0.4f - i * 0.1f);//越往后越透明
		}
		camera.enabled	=	true;
	}
	void End(){
		camera.enabled	=	false;
	}
	
	void Update () {//注意照片移动的位置要跟随人物的脚
		// Start from the camera's own position so only x and y follow the target and depth is
		// preserved.
		lastPhotoPos = camera.transform.position;
		lastPhotoPos.x = TrTarget.position.x;
		lastPhotoPos.y = TrTarget.position.y;
		camera.transform.position = lastPhotoPos;
	}
}
