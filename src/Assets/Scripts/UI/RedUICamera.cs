/*
 * Routes left-button input to one RedUILisener. A press raycasts through this object's Camera and
 * picks the nearest enabled listener on an active object; held moves and the release then go only
 * to that listener. The static accessor finds or creates an instance, which Awake and OnDestroy
 * keep current.
 */
using UnityEngine;

//** 挂在界面摄像机上：鼠标按下时用本摄像机发射线，之后的移动、抬起都交给射中的RedUILisener
public class RedUICamera : MonoBehaviour
{
	private static RedUICamera _redUICamera = null;
	
	public static RedUICamera redUICamera
	{
		get
		{
			if (_redUICamera == null)
			{
				_redUICamera = (RedUICamera)FindObjectOfType(typeof(RedUICamera));
			}
			if (_redUICamera == null)
			{
				_redUICamera = new GameObject("RedUICamera").AddComponent<RedUICamera>();
			}
			return _redUICamera;
		}
	}
	
	RedUILisener curListener;
	
	void Awake()
	{
		_redUICamera = this;
	}
	
	void OnDestroy()
	{
		if (_redUICamera == this)
		{
			_redUICamera = null;
		}
	}
	
	public static void SetCameraEnable(bool b)
	{
		if (_redUICamera != null)
		{
			_redUICamera.enabled = b;
			// Uses the stored instance only and never creates one; it expects a Camera on this
			// object.
			_redUICamera.GetComponent<Camera>().enabled = b;
		}
	}
	
	public void RemoveCurListener()
	{
		curListener = null;
	}
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			curListener = HitListener(Input.mousePosition);
			if (curListener != null)
			{
				curListener.OnRedMouseDown(Input.mousePosition);
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			if (curListener != null)
			{
				// The field is cleared before the call, so it stays null even if the handler
				// throws.
				RedUILisener listener = curListener;
				curListener = null;
				listener.OnRedMouseUp(Input.mousePosition);
			}
		}
		else if (Input.GetMouseButton(0))
		{
			if (curListener != null)
			{
				curListener.OnRedMouseMove(Input.mousePosition);
			}
		}
	}
	
	RedUILisener HitListener(Vector3 mousePosition)
	{
		Ray ray = GetComponent<Camera>().ScreenPointToRay(mousePosition);
		RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity);
		// RaycastAll returns hits in no set order, so sorting by distance makes the nearest
		// collider win.
		System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
		foreach (RaycastHit hit in hits)
		{
			foreach (RedUILisener listener in hit.collider.GetComponents<RedUILisener>())
			{
				if (listener.enabled && listener.gameObject.activeInHierarchy)
				{
					return listener;
				}
			}
		}
		return null;
	}
}
