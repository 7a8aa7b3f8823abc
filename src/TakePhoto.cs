/*
 * Periodically renders its own camera into one of a ring of render textures and shows the result
 * on the matching display object. Each shot spans two frames. The first moves the camera to the
 * target's x and y and enables it with the next texture. The second disables the camera and
 * applies that texture to the display's material at the target position.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class TakePhoto : MonoBehaviour
{
    public Transform TrTarget;
	public Transform[] TrShowObj;
	
	private RenderTexture[] buffers;
	private int capacity;
	private int idx = -1;
	private float currentTime;
	public float timeGap = 1.0f;
	private Vector3 lastPhotoPos = Vector3.zero;
	private bool isPhotoTaken;

	private void Start() 
	{
        capacity = TrShowObj.Length;
        buffers = new RenderTexture[capacity];
        for (int i = 0; i < capacity; i++)
        {
            buffers[i] = new RenderTexture(Screen.width, Screen.height, 0);
        }
        Begin();
	}

    private void Begin()
    {
        camera.enabled = false;
        currentTime = 0;
        idx = -1;
        isPhotoTaken = false;
    }

    private void End()
    {
        camera.enabled = false;
    }
	
	private void Update() 
	{
        if (!isPhotoTaken)
        {
            // currentTime starts at 0, so the first shot is taken on the first frame; the
            // countdown pauses on display frames.
            currentTime -= CSNinja.adjustDeltaTime;
            if (currentTime <= 0)
            {
                currentTime = timeGap;

                lastPhotoPos = camera.transform.position;
                lastPhotoPos.x = TrTarget.position.x;
                lastPhotoPos.y = TrTarget.position.y;
                camera.transform.position = lastPhotoPos;

                lastPhotoPos.z = TrTarget.position.z;
                
                idx++;
                // Cycles round-robin; with three display objects idx goes 0, 1, 2, 0.
                if (idx < 0 || idx >= capacity)
                {
                    idx = 0;
                }
                camera.targetTexture = buffers[idx];
                camera.enabled = true;
                isPhotoTaken = true;
            }
        }
        else
        {
            camera.enabled = false;
            
            Material mat = TrShowObj[idx].renderer.material;
            mat.SetTexture("_MainTex", buffers[idx]);
            mat.SetFloat("_Alpha", 1.0f);
            TrShowObj[idx].position = lastPhotoPos;

            isPhotoTaken = false;
        }
	}
}
