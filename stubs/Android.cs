// Stand-in for the Android side that the scripts reach through Unity's Java bridge: the activity behind
// com.unity3d.player.UnityPlayer.currentActivity (billing, share, feedback, more games, exit, ranking
// platform) and the analytics agent com.umeng.analytics.game.UMGameAgent. Each call is printed with its
// arguments; answers reach the game as UnitySendMessage does. The billing answers unpaid unless a
// test's own call sets AndroidActivity.billingPays.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public virtual void Call(string method, params object[] args) { throw new Exception("no Java method " + className + "." + method); }

        public void Dispose() { }

        public override string ToString() { return className.Split('.').Last(); }

        protected void Print(string method, object[] args) { Console.WriteLine("android: " + this + "." + method + "(" + string.Join(", ", args) + ")"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        const string player = "com.unity3d.player.UnityPlayer", agent = "com.umeng.analytics.game.UMGameAgent";
        static readonly string[] agentMethods = { "init", "startLevel", "onResume", "onPause", "onKillProcess" };

        public AndroidJavaClass(string className) : base(className)
        {
            if (className != player && className != agent) throw new Exception("no Java class " + className);
        }

        public T GetStatic<T>(string field)
        {
            if (className != player || field != "currentActivity") throw new Exception("no Java field " + className + "." + field);
            return (T)(object)AndroidActivity.current;
        }

        public void CallStatic(string method, params object[] args)
        {
            if (className != agent || !agentMethods.Contains(method)) base.Call(method, args);
            Print(method, args);
        }
    }

    public class AndroidActivity : AndroidJavaObject
    {
        /// <summary>Set only by a test's own call: the billing then answers paid.</summary>
        public static bool billingPays;
        internal static readonly AndroidActivity current = new AndroidActivity();
        static readonly string[] methods = { "Unity_Init", "Unity_Pay", "Unity_ExitGame", "Unity_MoreGame", "openShare", "initShare", "ShowFeedback", "SSWInit", "SSWUpdateScore", "SSWShowRank" };
        object[] payCallbacks;

        AndroidActivity() : base("com.unity3d.player.UnityPlayerActivity") { }

        public override void Call(string method, params object[] args)
        {
            if (!methods.Contains(method)) base.Call(method, args);
            Print(method, args);
            if (method == "Unity_Init") payCallbacks = args;
            if (method == "Unity_Pay") Answer((string)payCallbacks[billingPays ? 0 : 2], (string)payCallbacks[billingPays ? 1 : 3], args[0]);
            if (method == "openShare") Answer("EasySDK", "ShareCallBack", null);
            if (method == "Unity_ExitGame") Application.Quit();
        }

        static void Answer(string target, string method, object value)
        {
            Console.WriteLine("android: answers " + target + "." + method + "(" + value + ")");
            GameObject.Find(target).SendMessage(method, value);
        }
    }
}

namespace UMGameAnalyticsLibForAndroid
{
    /// <summary>The analytics plug-in: prints that it is set up.</summary>
    public static class UMGameAnalyticsTool
    {
        public static void Init(UnityEngine.AndroidJavaClass agent) { Console.WriteLine("analytics: plug-in set up for " + agent); }
    }
}
