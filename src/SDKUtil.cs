/*
 * Rewrites SDK settings into plugin files under the project's Assets folder: the Android manifest
 * and an iOS header. Each file is read in full line by line, matching lines are replaced
 * wholesale, and the result is written back over the same path. The Android path also stores the
 * share image as PNG-encoded bytes under shareimg.jpg.
 */
using UnityEngine;
using System.IO;
public class SDKUtil {
	
	/// <summary>
	/// 把SDK的信息设置到工程里.
	/// </summary>
	public static void AndriodConfig(Texture2D shareimg,string umengAppKey,string weixinAppId,string weixinAppSecret,string qqAppId,string qqAppSecret,string orientationStr) {
		string andriodManifest = Application.dataPath + "/Plugins/Android/AndroidManifest.xml";		
		// The whole file is read and the reader closed before saveFile reopens the same path with
		// FileMode.Create, which truncates it.
		string manifestStr = readAndriodFile(andriodManifest,umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret,orientationStr);	
		saveFile(andriodManifest, manifestStr);
		if(shareimg != null)
		{
			string shareimgpath = Application.dataPath+"/Plugins/Android/res/drawable-ldpi/shareimg.jpg";		
			using (BinaryWriter bw = new BinaryWriter(new FileStream(shareimgpath, FileMode.Create)))
			{
				// EncodeToPNG needs a readable texture, which is why the else branch asks for one.
				bw.Write(shareimg.EncodeToPNG());
				bw.Flush();           
				bw.Close();			
			}
			Debug.Log("commit succuss");
		}else
		{
			Debug.LogError("请先把要分享的图片设置成readable，然后拖到EasySDK的shareimg");
		}
		
	}	
	public static void IOSConfig(string umengAppKey,string weixinAppId,string weixinAppSecret,string qqAppId,string qqAppSecret,string shareTitle,string shareUrl,string adsMogoKey) {
		string path = Application.dataPath + "/Plugins/iOS/MyParameters.h";		
		string parasStr = readIOSFile(path,umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle,shareUrl,adsMogoKey);		
		saveFile(path, parasStr);		
	}
	
	
	
	/// <summary>
	/// 读Andriod里AndroidManifest文件.
	/// </summary>
	/// <returns>
	/// A <see cref="string"/>
	/// </returns>
	public static string readAndriodFile(string path,string umengAppKey,string weixinAppId,string weixinAppSecret,string qqAppId,string qqAppSecret,string orientationStr) {		
		// A line is replaced when it contains both the key and "meta-data", and the whole line is
		// swapped, so indentation and any other attributes on it are lost. Line endings come out
		// as "\n".
		StreamReader re = File.OpenText (path);
		string input = string.Empty ;
		string outputStr = string.Empty ;
		while((input=re.ReadLine()) != null){
			
			if(input.Contains("UMENG_APPKEY") && input.Contains("meta-data"))
			{
				input = "<meta-data android:name=\"UMENG_APPKEY\" android:value=\""+umengAppKey+"\"/>";
			}
			// The Umeng and Weixin lines are replaced even when the value is null; string
			// concatenation turns null into "", giving android:value="". The QQ lines below keep
			// the old line on null.
			if(input.Contains("weixinAppID") && input.Contains("meta-data"))
			{
				input = "<meta-data android:name=\"weixinAppID\" android:value=\""+weixinAppId+"\"/>";
			}
			if(input.Contains("weixinAppSecret") && input.Contains("meta-data"))
			{
				input = "<meta-data android:name=\"weixinAppSecret\" android:value=\""+weixinAppSecret+"\"/>";
			}
			if(input.Contains("qqAppID") && input.Contains("meta-data") && qqAppId != null)
			{
				input = "<meta-data android:name=\"qqAppID\" android:value=\""+qqAppId+"\"/>";
			}
			
			if(input.Contains("qqAppSecret") && input.Contains("meta-data") && qqAppSecret != null )
			{
				input = "<meta-data android:name=\"qqAppSecret\" android:value=\""+qqAppSecret+"\"/>";
			}            	
			// orientationStr must be non-null once such a line is met. E.g. "LandscapeLeft" or
			// "AutoRotation" becomes "landscape" and "PortraitUpsideDown" becomes "portrait";
			// other values are written as given. The line becomes only this attribute, so anything
			// else on it is dropped.
			if(input.Contains("android:screenOrientation"))
			{
				if(orientationStr.Contains("Landscape") || orientationStr.Contains("AutoRotation"))
				{
					orientationStr="landscape";
				}
				if(orientationStr.Contains("Portrait"))
				{
					orientationStr="portrait";
				}
				input="android:screenOrientation=\""+orientationStr+"\"";
			}
			outputStr = outputStr + input + "\n";
		}
		re.Close();
		re.Dispose();
		return outputStr ;
		
	}	
	
	/// <summary>
	/// Matches "*name", the pointer part of declarations such as NSString *umengAppKey. Unlike the
	/// Android version, a null or empty value keeps the original line for every key.
	/// </summary>
	public static string readIOSFile(string path,string umengAppKey,string weixinAppId,string weixinAppSecret,string qqAppId,string qqAppSecret,string shareTitle,string shareUrl,string adsMogoKey) {
		string outputStr = string.Empty ;
		StreamReader re = File.OpenText (path);
		string input = string.Empty ;
		while((input=re.ReadLine()) != null){
			
			if( input.Contains("*umengAppKey") && umengAppKey != null && umengAppKey != string.Empty)
			{
				input = "NSString *umengAppKey = @\""+umengAppKey+"\";";
			}
			if(input.Contains("*weixinAppId") && weixinAppId != null && weixinAppId != string.Empty)
			{
				input = "NSString *weixinAppId = @\""+weixinAppId+"\";";
			}
			if(input.Contains("*weixinAppSecret") && weixinAppSecret != null && weixinAppSecret != string.Empty)
			{
				input = "NSString *weixinAppSecret = @\""+weixinAppSecret+"\";";
			}
			if(input.Contains("*qqAppId") && qqAppId != null && qqAppId != string.Empty)
			{
				input = "NSString *qqAppId = @\""+qqAppId+"\";";
			}
			
			if(input.Contains("*qqAppSecret") && qqAppSecret != null && qqAppSecret != string.Empty)
			{
				input = "NSString *qqAppSecret = @\""+qqAppSecret+"\";";
			}  
			
			if(input.Contains("*shareTitle") && shareTitle != null && shareTitle != string.Empty)
			{
				input = "NSString *shareTitle = @\""+shareTitle+"\";";
			}              	
			if(input.Contains("*shareUrl") && shareUrl != null && shareUrl != string.Empty)
			{
				input = "NSString *shareUrl = @\""+shareUrl+"\";";
			}  	            
			// Contains is case-sensitive, so the header must use the spelling "*adsMogokey",
			// lower-case k.
			if(input.Contains("*adsMogokey") && adsMogoKey != null && adsMogoKey != string.Empty)
			{
				input = "NSString *adsMogokey = @\""+adsMogoKey+"\";";
			}
			outputStr = outputStr + input + "\n";
		}
		re.Close();
		re.Dispose();
		return outputStr ;
		
	}	
	
	public static void saveFile(string path,string text) {
		// FileMode.Create makes a new file or truncates an existing one, so the text fully
		// replaces the old contents.
		StreamWriter sw = new StreamWriter(new FileStream(path,FileMode.Create,FileAccess.Write));
		sw.Write(text);		
		sw.Flush();		
		sw.Close();
	}	
}
