/*
 * Forwards ranking calls to SSW* methods on the current Android activity: init with app id and
 * secret, score report, and leaderboard display.
 */
using UnityEngine;

public class SSWPlatform {	
	public static void InitSSW(string appid, string secret){
		AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
		_jo.Call("SSWInit",appid,secret);
	}
	/// <summary>
	/// The score is sent as a string, so the caller formats it. The using blocks release the JNI
	/// references after the call.
	/// </summary>
	public static void ReportScore(string score){
		using (AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			_jo.Call("SSWUpdateScore",score);
		}
	}
	
	public static void ShowRank(){
		using (AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			_jo.Call("SSWShowRank");
		}
	}    
	/// <summary>
	/// The three ShowRank overloads pass zero, one or two arguments to the same Java name, so the
	/// activity needs a matching overload for each.
	/// </summary>
	public static void  ShowRank (bool order)
	{
		using (AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			_jo.Call ("SSWShowRank", order);
		}
	}
	
	public static void  ShowRank (bool order, string mode)
	{
		using (AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			_jo.Call ("SSWShowRank", order, mode);
		}
	}
}
