using UnityEngine;

public class SSWPlatform {	
	public static void InitSSW(string appid, string secret){
		AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
		_jo.Call("SSWInit",appid,secret);
	}
	public static void ReportScore(string score){
		AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
		_jo.Call("SSWUpdateScore",score);
	}
	
	public static void ShowRank(){
		AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
		_jo.Call("SSWShowRank");
	}    
	public static void  ShowRank (bool order)
	{
		AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
		_jo.Call ("SSWShowRank", order);
	}
	
	public static void  ShowRank (bool order, string mode)
	{
		AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
		_jo.Call ("SSWShowRank", order, mode);
	}
}
