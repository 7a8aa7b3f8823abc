using UnityEngine;
/// <summary>
/// Cs single audio.
/// </summary>
public class CSSingleAudio : MonoBehaviour
{
	public int iExistTime;
	public bool isDestroy = true;
	
	// Use this for initialization
	void Start ()
	{
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = Vector3.zero;
		// The lifetime is whole seconds because iExistTime is an int. With isDestroy false, the
		// object lives as long as the camera it is parented to.
		if(isDestroy)
			Destroy(gameObject,iExistTime);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
