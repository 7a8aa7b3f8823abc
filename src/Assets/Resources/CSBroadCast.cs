/*
 * Scrolls the shared broadcast messages across a text attached to the main camera. Update slides
 * the text left by speed per second and checks every 60th frame whether it has scrolled off. After
 * one pass through the list, ShowBroadCast shrinks the object's y scale to 0 over 0.5 s and
 * destroys it. An empty list closes it at once.
 */
using UnityEngine;

public class CSBroadCast : MonoBehaviour {

    public Vector3 vPosOnCamera;
    public SpriteText STBoardCast;
    
    byte iBroadTime;
    int iCurrentBroadCast;

    public int speed;

    // Use this for initialization
    void Start()
    {
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;
        iBroadTime = 0;
        iCurrentBroadCast = 0;
        ShowBroadCast();
    }
    // Update is called once per frame
    void Update()
    {

        STBoardCast.transform.localPosition = STBoardCast.transform.localPosition - new Vector3(Time.deltaTime * speed, 0, 0);
        if (Time.frameCount % 60 == 0)
        {
            // The text counts as off screen past -240 minus 8 per character, so a 20-character
            // text moves on past x -400.
            if (STBoardCast.transform.localPosition.x < (-240 - STBoardCast.Text.Length * 8))
            {
                ShowBroadCast();
            }
        }
    }

    void ShowBroadCast()
    {
        if (PublicHolder.Instance.GlobalData.MsgSystem.ListOfBroadCast.Count > 0 && iBroadTime < 1)
        {
            // With 3 messages this shows 0, 1, 2 and then 0 again, because the wrap raises
            // iBroadTime in the same call; the call after that closes the broadcast.
            if (iCurrentBroadCast >= PublicHolder.Instance.GlobalData.MsgSystem.ListOfBroadCast.Count)
            {
                iCurrentBroadCast = 0;
                iBroadTime++;
            }
            CSGlobalData.MsgUnit tMsgUnit = PublicHolder.Instance.GlobalData.MsgSystem.ListOfBroadCast[iCurrentBroadCast];
            STBoardCast.Text = tMsgUnit.MsgContent;
            STBoardCast.transform.localPosition = new Vector3(240, 0, -2);
            iCurrentBroadCast++;
        }
        else
        {
            // When the scale tween completes, it calls DestroySelf on this object.
            iTween.ScaleTo(gameObject, iTween.Hash(
                "y", 0,
                "time", 0.5f,
                "islocal", true,
                "oncomplete", "DestroySelf",
                "oncompletetarget", gameObject));
        }
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }

    void OnEnable()
    {
        STBoardCast.transform.localPosition = new Vector3(240, 0, -2);
    }
}
