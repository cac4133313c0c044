/*
 * Sends share setup and share requests to the current Android activity's initShare and openShare
 * methods.
 */
using UnityEngine;

public class SocialSdkController
{
	public static void InitSocial (string umengAppKey, string title, string content, string url, bool useQQ, bool useWeixin, bool useWeibo) {
		// The bools are boxed into object[] so the seven values go through as separate Java
		// arguments, in this order.
		object[] initargs = {umengAppKey,title, content, url, useQQ, useWeixin, useWeibo};
		AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
		_jo.Call("initShare", initargs);
	}
	
	public static void OpenShare (string shareContent,string shareTitle) {
		Debug.Log(shareTitle);
		using (AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			_jo.Call("openShare",shareContent,shareTitle);
		}
	}
	
	public static void OpenShare (string shareContent) {
		// The one-argument form sends an empty title.
		OpenShare(shareContent,"");
	}
	
}
