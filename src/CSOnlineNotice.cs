/*
 * Shows a web page in a native web view fitted between two marker transforms on screen. Start
 * parents the panel to the main camera, turns the markers into edge insets, and loads either the
 * next loading-notice address or UrlOnGame through SetupUrl, which creates and configures the
 * UniWebView component on first use. Closing a loading notice moves on to the next address until
 * none is left. An application pause tears the web view down, and a repeating invoke rebuilds it
 * from mUrl.
 */
using UnityEngine;


public class CSOnlineNotice : MonoBehaviour
{
    public Vector3 vPosOnCamera;
    public Transform TrLeft;
    public Transform TrRight;
    public Transform TrWaitCircle;
    public SpriteText STOnlineCount;
    
    private int left;
    private int right;
    private int top;
    private int bottom;


    protected UniWebView _webView ;
    protected string mUrl = string.Empty;

    protected string _errorMessage = string.Empty;

    public bool isSystemLoading = true;
    public string UrlOnGame = string.Empty;
    public bool isCustomerService = false;
    public string title;
    public SpriteText STTitle;

    private bool isPause = false;
    private bool isFocus = false;

    // Use this for initialization
    void Start()
    {
        transform.parent = Camera.mainCamera.transform;
        transform.localPosition = vPosOnCamera;

        // UniWebView insets are in points, so pixel positions are halved on a Retina iOS screen;
        // e.g. a marker 200 pixels from the left becomes an inset of 100.
        float scale = UniWebViewHelper.RunningOnRetinaIOS() ? 2 : 1;

        float width = Screen.width;
        float height = Screen.height;

        Vector3 point1 = Camera.mainCamera.WorldToScreenPoint(new Vector3(TrLeft.position.x, TrLeft.position.y, 0));
        Vector3 point2 = Camera.mainCamera.WorldToScreenPoint(new Vector3(TrRight.position.x, TrRight.position.y, 0));

        // TrLeft marks the top-left corner and TrRight the bottom-right. Screen y grows upward, so
        // top is measured down from the screen height to TrLeft and bottom is measured up from 0
        // to TrRight.
        left = (int)(point1.x / scale);
        right = (int)((width - point2.x) / scale);
        top = (int)((height - point1.y) / scale);
        bottom = (int)(point2.y / scale);

        PublicHolder.Instance.GlobalData.Logger(" start Online notice " + isSystemLoading, false);

        if (isSystemLoading)
        {
            string url = PublicHolder.Instance.GlobalData.NoticeSystem.GetLoadingOnlineNoticeAddress();
            SetupUrl( url);
        }
        else
        {
            SetupUrl( UrlOnGame);
        }
    }

    public void SetupUrl(string url)
    {
        PublicHolder.Instance.GlobalData.Logger(" online notice set up url " + url, false);

        // An empty address leaves any existing web view as it is and skips the load.
        if (url == string.Empty)
        {
            return;
        }

        if (isSystemLoading)
        {
            // Loading notices show OnlineIndex over OnlineNoticeCount, e.g. (2/5).
            STOnlineCount.Text = "(" + PublicHolder.Instance.GlobalData.NoticeSystem.OnlineIndex + "/" +
                PublicHolder.Instance.GlobalData.NoticeSystem.OnlineNoticeCount + ")";
        }
        else
        {
            STOnlineCount.Text = string.Empty;
        }

        mUrl = url;

        // A component already on the object is reused with its earlier settings; only a newly
        // added one is configured and subscribed.
        _webView = gameObject.GetComponent<UniWebView>();

        if (_webView == null)
        {
            _webView = gameObject.AddComponent<UniWebView>();
            
            // Cookies are cleared for every page except customer-service ones, which get their
            // title label instead. An exception here is printed and does not stop setup.
            if (!isCustomerService)
            {
                try
                {
                    _webView.CleanCookie(null);
                }
                catch (System.Exception e)
                {
                    print(" on set up url " + e.Message);
                }
            }
            else
            {
                STTitle.Text = title;
            }

			_webView.backButtonEnable = true;
			_webView.bouncesEnable = true;
            _webView.zoomEnable = true;
            _webView.loadOnStart = true;
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.autoShowWhenLoadComplete = true;
            _webView.OnReceivedMessage -= OnReceivedMessage;
            _webView.OnLoadComplete -= OnLoadComplete;
            _webView.OnWebViewShouldClose -= OnWebViewShouldClose;
            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.OnWebViewShouldClose += OnWebViewShouldClose;
        }

        // Insets and url are applied on every call, whether the view was reused or newly added.
        _webView.insets = new UniWebViewEdgeInsets(top, left, bottom, right);
        _webView.url = mUrl;
        _webView.Load();

        TrWaitCircle.gameObject.SetActive(true);
    }

    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        // The view is shown even when loading fails; the error is only logged.
        TrWaitCircle.gameObject.SetActive(false);

        webView.Show();

        if (!success)
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
        }
    }

    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {

    }

    public void CloseWebViewExternal()
    {
        if (_webView)
        {
            CloseWebView(_webView);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void CloseWebView(UniWebView webView)
    {
        webView.Hide();

        Destroy(webView);
        webView.OnReceivedMessage -= OnReceivedMessage;
        webView.OnLoadComplete -= OnLoadComplete;
        webView.OnWebViewShouldClose -= OnWebViewShouldClose;

        // Clearing the field lets CloseWebViewExternal and LateSetupUrl see that no view exists.
        _webView = null;

        Destroy(gameObject);
    }

    /// <summary>
    /// Same teardown as CloseWebView, but the panel object survives so LateSetupUrl can rebuild the
    /// view.
    /// </summary>
    public void CloseWebViewForAWhile(UniWebView webView)
    {
        webView.Hide();
        Destroy(webView);
        webView.OnReceivedMessage -= OnReceivedMessage;
        webView.OnLoadComplete -= OnLoadComplete;
        webView.OnWebViewShouldClose -= OnWebViewShouldClose;
        _webView = null;
    }

    private bool OnWebViewShouldClose(UniWebView webView)
    {
        // Returns false in both branches; for the current view the panel also closes itself
        // through CloseWebView.
        if (webView == _webView)
        {
            CloseWebView(webView);
            return false;
        }
        return false;
    }

    void ClickCloseNoticeSystem()
    {
        // Closing a loading notice asks for the next address and loads it into the same panel;
        // when none is left, the panel closes.
        if (isSystemLoading)
        {
            mUrl = PublicHolder.Instance.GlobalData.NoticeSystem.GetLoadingOnlineNoticeAddress();
            
            if (!string.IsNullOrEmpty(mUrl))
            {
                SetupUrl(mUrl);
            }
            else
            {
                CloseWebViewExternal();
            }
        }
        else
        {
            CloseWebViewExternal();
        }
    }



    void OnEnable()
    {
        isPause = false;
        isFocus = false;
    }

    void OnApplicationPause()
    {
        if (_webView != null)
        {
            CloseWebViewForAWhile(_webView);
        }

        // CancelInvoke first so repeated pauses leave one repeating call. LateSetupUrl cancels
        // itself on its first run and rebuilds the view from mUrl if the view is gone.
        CancelInvoke("LateSetupUrl");
        InvokeRepeating("LateSetupUrl",0.1f,0.1f);
    }

    void LateSetupUrl()
    {
        if (_webView == null)
        {
            SetupUrl(mUrl);
        }

        CancelInvoke("LateSetupUrl");
    }

    void OnDestroy()
    {
        if (isSystemLoading)
        {
            CSNinja.singleNinja.ShowLoadingPopUp();
        }
    }
}
