/*
 * Opens an in-game web view inside a frame marked by two transforms. Start parents this object to
 * the main camera and converts TrLeft and TrRight into screen insets. SetupUrl then creates or
 * reuses a UniWebView component and loads a page chosen by iCustomerTag. On the authorization
 * page, a redirect message carrying a code is forwarded to the channel handler and closes the
 * view. The close button or an app pause destroys the view and this object; the view's own close
 * request reports a cancelled authorization instead.
 */
using System;
using UnityEngine;

public class CSQuickLoadingYixin : MonoBehaviour {
	public Vector3 vPosOnCamera;
	public Transform TrLeft;
	public Transform TrRight;
	private int left = 0;
	private int right = 0;
	private int top = 0;
	private int bottom = 0;
	protected UniWebView _webView;
	protected string mUrl = string.Empty;
	protected string _errorMessage = string.Empty;
	public int iCustomerTag = 0;
	public SpriteText STTitle;
	// Use this for initialization
	void Start ()
	{
		transform.parent = Camera.mainCamera.transform;
		transform.localPosition = vPosOnCamera;
		// On retina iOS, screen pixels are divided by 2 to give the view's insets.
		int scale = UniWebViewHelper.RunningOnRetinaIOS() ? 2 : 1;
		float screenW = Screen.width;
		float screenH = Screen.height;
		Vector3 tl = Camera.mainCamera.WorldToScreenPoint(new Vector3(TrLeft.position.x,TrLeft.position.y,0));
		Vector3 tr = Camera.mainCamera.WorldToScreenPoint(new Vector3(TrRight.position.x,TrRight.position.y,0));
		// TrLeft marks the top-left corner and TrRight the bottom-right, and screen y grows
		// upward. Example: on a 1000x600 screen with TrLeft at (100, 500) and TrRight at (900,
		// 100), every inset is 100.
		left = (int)tl.x/scale;
		right = (int)(screenW-tr.x)/scale;
		top = (int)(screenH-tl.y)/scale;
		bottom = (int)tr.y/scale;
		SetupUrl();
	}



	public void SetupUrl()
	{
		_webView = GetComponent<UniWebView>();
		// Configuration, the title and handler subscription happen only when the component is
		// first added, so calling SetupUrl again never subscribes twice.
		if (_webView == null)
		{
			_webView = gameObject.AddComponent<UniWebView>();
			switch(iCustomerTag){
			case (int)CSQuickLoadingType.yixin:
					STTitle.Text = " 客服中心";
				break;
			case (int)CSQuickLoadingType.FeedBack:
					STTitle.Text = " 游戏论坛";
				break;
			default:
				break;
			}
			_webView.backButtonEnable = true;
			_webView.bouncesEnable = true;
			_webView.zoomEnable = true;
			_webView.loadOnStart = true;
			_webView.SetShowSpinnerWhenLoading(false);
			_webView.autoShowWhenLoadComplete = true;
			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnLoadComplete += OnLoadComplete;
			_webView.OnWebViewShouldClose += OnWebViewShouldClose;
		}
		// Insets and URL are reapplied on every call; a tag not listed below leaves the previous
		// URL.
		_webView.insets = new UniWebViewEdgeInsets(top,left,bottom,right);
		switch(iCustomerTag){
		case (int)CSQuickLoadingType.Authorization:
			_webView.url = "https://open.yixin.im/oauth/authorize?response_type=code&client_id="+PublishChannelHandler.Singleton.Channel.AppID;
			break;
		case (int)CSQuickLoadingType.yixin:
			_webView.url = "http://support.example/";
			break;
		case (int)CSQuickLoadingType.FeedBack:
			_webView.url = "http://forum.example/forum-63-1.html";
			break;
		}
		_webView.Load();
	}

	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		// Shows the view whether or not loading succeeded.
		webView.Show();
	}

	private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		Uri URLAsString = new Uri(message.rawMessage);
		if(message.rawMessage.Contains("oauth2_callback.html?code=")){
            {
                string query = URLAsString.Query;
                print(query);
                // Expects exactly one key=value pair named "code": "?code=abc" yields "abc", while
                // a query with more pairs splits into more than two parts and is ignored.
                if (query.StartsWith("?")) { query = query.Remove(0, 1); }
                string[] keyValPair = query.Split(new string[] { "=" }, System.StringSplitOptions.RemoveEmptyEntries);
                if (keyValPair.Length == 2)
                {
                    string code = keyValPair[1];
                    print(keyValPair[0]);
                    if (keyValPair[0]== "code")
                    {
                        PublishChannelHandler.Singleton.OnGetAuthCode(code);
                        CloseWebView(webView);
                    }
                }
            }
		}
	}
	
	public void CloseWebView(UniWebView webView){
		webView.Hide();
		// Unity destroys the component at the end of the frame, so the handlers can still be
		// detached after this call.
		Destroy(webView);
		webView.OnReceivedMessage -= OnReceivedMessage;
		webView.OnLoadComplete -= OnLoadComplete;
		webView.OnWebViewShouldClose -= OnWebViewShouldClose;
		_webView = null;
		Destroy(gameObject);
	}
	
	private void ClickCloseWebView()
	{
		// Unity's bool conversion is also false for a component that has already been destroyed.
		if(_webView)
		{
			CloseWebView(_webView);
		}
	}
	
	private bool OnWebViewShouldClose(UniWebView webView)
	{
		// Reacts only to the view this object owns; returning true lets that view close.
		if (webView == _webView) {
			PublishChannelHandler.Singleton.FireLoginProgressCallBack(CCChannelLoginStatus.Status_WebAuthCancel, "Webview授权取消.");
			_webView = null;
			return true;
		}
		return false;
	}

	void OnApplicationPause() {
		ClickCloseWebView();
	}

}
