/*
 * Drives a waiting indicator and a network-disconnect dialog from flags that other code sets and
 * Update handles once per frame. A show request spawns the indicator and starts a real-time
 * countdown. When the countdown runs out, an invalid network brings up the disconnect dialog;
 * otherwise the indicator is simply removed. The global NotNetEvent only raises a flag, so the
 * dialog itself is built inside Update. Reconnecting subscribes to the client's status event,
 * re-enables the server and shows the indicator, and a successful status change then requests the
 * hide.
 */
using UnityEngine;
using ClientProvider;

public class CSCallBackEvent : MonoBehaviour {

    public CSMsgControl csMsg;
    public float flWaitTimeout = 5;

    bool mIsShowWaitCircle, mIsHideWaitCircle;

    public bool isShowWaitCircle {
        set
        {
            mIsShowWaitCircle = value;
            if (value)
            {
                // Each show request cancels a pending hide and resets the timeout to 5 seconds,
                // overwriting any value set in the inspector.
                mIsHideWaitCircle = false;
                flWaitTimeout = 5;
            }
        }
        get
        {
            return mIsShowWaitCircle;
        }
    }

    public bool isHideWaitCircle
    {
        set
        {
            mIsHideWaitCircle = value;
            if (value)
            {
                // The two flags exclude each other, so whichever was set last is the one Update
                // acts on.
                mIsShowWaitCircle = false;
            }
        }
        get
        {
            return mIsHideWaitCircle;
        }
    }

    public bool isReStartBattle;

    public GameObject ObjWaitCircle;
    private GameObject theWaitCircle;
    public GameObject ObjWaitBuy;
    private GameObject theWaitBuy;

    public Transform TrNetConnectedBoard;
    public Transform[] TrTypeOfDialog;

    public bool isNetDisconnectted;

    float flStartWaitTime;
    bool isWaitCountingDown;

    public static CSCallBackEvent singleCallBack;

    void Start() {
        singleCallBack = this;

        // Removing before adding keeps this instance's handler from being registered twice.
        PublicHolder.Instance.GlobalData.NotNetEvent -= OnDisconnectNet;
        PublicHolder.Instance.GlobalData.NotNetEvent += OnDisconnectNet;
    }


    void Update() {
        
        // Nothing runs until the global data exists, so flags set earlier wait for a later frame.
        if (PublicHolder.Instance.GlobalData == null)
            return;

        if (isNetDisconnectted) {
            ShowNetDisconnectBoard();
            isNetDisconnectted = false;
        }

        if (isHideWaitCircle)
        {
            HideWaitCircle();
            isHideWaitCircle = false;
            isWaitCountingDown = false;
        }

    //菊花
        if (isShowWaitCircle)
        {
            isWaitCountingDown = true;
            // Example: shown at 100.0 s with the 5 s timeout, the check below fires on the first
            // frame at or after 105.0 s; realtimeSinceStartup keeps counting while timeScale is 0.
            flStartWaitTime = Time.realtimeSinceStartup;
            ShowWaitCircle();
            isShowWaitCircle = false;
        }
        if (isWaitCountingDown && Time.realtimeSinceStartup - flStartWaitTime >= flWaitTimeout)
        {
            isWaitCountingDown = false;
            // A timeout with no valid network is handled as a disconnect, and the dialog replaces
            // the indicator.
            if (!PublicHolder.Instance.GlobalData.client.IsNetworkValid)
            {
                ShowNetDisconnectBoard();
                isNetDisconnectted = false;
            }
            else {
                //未超时关圈
                HideWaitCircle();
            }
        }

    }

    private void ShowWaitCircle() {
        if (theWaitCircle == null)
        {
            theWaitCircle = (GameObject)Instantiate(ObjWaitCircle);
        }
    }

    public void ShowWaitBuy() {
        if (theWaitBuy == null)
        {
            theWaitBuy = (GameObject)Instantiate(ObjWaitBuy);
        }
    }

    public void HideWaitBuy() {
        if (theWaitBuy != null) {
            Destroy(theWaitBuy);
        }
    }

    private void HideWaitCircle() {
        if (theWaitCircle != null)
        {
            Destroy(theWaitCircle);
        }
    }
    private void OnDisconnectNet() {
        isNetDisconnectted = true;
    }

    public void ShowNetDisconnectBoard() {
        HideWaitCircle();
        PublicHolder.Instance.GlobalData.DisableServer();

        ShowDialog(DialogType.NotNetAfterMaintenance);
    }

    private void ClickReconnectNet()
    {
        if (CSNinja.singleNinja.theContinueBoard != null)
        {
            // An open continue board gets a fresh countdown of 10 while the reconnect is under
            // way.
            CSNinja.singleNinja.theContinueBoard.GetComponent<CSContinueNinjaLogic>().StartCountDown(10);
        }
        // Removing before adding keeps repeated reconnect clicks from stacking status handlers.
        PublicHolder.Instance.GlobalData.client.ConnectStatusChangedEvent -= OnNetStatusChange;
        PublicHolder.Instance.GlobalData.client.ConnectStatusChangedEvent += OnNetStatusChange;
        PublicHolder.Instance.GlobalData.EnableServer(false);
        isShowWaitCircle = true;
        HideDialog();
    }

    private void OnNetStatusChange(bool isSuccess) {
        if (isSuccess)
        {
            isHideWaitCircle = true;
        }
    }

    public void HideDialog() {

        // Hide is only called on an active board, so calling this while the dialog is closed does
        // nothing.
        if (TrNetConnectedBoard.gameObject.activeSelf)
            TrNetConnectedBoard.GetComponent<CSOnEnable>().Hide();

    }
    public void ShowDialog(DialogType _type)
    {

        TrNetConnectedBoard.gameObject.SetActive(true);
        TrNetConnectedBoard.GetComponent<CSOnEnable>().Show();
        for (int i = 0; i < TrTypeOfDialog.Length; i++) {
            // Only the child whose index equals the enum's integer value stays active; a value
            // past the end of the array hides every child.
            TrTypeOfDialog[i].gameObject.SetActive(i == (int)_type);
        }

    }
}
