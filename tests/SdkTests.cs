/*
 * Drives the SDK layer: the demo scene's buttons, the config command, SDKUtil's file rewrites
 * called directly, and SSWPlatform's calls. The config command rewrites the Android manifest and
 * the iOS header and writes a share image. File tests work on copies that Copy makes in a fresh
 * temporary folder, with Application.dataPath pointed there after the scene loads. Android calls
 * are checked as printed lines.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The SDK: its demo scene, its config writer and the ranking platform calls.</summary>
public class SdkTests : Play
{
    [Fact]
    public void DemoButtonsReachAndroid()
    {
        Host.Load("demo");
        Printed();
        // The demo's buttons are clicked at x 250 on rows 90 units apart: share, feedback, pay and
        // more games. Pay fails, as the Play constructor turns billing off. The row at 400 exits
        // and stops the engine.
        Do("click 250 40", "click 250 130", "click 250 220", "click 250 310");
        var text = Printed();
        Assert.Contains("android: UnityPlayerActivity.openShare(分享内容, 标题)", text);
        Assert.Contains("android: UnityPlayerActivity.ShowFeedback()", text);
        Assert.Contains("android: UnityPlayerActivity.Unity_Pay(108462)", text);
        Assert.Contains("android: answers EasySDK.PayFail(108462)", text);
        Assert.Contains("android: UnityPlayerActivity.Unity_MoreGame()", text);
        Do("click 250 400");
        Assert.Contains("Unity_ExitGame()", Printed());
        Assert.False(Engine.running);
    }

    [Fact]
    public void ConfigRewritesTheSdkFilesAndWritesTheShareImage()
    {
        var dir = Copy();
        Host.Load("game");
        Application.dataPath = dir;
        // In the game scene, config Landscape puts the orientation on its own line and keeps
        // qqAppSecret's placeholder. It also sets the iOS share title and writes shareimg.jpg,
        // whose first bytes are the PNG signature that EncodeToPNG writes.
        Do("config Landscape");
        var manifest = File.ReadAllText(dir + "/Plugins/Android/AndroidManifest.xml");
        Assert.Contains("\nandroid:screenOrientation=\"landscape\"\n", manifest);
        Assert.Contains("<meta-data android:name=\"qqAppSecret\" android:value=\"YOUR_QQ_APP_SECRET\"/>", manifest);
        Assert.Contains("NSString *shareTitle = @\"分享标题\";", File.ReadAllText(dir + "/Plugins/iOS/MyParameters.h"));
        var image = File.ReadAllBytes(dir + "/Plugins/Android/res/drawable-ldpi/shareimg.jpg");
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, image[..4]);
        dir = Copy();
        Host.Load("demo");
        Application.dataPath = dir;
        Printed();
        // In the demo scene, config logs the error shown and writes no share image.
        Do("config Portrait");
        Assert.Contains("error: 请先把要分享的图片设置成readable", Printed());
        Assert.False(File.Exists(dir + "/Plugins/Android/res/drawable-ldpi/shareimg.jpg"));
    }

    [Fact]
    public void ManifestAndHeaderRewriteKeepKeysThatAreNotGiven()
    {
        var dir = Copy();
        var manifest = dir + "/Plugins/Android/AndroidManifest.xml";
        // AutoRotation leaves the copied manifest's landscape orientation, and Portrait replaces
        // it. The null arguments leave entries such as qqAppID at their placeholders.
        Assert.Contains("android:screenOrientation=\"landscape\"", SDKUtil.readAndriodFile(manifest, "k", "w", "ws", null, null, "AutoRotation"));
        var portrait = SDKUtil.readAndriodFile(manifest, "k", "w", "ws", null, null, "Portrait");
        Assert.Contains("android:screenOrientation=\"portrait\"", portrait);
        Assert.Contains("android:name=\"UMENG_APPKEY\" android:value=\"k\"", portrait);
        Assert.Contains("android:name=\"qqAppID\" android:value=\"YOUR_QQ_APP_ID\"", portrait);
        // umengAppKey, qqAppId and adsMogokey take k, q and m. The weixin entries and shareUrl
        // keep the copied file's values.
        var header = SDKUtil.readIOSFile(dir + "/Plugins/iOS/MyParameters.h", "k", "", null, "q", "", "t", null, "m");
        Assert.Contains("NSString *umengAppKey = @\"k\";", header);
        Assert.Contains("NSString *weixinAppId = @\"YOUR_WEIXIN_APP_ID\";", header);
        Assert.Contains("NSString *weixinAppSecret = @\"YOUR_WEIXIN_APP_SECRET\";", header);
        Assert.Contains("NSString *qqAppId = @\"q\";", header);
        Assert.Contains("NSString *shareUrl = @\"http://www.sharesite.example\";", header);
        Assert.Contains("NSString *adsMogokey = @\"m\";", header);
    }

    [Fact]
    public void RankingPlatformCallsReachAndroid()
    {
        // Each call prints its Android method. ShowRank's optional arguments appear only when
        // passed, with bools printed as True and False.
        SSWPlatform.InitSSW("app", "secret");
        SSWPlatform.ReportScore("12");
        SSWPlatform.ShowRank();
        SSWPlatform.ShowRank(true);
        SSWPlatform.ShowRank(false, "week");
        var text = Printed();
        Assert.Contains("UnityPlayerActivity.SSWInit(app, secret)", text);
        Assert.Contains("UnityPlayerActivity.SSWUpdateScore(12)", text);
        Assert.Contains("UnityPlayerActivity.SSWShowRank()", text);
        Assert.Contains("UnityPlayerActivity.SSWShowRank(True)", text);
        Assert.Contains("UnityPlayerActivity.SSWShowRank(False, week)", text);
    }

    /// <summary>A copy of the SDK files in a temporary folder, with the share image's folder empty.</summary>
    static string Copy()
    {
        // drawable-ldpi is created empty, so a share image can be there only if config wrote it.
        var dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(dir + "/Plugins/Android/res/drawable-ldpi");
        Directory.CreateDirectory(dir + "/Plugins/iOS");
        foreach (var file in new[] { "/Plugins/Android/AndroidManifest.xml", "/Plugins/iOS/MyParameters.h" })
            File.Copy(Host.root + "/Assets" + file, dir + file);
        return dir;
    }
}
