using UnityEngine;
using System.Runtime.InteropServices;
public class EasySDK : MonoBehaviour {
	
	public static EasySDK Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(EasySDK)) as EasySDK;
				if (instance == null)
				{
					instance = new GameObject("EasySDK").AddComponent<EasySDK>();
				}
			}
			return instance;
		}
	}	
	private static EasySDK instance;
	public string umengAppKey = "YOUR_UMENG_APP_KEY";
	
	/// <summary>
	/// 分享到qq空间/qq好友?
	/// </summary>
	public bool shareUseQQ = true;	
	/// <summary>
	/// 是否分享到微信.
	/// </summary>
	public bool shareUseWeixin = true;	
	/// <summary>
	/// 是否分享到微博.
	/// </summary>
	public bool shareUseWeibo = true;	
	public string weixinAppId = "YOUR_WEIXIN_APP_ID";	
	public string weixinAppSecret = "YOUR_WEIXIN_APP_SECRET";	
	public string qqAppId = "YOUR_QQ_APP_ID";
	
	public string qqAppSecret = "YOUR_QQ_APP_SECRET";
	
	public string shareTitle = "分享标题";
	
	private string shareContent = "分享内容";	
	public string shareUrl = "http://www.sharesite.example";	
	
	/// <summary>
	/// 分享图片，只支持android，ios端把要设置的图片覆盖到对应位置的图片。
	/// </summary>
	public Texture2D shareimg;	
	/// <summary>
	/// 芒果的mogokey.
	/// </summary>
	private string adsMogoKey = "YOUR_ADSMOGO_KEY";	
	[DllImport("__Internal")]
	public static extern void _umengShare(string shareContent);	
	[DllImport("__Internal")]
	public static extern void _umengFeedBack();	
	
	[DllImport("__Internal")]
	public static extern void _initAds(int adsPoint);	
	[DllImport("__Internal")]
	public static extern void _showAds();	
	[DllImport("__Internal")]
	public static extern void _hideAds();	
	[DllImport("__Internal")]
	public static extern void _purchases(string productID);
	
	private bool isPause = true;
	
	public GameObject eCallBackGameObjecy;
	
	public string eCallBackSuccessMethod = "PaySuccess";
	
	public string eCallBackFailMethod = "PayFail";
		
	void Awake() {
		Debug.Log("awake+++++++EasySDK");
		
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			if(eCallBackGameObjecy){
				Debug.Log("EInit");
				EPayController.InitEPay(eCallBackGameObjecy.name,eCallBackSuccessMethod,eCallBackGameObjecy.name,eCallBackFailMethod);
			}
		}
		else
		{
			if (instance != this)
			{
				Destroy(gameObject);
				return;
			}
	
		}
	}	
	void Start() {
#if UNITY_ANDROID
		UmengController.InitUmeng(umengAppKey);
		UmengController.onResume(umengAppKey,UmengController.channel);
#endif
		
		SocialSdkController.InitSocial(umengAppKey, shareTitle, shareContent, shareUrl, shareUseQQ, shareUseWeixin, shareUseWeibo);
	}
	void OnApplicationPause(bool pauseStatus) {
		isPause = pauseStatus;
		if (isPause) {
#if UNITY_ANDROID
			UmengController.onPause();
#endif
		}else
		{
			
#if UNITY_ANDROID
			UmengController.onResume(umengAppKey,UmengController.channel);
#endif
		}
		isPause = !isPause;
		
	}	
	void OnApplicationQuit() {
#if UNITY_ANDROID
		UmengController.onKillProcess();
#endif
	}	
	
	private void UmengShare(string shareContent) {
#if UNITY_ANDROID
		SocialSdkController.OpenShare(shareContent);
#endif
	}
	
	private void UmengShare(string shareContent,string shareTitle) {
#if UNITY_ANDROID
		SocialSdkController.OpenShare(shareContent,shareTitle);
#endif
	}
	private void UmengFeedBack() {
#if UNITY_ANDROID
		UmengController.UmengFeedBack();
#endif
	}
	private void EPay(string paycode)
	{
		if (eCallBackGameObjecy != null)
		{
			EPayController.EPayOrder(paycode);
		}
		
	}	
	private void EPayMore()
	{
		if (eCallBackGameObjecy != null)
		{
			EPayController.EPayMore();
		}
	}	
	private void EPayExit()
	{
		if (eCallBackGameObjecy != null)
		{
#if UNITY_ANDROID
			EPayController.EPayExit();
#else
			Application.Quit();
#endif
		}
	}	
	public void PaySuccess(string paycode)
	{
		switch(paycode)
		{
		case "5113946":
			ShopManager.GetInstance.Pay();
			break;
		case "5113947":
			ShopManager.GetInstance.Fuhuo();
			break;
		case "5113948":
			ShopManager.GetInstance.Pass();
			break;
		}
		Debug.Log("cjh");
	}	
	public void PayFail()
	{
		
	}	    
	public static void CallShare(string shareContent) {
		instance.UmengShare(shareContent);
	}
	public static void CallShare(string shareContent,string shareTitle) {
		instance.UmengShare(shareContent,shareTitle);
	}
	/// <summary>
	/// 调用反馈.
	/// </summary>
	public static void CallFeedBack() {
		instance.UmengFeedBack();
		
	}
	/// <summary>
	/// 初始化广告.如果需要对特定端口广告透明，选中空格端口，如果没有可以设置成-1";
	/// </summary>
	/// <param name="adsPoint">
	/// A <see cref="System.Int32"/>
	/// 1.盒子起飞前;
	/// 2.关卡选择;
	/// 3.退出界面后;
	/// 4.分享有奖;
	/// 5.开始界面;
	/// 6.加载菜单
	/// </param>
	public static void CallInitAds(int adsPoint) {
	}
	
	/// <summary>
	/// 显示全屏广告
	/// </summary>
	public static void CallShowAds() {
	}
	
	/// <summary>
	/// 隐藏全屏广告.
	/// </summary>
	public static void CallHideAds() {
	}
	
	public static void CallPurchases(string productID){
	}
	
	public static void CallPay(string paycode)
	{
		instance.EPay(paycode);
		
	}	
	public static void CallMore()
	{
		instance.EPayMore();
	}	
	public static void CallExit()
	{
		instance.EPayExit();
	}
	public void SSWSdkConfig(string orientationStr) {
		SDKUtil.AndriodConfig(shareimg,umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret,orientationStr);
		SDKUtil.IOSConfig(umengAppKey,weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle,shareUrl,adsMogoKey);
	} 	
	
	public void ShareCallBack() {
		Debug.Log("UnityShareCallBack");
	}	
	
	public void ShareCallBackFailed() {
		Debug.Log("UnityShareCallBackFailed");
	}	
}
