/*
 * Plays the game scene through the host's text commands and checks what shows, what the game
 * prints and what it keeps in PlayerPrefs. Every test builds on the Play base class. Its
 * constructor resets PlayerPrefs, turns billing off and fixes the random seed. StartRun loads the
 * scene and gets past the title, and Land and Fall steer the paratrooper onto or away from the
 * island. Printed returns the output since its last call and clears it, so tests call it before a
 * step to drop earlier lines. A null from Go is read as that screen not being up.
 */
using UnityEngine;
using Xunit;

/// <summary>The game, played through the host's scene.</summary>
public class GameTests : Play
{
    [Fact]
    public void TitleShowsAloneWithMusic()
    {
        // At load only the title is up: the in-game, pause, over, rank, help and clear screens are
        // all absent, and the background music loops.
        Host.Load("game");
        Assert.NotNull(Go("start"));
        Assert.All(new[] { "Gaming", "Over", "Plaus", "Rank", "Help", "Clear" }, name => Assert.Null(Go(name)));
        Assert.Contains("sound: bgm1 (loop)", Printed());
        // The expected inverse scale is 960 / 1136 × 720 / 640 ≈ 0.9507, so Start_'s x scale must
        // come to about 1.0518, checked to three decimals.
        Assert.Equal(960 / 1136f * 720 / 640, 1 / Go("Start_").transform.localScale.x, 3);
        Assert.Equal(tk2dCameraResolutionOverride.AutoScaleMode.FitHeight, Get<tk2dCamera>("Main Camera").resolutionOverride[0].autoScaleMode);
    }

    [Fact]
    public void FirstPlayShowsHelpUntilATapAfterTwoSeconds()
    {
        Host.Load("game");
        // Taps come at one and three seconds after start. On a first play the tap at one second
        // leaves help up, and the tap at three seconds closes it and starts the game.
        Do("tap start", "wait 1");
        Assert.NotNull(Go("help"));
        Do("tap", "wait 0.5");
        Assert.NotNull(Go("help"));
        Do("wait 1.5", "tap", "wait 0.1");
        Assert.Null(Go("help"));
        Assert.NotNull(Go("Gaming"));
        // Seeing help stores 13778_first as 1. PlayerPrefs stay in memory across Host.Load within
        // a test, so the second load skips help.
        Assert.Equal(1, PlayerPrefs.GetInt("13778_first"));
        Host.Load("game");
        Do("tap start", "wait 1");
        Assert.Null(Go("help"));
        Assert.NotNull(Go("Gaming"));
    }

    [Fact]
    public void RunSetsUpReadySignWindAndIsland()
    {
        StartRun();
        Assert.True(UiManager.istart);
        Assert.Null(Go("ready"));
        // The shown wind value minter lies from 7 to 12, and Charactor.displacement is minter ×
        // 0.046875, so minter 8 gives 0.375.
        Assert.Equal("0", Get<tk2dTextMesh>("count").text);
        int minter = int.Parse(Get<tk2dTextMesh>("minter").text);
        Assert.InRange(minter, 7, 12);
        Assert.Equal(minter * 0.046875f, Charactor.displacement, 4);
        // The first island sits at x 320, and the clouds drift left during a second of play.
        Assert.Equal(320, Go("island").transform.position.x);
        Assert.Equal(880, Go("bg_wind").transform.position.y);
        float cloud = Go("cloud_0").transform.position.x;
        Do("wait 1");
        Assert.True(Go("cloud_0").transform.position.x < cloud);
    }

    [Fact]
    public void ButtonsWalkJumpAndSpeedUpTheFall()
    {
        StartRun();
        Printed();
        // Holding btn_left for 0.2 s plays the walk sound and moves the paratrooper below x 300.
        Do("hold btn_left", "wait 0.2");
        Assert.Contains("sound: walk", Printed());
        Assert.True(Man.position.x < 300);
        // Tapping btn_mid jumps: its sprite becomes 11 and btn_left's collider is disabled for the
        // fall.
        Do("release btn_left", "tap btn_mid", "wait 0.1");
        Assert.Equal(11, Get<tk2dSprite>("btn_mid").spriteId);
        Assert.False(Get<BoxCollider>("btn_left").enabled);
        float y = Man.position.y;
        // Charactor.rat is 4 while btn_mid is held in the air and 1 again after release. Over the
        // 0.2 s from y, the paratrooper drops more than 10 units.
        Do("hold btn_mid", "wait 0.1");
        Assert.Equal(4, Charactor.rat);
        Do("release btn_mid", "wait 0.1");
        Assert.Equal(1, Charactor.rat);
        Assert.True(Man.position.y < y - 10);
    }

