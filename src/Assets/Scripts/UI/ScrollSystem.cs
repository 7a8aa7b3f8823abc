/*
 * Fits the UI camera to a ScrollList and binds its events. In Awake it sets the orthographic size
 * so the list's window spans the camera's full height and centres the list. It then converts the
 * four border values into a normalized viewport rect for uiCamera. Finally it subscribes its
 * virtual OnTap, OnHold and OnReadIcon, which only log here, to the list's events.
 */
using UnityEngine;

/// <summary>
/// 似乎没啥必要派生一个类，这个类的作用是数据绑定
/// </summary>
public class ScrollSystem : MonoBehaviour
{   
    public const float F_StardardCameraSize = 120f;

    public ScrollList scrollList;
    public GameObject prefab_Cube;
    public UnityEngine.Camera uiCamera;

    /// <summary>
    /// Given relative to this object's position; Init rescales them from the main camera's rect
    /// height into world units.
    /// </summary>
    public float leftBorder = -1;
    public float rightBorder = 1;
    public float upBorder = 1;
    public float downBorder = -1;
    private void Awake()
    {
        Init();
    }

    public virtual void OnTap(int index)
    {
        Debug.Log("tap:" + index);
    }

    public virtual void OnHold(int index)
    {
        Debug.Log("hold:" + index);
    }

    public virtual void OnReadIcon(BanWeaponIcon icon, BanWeapon weapon)
    {
        Debug.Log("OnReadIcon");
    }

    //这里有个bug就是size坑定要在UI Camera Rect归一话的情况下做设置，否则w/h会出错。
    void Init()
    {   
        float cameraHeightInScreen = Camera.main.rect.height;

		leftBorder *= cameraHeightInScreen;
		rightBorder *= cameraHeightInScreen;
		upBorder *= cameraHeightInScreen;
		downBorder *= cameraHeightInScreen;

        //将边界换回成world坐标

        float oldHeight = uiCamera.orthographicSize;
        float worldHeight = scrollList.f_HeightInWorld;
        // Uses the full screen aspect, not the camera rect's.
        float worldWidth = scrollList.f_HeightInWorld * Screen.width / Screen.height;

        uiCamera.orthographicSize = worldHeight / 2;

        // For example, an old size of 120 and a height of 8 give a ratio of 30, so a border of 60
        // becomes 2 world units.
        float ratio = oldHeight * 2 / (worldHeight);

        leftBorder /= ratio;
        rightBorder /= ratio;
        upBorder /= ratio;
        downBorder /= ratio;

        uiCamera.transform.localPosition = new Vector3(0, 0, -10);
        // Shifts the window left by half its width and up by half its height, so it is centred on
        // the camera.
        scrollList.transform.localPosition = new Vector3(-scrollList.f_WidthInWorld / 2, (worldHeight / 2), 0);

        // The border's position as a fraction of the view: a left border of −2 in a width of 16
        // gives (−2 + 8)/16 = 0.375.
        float originX = (leftBorder - (-worldWidth / 2)) / (worldWidth);
        float originY = (downBorder - (-worldHeight / 2)) / (worldHeight);

		float width = (Mathf.Abs(rightBorder - leftBorder)) / (worldWidth);
		float height = (Mathf.Abs(upBorder - downBorder)) / (worldHeight);

		uiCamera.rect = new Rect(originX, originY, width, height);

		// Tap and hold are wired here, so a later ResumeDelegate on the list removes them.
		scrollList.myOnTapDeletate += OnTap;
		scrollList.myOnHoldDelegate += OnHold;
		scrollList.myOnReadIconDelegate += OnReadIcon;
    }

	void OnDrawGizmos()
	{	
		// Drawn from the current border values, which are in world units once Init has run.
		Gizmos.color = Color.green;
		Vector3 offset = this.transform.position;
        Gizmos.DrawLine(new Vector3(leftBorder + offset.x, upBorder + offset.y, 0), new Vector3(rightBorder + offset.x, upBorder + offset.y, 0));
        Gizmos.DrawLine(new Vector3(leftBorder + offset.x, downBorder + offset.y, 0), new Vector3(rightBorder + offset.x, downBorder + offset.y, 0));
        Gizmos.DrawLine(new Vector3(leftBorder + offset.x, upBorder + offset.y, 0), new Vector3(leftBorder + offset.x, downBorder + offset.y, 0));
        Gizmos.DrawLine(new Vector3(rightBorder + offset.x, upBorder + offset.y, 0), new Vector3(rightBorder + offset.x, downBorder + offset.y, 0));
	}
}
