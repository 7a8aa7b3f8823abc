/*
 * Downloads an image whenever TargetUrl changes and raises OnUrlImageRetieved with the resulting
 * texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CCGameBillboard
    : MonoBehaviour
{
    public delegate void EventOnUrlImageRetieved (Texture2D texture); 
    public event EventOnUrlImageRetieved OnUrlImageRetieved;
    
    protected string mTargetUrl = string.Empty;
  
    IEnumerator RetrieveImg ()
    {
        WWW www = new WWW (mTargetUrl);
        
        yield return www;
        if (OnUrlImageRetieved != null)
        {
            OnUrlImageRetieved (www.texture);
        }
    }
  
    public string TargetUrl
    {
        get
        {  
            return mTargetUrl;
        }
        set
        {
            // Assigning the same URL again starts no new download. Each different value starts its
            // own coroutine, and each one raises the event when it finishes.
            if (mTargetUrl == value)
                return;
            mTargetUrl = value;
            this.StartCoroutine (RetrieveImg ());
        }
    }
}
