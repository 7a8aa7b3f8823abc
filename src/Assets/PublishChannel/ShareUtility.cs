/*
 * Sends an image to a share target through the Android plugin, giving it as bytes, a URL or a file
 * path, with isSession converted to 1 or 0 for Java.
 */
using UnityEngine;
using PlatformInvoker;

    public class ShareUtility
    {     
		public ShareUtility()
        {
        }

        public void SendImageMessageWithData(bool isSession, byte[] imgData, string descrption)
        {
			// The byte form adds an empty string as a fourth argument, so this Java method takes
			// four parameters, unlike the URL and path forms.
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("SendImageMessageWithData", isSession ? 1 : 0, imgData, descrption, string.Empty);
		}
		public void SendImageMessageWithUrl(bool isSession, string url, string descrption)
		{
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("SendImageMessageWithUrl", isSession ? 1 : 0, url, descrption);
		}
		public void SendImageMessageWithPath(bool isSession, string path, string descrption)
		{
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("SendImageMessageWithPath", isSession ? 1 : 0, path, descrption);
		}
		
		public void ShareImageMessageToWX(bool isSession, byte[] imgData, string descrption)
		{
			PublishChannelHandler.Singleton.AnrdoidPlguinInstance.Call("ShareImageToWx", isSession ? 1 : 0, imgData, descrption);
		}
    }