    [Fact]
    public void LandingGoesToTheNextLevel()
    {
        StartRun();
        // A landing plays next and never fall. It raises level and count to 1, puts the
        // paratrooper back at y 758, restores btn_mid as sprite 10 and enabled, and turns the wind
        // arrow to 180.
        Land();
        var text = Printed();
        Assert.Contains("sound: next", text);
        Assert.DoesNotContain("sound: fall", text);
        Assert.Equal(1, Ui.level);
        Assert.Equal("1", Get<tk2dTextMesh>("count").text);
        Assert.Equal(758, Man.position.y);
        Assert.Equal(10, Get<tk2dSprite>("btn_mid").spriteId);
        Assert.True(Get<BoxCollider>("btn_mid").enabled);
        Assert.Equal(180, Go("wind_arrow").transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void FallingLeadsThroughTheOffersToGameOver()
    {
        StartRun();
        Fall();
        var text = Printed();
        Assert.Contains("sound: fall", text);
        Assert.Contains("sound: water", text);
        // Declining the revive closes Fuhuo, and declining the pass shows Over at y 480. The -1
        // defaults prove that a score of 0 was written both to 13778_score and to ranking slot 10.
        Do("tap fuhuo_no");
        Assert.Null(Go("Fuhuo"));
        Do("tap pass_no", "wait 0.5");
        Assert.Equal(480, Go("Over").transform.position.y);
        Assert.NotNull(Go("lab_fail"));
        Assert.Equal("50", Get<tk2dTextMesh>("nnn").text);
        Assert.Equal(0, PlayerPrefs.GetInt("13778_score", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("13778_No_10", -1));
    }

    [Fact]
    public void ThirdFallOfAnUnpaidPlayerAsksForActivation()
    {
        // Only the first of the three runs goes through help. Splitting on the fall sound gives 2
        // pieces when it played once and 1 when it did not, so the third fall plays no fall sound
        // and offers no revive.
        for (int fall = 1; fall <= 3; fall++)
        {
            StartRun(fall == 1);
            Fall();
            Assert.Equal(fall < 3 ? 2 : 1, Printed().Split("sound: fall").Length);
            Assert.Equal(fall < 3, Go("Fuhuo") != null);
        }
        // The count key stops at 2. Billing is off, so activation answers PayFail 5113946, Jihuo
        // stays up and pay stays 0.
        Assert.Equal(2, PlayerPrefs.GetInt("count"));
        Do("tap jihuo_yes", "wait 1");
        Assert.Contains("answers EasySDK.PayFail(5113946)", Printed());
        Assert.NotNull(Go("Jihuo"));
        Assert.Null(Go("Fuhuo"));
        Assert.Equal(0, PlayerPrefs.GetInt("pay"));
    }

    [Fact]
    public void PaidReviveSkipAndActivation()
    {
        StartRun();
        Fall();
        // The first revive fails with 5113947 and the offer stays. Once billingPays is true, the
        // revive puts the paratrooper back at y 758 on level 0 and the clouds move again.
        Do("tap fuhuo_yes");
        Assert.Contains("answers EasySDK.PayFail(5113947)", Printed());
        Assert.NotNull(Go("Fuhuo"));
        AndroidActivity.billingPays = true;
        Do("tap fuhuo_yes");
        Assert.Null(Go("Fuhuo"));
        Assert.Equal(758, Man.position.y);
        Assert.Equal(0, Ui.level);
        float cloud = Go("cloud_0").transform.position.x;
        Do("wait 1");
        Assert.True(Go("cloud_0").transform.position.x < cloud);
        Fall();
        // After declining the revive, pass_yes moves on to level 1 with the wind sign back at y
        // 880.
        Do("tap fuhuo_no", "tap pass_yes", "wait 2");
        Assert.Equal(1, Ui.level);
        Assert.Equal(880, Go("bg_wind").transform.position.y);
        // With count preset to 2 this fall brings the activation offer. As billing now passes, pay
        // becomes 1 and the revive offer follows.
        PlayerPrefs.SetInt("count", 2);
        Fall();
        Do("tap jihuo_yes");
        Assert.Equal(1, PlayerPrefs.GetInt("pay"));
        Assert.NotNull(Go("Fuhuo"));
    }

    [Fact]
    public void CheatInPlayWinsAtTheNextLanding()
    {
        StartRun();
        // StartRun went through help, which stores 13778_first as 1, yet after zuobi it reads 0.
        // The next landing then wins with a count of 50 and both loops playing, and 50 goes into
        // ranking slot 1.
        Do("tap zuobi");
        Assert.Equal(0, PlayerPrefs.GetInt("13778_first"));
        Printed();
        Land();
        var text = Printed();
        Assert.NotNull(Go("Clear"));
        Assert.Equal("50", Get<tk2dTextMesh>("count").text);
        Assert.Contains("sound: clear (loop)", text);
        Assert.Contains("sound: win (loop)", text);
        Assert.Equal(50, PlayerPrefs.GetInt("13778_No_1"));
        // clear_btn fades in as its alpha rises over a second, and tapping it returns to the
        // title.
        float alpha = Get<tk2dSprite>("clear_btn").color.a;
        Do("wait 1");
        Assert.True(Get<tk2dSprite>("clear_btn").color.a > alpha);
        Do("tap clear_btn", "wait 2");
        Assert.Null(Go("Clear"));
        Assert.NotNull(Go("Start_"));
    }

    [Fact]
    public void RankingShowsTheTenSlots()
    {
        // The slots hold 20 − i, that is 19 down to 10. They are set before loading so the ranking
        // screen reads them.
        for (int i = 1; i <= 10; i++) PlayerPrefs.SetInt("13778_No_" + i, 20 - i);
        Host.Load("game");
        Do("tap ranking", "wait 1");
        Assert.Null(Go("Start_"));
        Assert.Equal("19", Get<tk2dTextMesh>("No_1").text);
        Assert.Equal("10", Get<tk2dTextMesh>("No_10").text);
        Do("tap back", "wait 1");
        Assert.Null(Go("Rank"));
        Assert.NotNull(Go("Start_"));
    }

    [Fact]
    public void PauseStopsTheFallAndMenuReturnsToTitle()
    {
        StartRun();
        // Pausing half a second into the fall brings Plaus down to y 510, disables btn_mid and
        // freezes the paratrooper. Resuming sends Plaus to 1400, and the fall goes on.
        Do("tap btn_mid", "wait 0.5", "tap pause", "wait 0.5");
        Assert.Equal(510, Go("Plaus").transform.position.y);
        Assert.False(Get<BoxCollider>("btn_mid").enabled);
        float y = Man.position.y;
        Do("wait 1");
        Assert.Equal(y, Man.position.y);
        Do("tap resume", "wait 0.5");
        Assert.Equal(1400, Go("Plaus").transform.position.y);
        Assert.True(Man.position.y < y);
        Assert.True(Get<BoxCollider>("btn_mid").enabled);
        // Menu from the pause screen returns to the title. A fresh run from there falls with
        // exactly one fall sound.
        Do("tap pause", "tap menu", "wait 1");
        Assert.NotNull(Go("Start_"));
        Assert.Null(Go("Gaming"));
        Do("tap start", "wait 1.5");
        Printed();
        Fall();
        Assert.Equal(2, Printed().Split("sound: fall").Length);
    }

    [Fact]
    public void VoiceButtonMutesAndRestores()
    {
        Host.Load("game");
        // Muting sets the voice sprite to 7 and the two music volumes and the character sound to
        // 0. Unmuting gives sprite 3 and volumes 0.5 and 0.25.
        Do("tap voice");
        Assert.Equal(7, Get<tk2dSprite>("voice").spriteId);
        Assert.Equal(0, Ui.Musicmanager_0.volume + Ui.Musicmanager_1.volume + Get<MusicManager>("voice").Char.volume);
        Do("tap voice");
        Assert.Equal(3, Get<tk2dSprite>("voice").spriteId);
        Assert.Equal(0.5f, Ui.Musicmanager_0.volume);
        Assert.Equal(0.25f, Ui.Musicmanager_1.volume);
    }

    [Fact]
    public void AboutOpensAndCloses()
    {
        Host.Load("game");
        Do("tap about");
        Assert.NotNull(Go("About"));
        Do("tap about_close");
        Assert.Null(Go("About"));
    }

    [Fact]
    public void ShareFeedbackMoreGamesAndBackKeyReachAndroid()
    {
        Host.Load("game");
        Printed();
        // Share, feedback and more games each print their Android call. The share call has an
        // empty second argument and a share callback is printed. Escape calls exit and stops the
        // engine.
        Do("tap share", "tap feedback", "tap more");
        var text = Printed();
        Assert.Contains("android: UnityPlayerActivity.openShare(海岛伞兵 计算距离快速着陆！领略夏日海岛的风情。大家快来玩吧~, )", text);
        Assert.Contains("UnityShareCallBack", text);
        Assert.Contains("android: UnityPlayerActivity.ShowFeedback()", text);
        Assert.Contains("android: UnityPlayerActivity.Unity_MoreGame()", text);
        Do("key Escape");
        Assert.Contains("android: UnityPlayerActivity.Unity_ExitGame()", Printed());
        Assert.False(Engine.running);
    }

    [Fact]
    public void AnalyticsSessionFollowsTheApp()
    {
        // At load the analytics agent starts, and the host's pause, resume and quit each print the
        // matching agent call.
        Host.Load("game");
        var text = Printed();
        Assert.Contains("UMGameAgent.init(UnityPlayerActivity)", text);
        Assert.Contains("UMGameAgent.startLevel(Game)", text);
        Do("pause");
        Assert.Contains("UMGameAgent.onPause(UnityPlayerActivity)", Printed());
        Do("resume");
        Assert.Contains("UMGameAgent.onResume(UnityPlayerActivity, YOUR_UMENG_APP_KEY, suishenwan)", Printed());
        Do("quit");
        Assert.Contains("UMGameAgent.onKillProcess(UnityPlayerActivity)", Printed());
    }
}
