// Stand-in for the UniWebView plug-in: there is no browser here, so every load reports failure through OnLoadComplete.
using System.Runtime.CompilerServices;
using UnityEngine;

static class UniWebViewSetup
{
	// the scripts add the web view themselves when GetComponent<UniWebView>() finds none: no blank one for them
#pragma warning disable CA2255
	[ModuleInitializer]
#pragma warning restore CA2255
	internal static void Init()
	{
		Player.NoPlaceholders.Add("UniWebView");
	}
}

public struct UniWebViewMessage
{
	public string rawMessage;
}

public struct UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}
}

public static class UniWebViewHelper
{
	public static bool RunningOnRetinaIOS()
	{
		return false;
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public string url;
	public UniWebViewEdgeInsets insets;
	public bool loadOnStart;
	public bool autoShowWhenLoadComplete;
	public bool backButtonEnable = true;
	public bool bouncesEnable;
	public bool zoomEnable;
	bool mLoadPending;

	void Start()
	{
		if (loadOnStart)
		{
			Load();
		}
	}

	/// <summary>The answer comes a frame later, as a page load would: a failure, since nothing is fetched.</summary>
	public void Load()
	{
		mLoadPending = true;
	}

	void Update()
	{
		if (mLoadPending)
		{
			mLoadPending = false;
			if (OnLoadComplete != null)
			{
				OnLoadComplete(this, false, "No web view here: " + url);
			}
		}
	}

	public void Show()
	{
	}

	public void Hide()
	{
	}

	public void CleanCookie(string key = null)
	{
	}

	public void ShowToolBar(bool animate)
	{
	}

	public void HideToolBar(bool animate)
	{
	}

	public void SetShowSpinnerWhenLoading(bool show)
	{
	}
}
