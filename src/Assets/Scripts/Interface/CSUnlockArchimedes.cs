/*
 * Opens a web view on an OAuth authorization page, fitted between two marker transforms, and
 * reports the login outcome to the character controller. Start pins the panel to the main camera,
 * turns the markers' screen positions into web view insets, then loads the page. Messages from the
 * page are matched by their text. A login return or an authorization code closes the view and
 * reports success, while another key in the callback reports failure. Closing unsubscribes every
 * handler and destroys both the web view component and this panel's GameObject.
 */
using UnityEngine;
using System;

public class CSUnlockArchimedes : MonoBehaviour {

	public Vector3 vPosOnCamera;
    public Transform TrLeft;
    public Transform TrRight;
    private int left;
    private int right;
    private int top;
    private int bottom;

    protected UniWebView _webView;
    protected string _errorMessage = string.Empty;

	// Use this for initialization
	void Start () {
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;

        // Insets are divided by 2 on retina iOS, turning pixel distances into points.
        int _ratina = UniWebViewHelper.RunningOnRetinaIOS() ? 2 : 1;
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        Vector3 v1 = Camera.mainCamera.WorldToScreenPoint(new Vector3(TrLeft.position.x, TrLeft.position.y, 0));
        Vector3 v2 = Camera.mainCamera.WorldToScreenPoint(new Vector3(TrRight.position.x, TrRight.position.y, 0));
        // Screen y grows upward, so TrLeft sets the left and top distances and TrRight sets the
        // right and bottom distances from the screen edges. Example: on a 1136x640 retina screen,
        // TrLeft at pixel (100, 540) gives left 100/2 = 50 and top (640-540)/2 = 50.
        left = (int)v1.x / _ratina;
        right = (int)(screenWidth - v2.x) / _ratina;
        top = (int)(screenHeight - v1.y) / _ratina;
        bottom = (int)v2.y / _ratina;

        DoYixinWebActivation();
	}

    public void DoYixinWebActivation()
    {
        // Setup and handler subscription happen only when the component has to be added. An
        // existing UniWebView on the object is reused with its settings as they are, while the
        // insets, URL and Load below run either way.
        _webView = GetComponent<UniWebView>();
        if (_webView == null)
        {
            _webView = gameObject.AddComponent<UniWebView>();
            try
            {
                _webView.CleanCookie();
            }
            catch (Exception ex)
            {
                print(ex.ToString());
            }
            _webView.backButtonEnable = true;
            _webView.bouncesEnable = true;
            _webView.zoomEnable = true;
            _webView.ShowToolBar(true);
            _webView.HideToolBar(false);
            _webView.SetShowSpinnerWhenLoading(false);
            _webView.autoShowWhenLoadComplete = true;

            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.OnLoadComplete += OnLoadComplete;
            
            _webView.OnWebViewShouldClose += OnWebViewShouldClose;
            _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
        }
        int ratio = UniWebViewHelper.RunningOnRetinaIOS() ? 2 : 1;
        int screenHeight = Screen.height / (2 * ratio);
        // Passed in top, left, bottom, right order, using the edge distances computed in Start.
        _webView.insets = new UniWebViewEdgeInsets(top, left, bottom, right);

        _webView.url = "https://open.yixin.im/oauth/authorize?" +
                        "response_type=code" + 
                        "&client_id=YIXIN_CLIENT_ID";

        _webView.Load();
    }
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        // A failed load keeps its message in _errorMessage and closes the whole panel.
        if (success)
        {
            webView.Show();
        }
        else
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
            _errorMessage = errorMessage;
            CloseWebView(webView);
        }
    }
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Uri url = new Uri(message.rawMessage);
        // Two shapes of message are recognised by substring; anything else is ignored and the view
        // stays open.
        if (message.rawMessage.Contains("fromLogin=true") &&
            message.rawMessage.Contains("YIXIN_CLIENT_ID"))
        {
            CloseWebView(webView);

            if (CSBtnManager.singleBtnManager.theObjCharacter != null)
            {
                CSBtnManager.singleBtnManager.theObjCharacter.GetComponent<CSCharacterControl>().OnYixinAuthBack(true);
            }
            return;
        }
        else if (message.rawMessage.Contains("oauth2_callback.html?code="))
        {
            string query = url.Query;

            // Strip any leading "?" so it is not in the first key or value
            if (query.StartsWith("?"))
            {
                query = query.Remove(0, 1);
            }

            // Only a query of exactly one key=value pair goes on. For example "?code=abc" becomes
            // "code=abc" and splits into [code, abc], while a query with a second parameter or an
            // '=' inside the value gives more pieces and is ignored.
            string[] keyAndValue = query.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);

            if (keyAndValue.Length == 2)
            {
                string code = keyAndValue[1];
                print(keyAndValue[0]);

                if (keyAndValue[0] == "code")
                {
                    CloseWebView(webView);

                    if (CSBtnManager.singleBtnManager.theObjCharacter != null)
                    {
                        CSBtnManager.singleBtnManager.theObjCharacter.GetComponent<CSCharacterControl>().OnYixinAuthBack(true);
                    }
                }
                else
                {
                    // A different key reports failure but leaves the view open.
                    if (CSBtnManager.singleBtnManager.theObjCharacter != null)
                    {
                        CSBtnManager.singleBtnManager.theObjCharacter.GetComponent<CSCharacterControl>().OnYixinAuthBack(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends the panel's life. Handlers come off first so no callback reaches a destroyed object,
    /// then the component and this GameObject are destroyed, and the field is set to null.
    /// </summary>
    public void CloseWebView(UniWebView webView)
    {
        webView.Hide();
        webView.OnReceivedMessage -= OnReceivedMessage;
        webView.OnLoadComplete -= OnLoadComplete;
        webView.OnWebViewShouldClose -= OnWebViewShouldClose;
        webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
        Destroy(webView);
        _webView = null;

        Destroy(gameObject);
    }

    /// <summary>
    /// Agrees to close only the view this panel owns, and clears the field so ClickCloseWebView
    /// will not act on it again; any other view is refused.
    /// </summary>
    bool OnWebViewShouldClose(UniWebView webView)
    {
        if (webView == _webView)
        {
            _webView = null;
            return true;
        }
        return false;
    }

    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.Log("js result: " + result);
    }

    void ClickCloseWebView()
    {
        // Unity's object test, false once the field is cleared or the component destroyed.
        if (_webView)
        {
            CloseWebView(_webView);
        }
    }
}
