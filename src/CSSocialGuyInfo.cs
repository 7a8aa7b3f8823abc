/*
 * Holds data for one social contact: its id, name, score, in-game and invited flags, icon URL and
 * icon texture. An event fires whenever the texture is assigned.
 */
using UnityEngine;

public class CSSocialGuyInfo {
	
    public delegate void EventOnIconRetrived(Texture2D icon);
    /// <summary>
    /// Raised from the ProfileTex setter; it stays silent when nobody has subscribed.
    /// </summary>
    public event EventOnIconRetrived OnIconRetrived;


    /// <summary>
    /// Only reachable through Retrived; nothing in this class sets it.
    /// </summary>
    private bool				mRetrived = false;
    protected string			mName 			= string.Empty;
    protected string			mID 			= string.Empty;
    protected Texture2D 		mProfileTex 	= null;
    protected float 			mScore 			= 0;
    protected bool 				mIsInGame 		= false;
    protected string			mIconUrl		= string.Empty;
    protected bool				mIsGetIcon		= false;
    protected bool				mIsInvited		= false;
	public CSSocialGuyInfo() {
	}

    /// <summary>
    /// Sets only the id and name; every other field keeps its default.
    /// </summary>
    public CSSocialGuyInfo(string id, string name)
    {
        mID     =   id;
        mName   =   name;
    }

    public string Name{
        get { return mName; }
        set { mName = value; }
    }

    public string ID{
        get { return mID; }
        set { mID = value; }
    }

    public Texture2D ProfileTex
    {
        get { return mProfileTex; }
        // Assigning a texture, even null, marks the icon as obtained and notifies subscribers
        // synchronously.
        set
        {
            mProfileTex = value;
            mIsGetIcon = true;
            if (OnIconRetrived != null)
                OnIconRetrived(mProfileTex);
        }
    }

    public float Score{
        get { return mScore; }
        set { mScore = value; }
    }

    public bool IsInGame{
        get { return mIsInGame; }
        set { mIsInGame = value; }
    }

    public string IconUrl{
        get { return mIconUrl; }
        set { mIconUrl = value; }
    }

    public bool IsGetIcon{
        get { return mIsGetIcon; }
        set { mIsGetIcon = value; }
    }
    
    public bool IsInvited{
        get { return mIsInvited; }
        set { mIsInvited = value; }
    }

    public bool Retrived {
        get { return mRetrived; }
        set { mRetrived = value; }
    }
}
