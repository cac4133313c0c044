/*
 * Wraps the Umeng game analytics agent class on Android. SingletonHolder's static constructor
 * loads the agent class, passes it to UMGameAnalyticsTool.Init and fetches the current activity
 * once. The first use of Agent or Context triggers all of this, and each later call reuses the
 * same two objects.
 */
using UnityEngine;

/// <summary>
/// 友盟控制器.
/// </summary>
public class UmengController
{
    /// <summary>
    /// 单例引用
    /// </summary>
    private static class SingletonHolder
    {
        public static AndroidJavaClass instance_mobclick;
        public static AndroidJavaObject instance_context;
		/// <summary>
		/// A static constructor runs once, on first access to either field, so the class and the
		/// activity are always set up together.
		/// </summary>
		static SingletonHolder(){
			instance_mobclick = new AndroidJavaClass("com.umeng.analytics.game.UMGameAgent"); 

			  UMGameAnalyticsLibForAndroid.UMGameAnalyticsTool.Init(instance_mobclick);

			// Only the UnityPlayer class reference is disposed; the activity object is kept as the
			// context for every agent call.
			using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                instance_context = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
		}
    }
	/// <summary>
	/// Stays null until InitUmeng sets it, so onResume(appkey, channel) should come after
	/// InitUmeng, as EasySDK.Start does.
	/// </summary>
	public static string channel = null;



    public static void InitUmeng(string appkey)
    {
		channel = "suishenwan";
		UMGameAgentInit();
		// A level named "Game" is started right after init, at startup.
		Agent.CallStatic("startLevel", "Game");
    }
	/// <summary>
	/// 打开反馈.
	/// </summary>
	public static void UmengFeedBack()
	{
		using (AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject _jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
			// Feedback goes through the activity's own ShowFeedback, not the analytics agent.
			_jo.Call("ShowFeedback");
		}
	}

    /// <summary>
    /// Agent()
    /// </summary>
    /// <returns>UMGameAgent.class</returns>
    protected static AndroidJavaClass Agent
    {
        get { return SingletonHolder.instance_mobclick; }
    }
    /// <summary>
    /// Context
    /// </summary>
    /// <returns>Context</returns>
    protected static AndroidJavaObject Context
    {
        get { return SingletonHolder.instance_context; }
    }
    /// <summary>
    /// 初始化统计分析
    /// </summary>
    public static void UMGameAgentInit()
    {
        // Each of these helpers calls a static method on the agent class with the activity as
        // context.
        Agent.CallStatic("init", Context);
    }
    public static void onResume()
    {
        Agent.CallStatic("onResume", Context);
    }
	public static void onResume(string appkey,string channelId)
	{
		Agent.CallStatic("onResume", Context,appkey,channelId);
	}
    /// <summary>
    /// 停止会话
    /// </summary>
    public static void onPause()
    {
        Agent.CallStatic("onPause", Context);
    }
    public static void onKillProcess()
    {
        Agent.CallStatic("onKillProcess", Context);
    }
}
