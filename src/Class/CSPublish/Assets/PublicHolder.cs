/*
 * Unity component that publishes itself through the static Instance and, when InitHolder is
 * called, initialises the assigned global data and network callback objects. It then creates a
 * separate GameObject with a PublishChannelHandler configured from ChannelTypes, and finally
 * initialises the SystemEnv singleton. Three native functions are bound from "__Internal", the
 * name Unity uses for statically linked native code.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class PublicHolder : MonoBehaviour
{

	[DllImport("__Internal")]
	public static extern void GetVerdorID();
	
	[DllImport("__Internal")]
	public static extern void GetIDFA();
	[DllImport("__Internal")]
	public static extern void rateApp();

    public CSGlobalData GlobalData;

    public CSWordsInNinja WordsInNinja;

    public CSNetWorkCallBack NetworkCallback;

	public PublishChannelHandler PublishChannelHanderer;
	
	public PublishChannelTypes ChannelTypes = PublishChannelTypes.Channel_Yixin;
    public static PublicHolder Instance = null;

    public bool mIsLoggin;

	protected bool mIsReLoggin;
	
    void Awake()
    {
        // Set in Awake, so Instance is null until a holder has woken and then refers to the most
        // recently woken one.
        Instance = this;
    }

    public void InitHolder()
    {
        if (GlobalData != null)
        {
            GlobalData.InitAllMembers();
        }
		
       if (NetworkCallback != null)
            NetworkCallback.InitAllMembers();
		
		GameObject channelGameObject = new GameObject("PublishChannelHandler");
		PublishChannelHanderer = channelGameObject.AddComponent<PublishChannelHandler>();
		PublishChannelHanderer.ChannelType = ChannelTypes;
		PublishChannelHanderer.InitChannel();
			
		MobileClient.SystemEnv pSysEnv = MobileClient.SystemEnv.GetInstance();
		if( null == pSysEnv || pSysEnv.Init() == false )
		{
			Debug.LogError("init System Env failed");
			return;
        }
	}

	public bool IsReLoggin
	{
		get { return mIsReLoggin; }
		set { mIsReLoggin = value; }
	}
}
