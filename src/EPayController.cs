/*
 * Calls named methods on the current Android activity for payment: init, order, more games and
 * exit. Every method looks up UnityPlayer.currentActivity on each call, so these work only in an
 * Android player.
 */
using UnityEngine;

public class EPayController
{
    public static void InitEPay(string succobject,string succmethod,string failobject,string failmethod){
        // The order is success object, success method, fail object, fail method; the Java side
        // gets the names of a Unity GameObject and its methods to call back.
        string[] initargs = {succobject, succmethod,failobject,failmethod};
        AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
        // Casting to object[] passes the four strings as four separate Java arguments, not one
        // array argument.
        _jo.Call("Unity_Init", (object[])initargs);
    }
    public static void EPayOrder(string paycode){
        AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
        _jo.Call("Unity_Pay", paycode);
    }	
    public static void EPayMore(){
        AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
        _jo.Call("Unity_MoreGame");
    }	
    public static void EPayExit(){
        AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity");
        _jo.Call("Unity_ExitGame");
    }	
}
