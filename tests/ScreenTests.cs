/*
 * Drives the game's UI through scripted Play sessions and checks screens, coins, stored values and
 * the SDK component's callbacks. Each test opens a Play inside a using block and feeds it steps
 * through Do, such as click, wait, tap, key, type, background and foreground. It then reads state
 * back through the static helpers below, the model's coin count and Saver. Start data is given as
 * tab-separated key and value lines ending in a newline, so a test can begin with set coins, owned
 * roles or sign-in days. Many tests start from Ended, a run already at the end screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests {
    /// <summary>
    /// A run that hits the wall at z 12.5 and is caught: the end screen shows.
    /// </summary>
    static Play Ended(string savedData = "") {
        var play = Play.Started(true, savedData);
        // The later steps depend on the end screen being up after these eight seconds; PlayAgain
        // waits the same eight so each replay ends the same way.
        play.Do("wait 8");
        return play;
    }

    static void PlayAgain(Play play) {
        // Restart, then start, then a tap at screen point 500,900 to begin the run, then eight
        // seconds to reach the next game over. FiveStars calls this twice to count game overs.
        play.Do("click UI/End/btnRestart", "wait 1", "click UI/Start/btnStart", "wait 1", "tap 500 900", "wait 8");
    }

    static string Text(string path) { return Play.At<Text>(path).text; }
    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so a child of a hidden panel counts
    /// as not shown.
    /// </summary>
    static bool Shown(string path) { return Play.At<Transform>(path).gameObject.activeInHierarchy; }
    /// <summary>
    /// The Image draws overrideSprite when it is set, so that name wins over the base sprite; a
    /// role swapped to "Lock" or "Cat" shows here.
    /// </summary>
    static string Sprite(string path) { Image i = Play.At<Image>(path); return (i.overrideSprite ?? i.sprite).name; }
    /// <summary>
    /// This is the live model value, while Saver.GetCoin reads the stored count; the shop and SDK
    /// tests check both.
    /// </summary>
    static int Coins { get { return Play.Model.Coin; } }
    static SDKInteractive Sdk { get { return GameObject.Find("Game").GetComponent<SDKInteractive>(); } }

    static Transform[] TipObjects() {
        // Only direct children of UI are enumerated, and only those with a GetResAnim component
        // are taken as tips.
        return GameObject.Find("UI").transform.Cast<Transform>().Where(t => t.GetComponent<GetResAnim>() != null).ToArray();
    }

    /// <summary>
    /// The texts of the tips on screen, a coin count before its text.
    /// </summary>
    static string[] Tips() {
        // When the resItem child is active its count and a space come first, so a paid share reads
        // "100 每日首次分享获得奖励"; otherwise only txtInfo's text is returned.
        return TipObjects().Select(t =>
            (t.Find("resItem").gameObject.activeSelf ? t.Find("resItem/txtCount").GetComponent<Text>().text + " " : "")
            + t.Find("txtInfo").GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void ThePauseMenuSoundButtonTurnsEffectsOffAndOnStoredWithItsIcon() {
        // Effects start stored as off, so the pause menu's icon must first read closeSound.
        using(var play = Play.Started(true, "EFFECT_ISOPEN\t0\n")) {
            play.Do("wait 1", "click UI/Run/btnPause");
            Assert.Equal("closeSound", Sprite("UI/Pause/btnSound"));
            play.Do("click UI/Pause/btnSound");
            Assert.Equal(1, PlayerPrefs.GetInt("EFFECT_ISOPEN", -1));
            Assert.Equal("sound", Sprite("UI/Pause/btnSound"));
            // Clearing here means the last assertion sees only the sounds from the two clicks
            // below: the one that turns effects off plays nothing, the one that turns them back on
            // plays "button" once.
            Engine.Sounds.Clear();
            play.Do("click UI/Pause/btnSound");
            Assert.Equal(0, PlayerPrefs.GetInt("EFFECT_ISOPEN", -1));
            Assert.Equal("closeSound", Sprite("UI/Pause/btnSound"));
            play.Do("click UI/Pause/btnSound");
            Assert.Equal(new[] { "button" }, Engine.Sounds);
        }
    }

    [Fact]
    public void TheShopShowsTheCoinsBillingAnswersUnpaidAndOnlyAReportedPurchaseAddsItsPack() {
        // Fifty saved coins give a known start; the buy click must leave them unchanged until the
        // SDK reports a purchase.
        using(var play = Ended("S_Coins\t50\n")) {
            int coins = Coins;
            play.Do("click UI/End/btnShop", "wait 0.5");
            Assert.Equal(coins.ToString(), Text("UI/Shop/txtCoin"));
            play.Do("click UI/Shop/box/btnBuy2", "wait 0.5");
            Assert.Equal("计费暂时不可用", Text("UI/Shop/switchPay/txtTip"));
            Assert.True(Shown("UI/Shop/switchPay"));
            Assert.Equal(coins, Coins);
            // Calling the SDK callback directly acts as a reported purchase of item "2"; both the
            // stored coins and the shop label must rise by 1320.
            Sdk.BuyDiams("2");
            play.Do("wait 0.1");
            Assert.Equal(coins + 1320, Saver.GetCoin());
            Assert.Equal((coins + 1320).ToString(), Text("UI/Shop/txtCoin"));
            play.Do("click UI/Shop/btnBack", "wait 0.5");
            Assert.False(Shown("UI/Shop"));
        }
    }

    [Fact]
    public void TheGiftGivesTwentyToFortyNineCoinsThenCountsDownThirtyMinutes() {
        using(var play = Ended()) {
            Assert.False(Shown("UI/End/Pane_2/gift_item/btnGift"));
            // The gift button is hidden right after game over; this fifty-second wait comes before
            // it is clicked.
            play.Do("wait 50");
            int coins = Coins;
            long now = Singleton<Game>.Instance.Timer.GameTime;
            play.Do("click UI/End/Pane_2/gift_item/btnGift");
            int gift = Coins - coins;
            Assert.InRange(gift, 20, 49);
            Assert.Equal("+" + gift, Text("UI/End/Pane_2/gift_item/txtGift"));
            // The stored countdown is an absolute GameTime: the click time plus 1800 seconds,
            // thirty minutes.
            Assert.Equal(now + 1800, long.Parse(Saver.GetGiftCountDown()));
            play.Do("wait 1.5");
            // After 1.5 s the label shows 00:29:57 to 00:29:59, allowing for rounding of the
            // elapsed time.
            Assert.Matches("^00:29:5[7-9]$", Text("UI/End/Pane_2/gift_item/txtGift"));
            Assert.False(Shown("UI/End/Pane_2/gift_item/btnGift"));
            // 1.5 plus 1797 leaves the clock 1.5 s short of the end; the loop then polls in 0.01 s
            // steps, up to 300 steps or 3 s, until the button shows.
            play.Do("wait 1797");
            for(int i = 0; i < 300 && !Shown("UI/End/Pane_2/gift_item/btnGift"); i++) {
                play.Do("wait 0.01");
            }
            // Back after the countdown, the button pops in at half size; the first pulse no longer runs.
            play.Do("wait 0.2");
            Assert.Equal(0.5f, Play.At<Transform>("UI/End/Pane_2/gift_item/btnGift").localScale.x);
        }
    }

    [Fact]
    public void AWatchedRewardVideoGivesTwentyCoinsThenCountsDownThreeMinutes() {
        using(var play = Ended()) {
            Assert.True(Shown("UI/End/videoPlane"));
            int coins = Coins;
            // A three-minute countdown reads 00:02:59 after the 0.1 s wait and 00:02:58 one second
            // later.
            play.Do("click UI/End/videoPlane/btnVideo", "wait 0.1");
            Assert.Equal(coins + 20, Coins);
            Assert.Equal("00:02:59", Text("UI/End/videoPlane/txtVideo"));
            // A click during the countdown must come back in the step log as disabled rather than
            // paying again.
            Assert.Contains("disabled", play.Do("click UI/End/videoPlane/btnVideo"));
            play.Do("wait 1");
            Assert.Equal("00:02:58", Text("UI/End/videoPlane/txtVideo"));
        }
    }

    [Fact]
    public void TheDueSignInOpensAtGameOverPaysDoubleAfterAVideoThenShowsTheNextClaimTime() {
        using(var play = Ended()) {
            Assert.True(Shown("UI/SignIn"));
            int coins = Coins;
            // Claiming and then accepting the video offer pays 100 coins and stores one sign-in.
            play.Do("click UI/SignIn/btnGet", "click UI/SignIn/videoMask/btnOk", "wait 0.1");
            Assert.Equal(coins + 100, Coins);
            Assert.Equal(1, Saver.GetSignIn());
            Assert.Matches(@"^下一次领取：\d\d:\d\d:\d\d$", Text("UI/SignIn/txtTimer"));
            play.Do("click UI/SignIn/btnBack", "wait 0.7");
            Assert.False(Shown("UI/SignIn"));
            // Opening the sign-in panel again must leave its claim button disabled for the rest of
            // the wait.
            play.Do("click UI/End/btnRank", "wait 0.1");
            Assert.True(Shown("UI/SignIn"));
            Assert.False(Play.At<Button>("UI/SignIn/btnGet").enabled);
        }
    }

    [Fact]
    public void FiveStarsGoToTheStoreForACoinRewardAndTheThirdGameOverAsksAgainWhereFewerStarsAreStored() {
        using(var play = Ended()) {
            int coins = Coins;
            play.Do("click UI/End/btnRate", "wait 0.5");
            Assert.True(Shown("UI/GoodComment"));
            // Confirming without picking a star pays 100 coins and hides the end screen's rate
            // button.
            play.Do("click UI/GoodComment/btnOk", "wait 0.5");
            Assert.Equal(coins + 100, Coins);
            Assert.False(Shown("UI/GoodComment"));
            Assert.False(Shown("UI/End/btnRate"));
            // The second game over must not ask again; the third must.
            PlayAgain(play);
            Assert.False(Shown("UI/GoodComment"));
            PlayAgain(play);
            Assert.True(Shown("UI/GoodComment"));
            coins = Coins;
            // Picking the second star stores that a comment was made, shows a thank-you tip and
            // pays nothing.
            play.Do("click UI/GoodComment/box/btnStar2", "click UI/GoodComment/btnOk", "wait 0.5");
            Assert.Contains("感谢您的反馈，我们会更加努力做得更好", Tips());
            Assert.True(Saver.GetIsComment());
            Assert.Equal(coins, Coins);
            Assert.False(Shown("UI/GoodComment"));
        }
    }

    [Fact]
    public void ASharePaysOnlyAfterSixSecondsAway() {
        using(var play = Ended()) {
            int coins = Coins;
            // Going straight back to the foreground pays nothing and shows no tip.
            play.Do("click UI/End/btnShare", "background", "foreground");
            Assert.Equal(coins, Coins);
            Assert.Empty(Tips());
            play.Do("click UI/End/btnShare", "background");
            // Thread.Sleep lets real time pass between background and foreground; 6100 ms is just
            // over the six seconds the test name gives.
            Thread.Sleep(6100);
            play.Do("foreground");
            Assert.Equal(coins + 100, Coins);
            Assert.Equal(new[] { "100 每日首次分享获得奖励" }, Tips());
            // Two seconds let the first tip go before a second share on the same day, which must
            // pay nothing more and show a different tip.
            play.Do("wait 2", "click UI/End/btnShare", "background");
            Thread.Sleep(6100);
            play.Do("foreground");
            Assert.Equal(coins + 100, Coins);
            Assert.Equal(new[] { "感谢您的分享" }, Tips());
        }
    }

    [Fact]
    public void TheEndScreensSoundButtonOpensSettingsWhichLeadToAboutUsAndRedeemCode() {
        using(var play = Ended()) {
            play.Do("click UI/End/btnSound");
            Assert.True(Shown("UI/Setting"));
            play.Do("click UI/Setting/btnRedeemCode");
            Assert.True(Shown("UI/RedeemCode"));
            Assert.False(Shown("UI/Setting"));
            // Back from redeem code must land on settings again, since About Us is opened from
            // there.
            play.Do("click UI/RedeemCode/btnBack", "click UI/Setting/btnAboutUs", "wait 0.5");
            Assert.True(Shown("UI/AboutUs"));
            Assert.False(Shown("UI/Setting"));
            play.Do("click UI/AboutUs/btnBack", "wait 0.5", "click UI/Setting/btnBack");
            Assert.False(Shown("UI/Setting"));
        }
    }

    [Fact]
    public void AboutUsShowsTheVersionTheSdkReportsAndBackReturnsToSettings() {
        using(var play = Ended()) {
            play.Do("click UI/End/btnSound", "click UI/Setting/btnAboutUs", "wait 0.5");
            // The label is the prefix "版本号：" followed by Application.version.
            Assert.Equal("版本号：" + Application.version, Text("UI/AboutUs/txtVersion"));
            play.Do("click UI/AboutUs/btnBack", "wait 0.5");
            Assert.False(Shown("UI/AboutUs"));
            Assert.True(Shown("UI/Setting"));
        }
    }

    [Fact]
    public void ARedeemCodeIsSentTheRefusalShowsAndAGoodCodeGivesTheShareAward() {
        using(var play = Ended()) {
            play.Do("click UI/End/btnSound", "click UI/Setting/btnRedeemCode");
            // An empty code must give a tip, and the step log must not hold GetResIdErr.
            string log = play.Do("click UI/RedeemCode/btnOk", "wait 0.1");
            Assert.Equal(new[] { "请输入兑换码" }, Tips());
            Assert.DoesNotContain("GetResIdErr", log);
            play.Do("wait 2", "type UI/RedeemCode/input ABC123", "click UI/RedeemCode/btnOk", "wait 0.1");
            Assert.Equal(new[] { "兑换码无效" }, Tips());
            int coins = Coins;
            // Calling the SDK's redeem callback with "1" closes the redeem panel and opens the
            // share award, which pays 100 on close.
            Sdk.GetRedeemCode("1");
            play.Do("wait 0.1");
            Assert.False(Shown("UI/RedeemCode"));
            Assert.True(Shown("UI/ShareAward"));
            play.Do("click UI/ShareAward/btnClose");
            Assert.Equal(coins + 100, Coins);
            Assert.False(Shown("UI/ShareAward"));
        }
    }

    [Fact]
    public void TheRoleScreenShowsOwnedAndLockedRolesAndAPickedOwnedRoleRunsNextGame() {
        using(var play = Ended("Role_3_Dog\t1\n")) {
            play.Do("click UI/End/btnRole");
            // Role 1 and saved role 3 show their own sprites; roles 2 and 4 are not owned and show
            // Lock.
            Assert.Equal(new[] { "Rabbit", "Lock", "Dog", "Lock" }, Enumerable.Range(1, 4).Select(i => Sprite("UI/Role/box/role" + i)));
            // Clicking locked role 2 and then owned role 3 leaves role 3 picked, but the current
            // player keeps its Rabbit mesh until the restart below.
            play.Do("click UI/Role/box/role2", "click UI/Role/box/role3", "click UI/Role/btnBack");
            Assert.Equal("Rabbit", GameObject.Find("Player").GetComponent<MeshFilter>().mesh.name);
            play.Do("click UI/End/btnRestart", "wait 1");
            Assert.Equal("Dog", GameObject.Find("Player").GetComponent<MeshFilter>().mesh.name);
        }
    }

    [Fact]
    public void UnlockingAPickedRoleCostsFiveHundredCoinsAndShowsTheRevealTooFewCoinsGiveATip() {
        // 599 coins cover one 500-coin unlock and leave 99, too few for the second.
        using(var play = Ended("S_Coins\t599\n")) {
            int coins = Coins;
            play.Do("click UI/End/btnRole", "click UI/Role/box/role2", "click UI/Role/btnUnlock");
            Assert.Equal(coins - 500, Coins);
            Assert.True(Saver.GetRoleOwn(2, "Cat"));
            Assert.True(Shown("UI/Unlock"));
            // The reveal shows the new role's sprite once 2.1 s have passed.
            play.Do("wait 2.1");
            Assert.Equal("Cat", Sprite("UI/Unlock/newRole"));
            play.Do("click UI/Unlock/btnPlay");
            Assert.False(Shown("UI/Unlock"));
            Assert.Equal("Cat", Sprite("UI/Role/box/role2"));
            play.Do("click UI/Role/box/role4", "click UI/Role/btnUnlock");
            Assert.Equal(new[] { "余额不足！" }, Tips());
            Assert.Equal(coins - 500, Coins);
            Assert.False(Saver.GetRoleOwn(4, "Panda"));
        }
    }

    [Fact]
    public void EachTipFloatsUpAndGoesAfterTwoSeconds() {
        using(var play = Ended()) {
            // With no saved coins the unlock fails and raises a tip; a second tip one second later
            // gives two on screen.
            play.Do("click UI/End/btnRole", "click UI/Role/btnUnlock");
            Transform first = TipObjects()[0];
            float y = first.localPosition.y;
            play.Do("wait 1", "click UI/Role/btnUnlock");
            // In one second the first tip has risen 140 to 160 units.
            Assert.InRange(first.localPosition.y - y, 140f, 160f);
            Assert.Equal(2, Tips().Length);
            play.Do("wait 1");
            Assert.Single(Tips());
            // UnityEngine.Object compares to false once destroyed, so this checks that the first
            // tip is gone after two seconds.
            Assert.False(first);
        }
    }

    [Fact]
    public void TheGuideButtonShowsTheGuideAndItsStartButtonClosesIt() {
        // A plain Play is not started, so the start screen is up and its guide button can be
        // clicked.
        using(var play = new Play()) {
            play.Do("wait 6", "click UI/Start/btnGuide");
            Assert.True(Shown("UI/Guide"));
            play.Do("click UI/Guide/btnStart", "wait 1");
            Assert.False(Shown("UI/Guide"));
            Assert.Equal(GameState.Wait, Singleton<Game>.Instance.state);
        }
    }

    [Theory]
    [InlineData("2.9", true)]
    [InlineData("3.1", false)]
    public void TheBackKeyTwiceWithinThreeSecondsQuitsThroughTheSdk(string apart, bool quits) {
        using(var play = Play.Started()) {
            // Two Escape presses 2.9 s apart must quit; 3.1 s apart must not.
            play.Do("key Escape", "wait " + apart);
            Assert.False(Engine.Quit);
            play.Do("key Escape", "wait 0.1");
            Assert.Equal(quits, Engine.Quit);
        }
    }

    [Fact]
    public void TheShadowTestHandsTheLightCamerasViewProjectionToTheProjector() {
        using(var play = Play.Started()) {
            Camera light = GameObject.Find("Camera").GetComponent<Camera>();
            // The expected matrix is the light camera's GPU projection, with render-into-texture
            // set to true, times its world-to-camera matrix.
            Matrix4x4 vp = GL.GetGPUProjectionMatrix(light.projectionMatrix, true) * light.worldToCameraMatrix;
            Assert.Equal(vp, GameObject.Find("ProjectorCube").GetComponent<Projector>().material.GetMatrix("ShadowMatrix"));
            // Rules out both sides being left at identity and matching trivially.
            Assert.NotEqual(Matrix4x4.identity, vp);
        }
    }

    [Fact]
    public void LoadImageGivesTheImageASpriteOfTheFilesSize() {
        string file = Path.GetTempFileName();
        // A 3 x 2 PNG.
        File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAYAAACddGYaAAAAEUlEQVR42mP4z8DwH4YZkDkAm34L9Q9fJiIAAAAASUVORK5CYII="));
        using(var play = Play.Started(false)) {
            Image logo = Play.At<Image>("UI/Start/logo");
            // LoadImage is a coroutine, so it runs on the UI canvas component and the 0.1 s wait
            // lets it finish before the sprite is read.
            Play.At<UICanvas>("UI").StartCoroutine(Tools.LoadImage(file, logo));
            play.Do("wait 0.1");
            // The new sprite must span the whole file's pixels, starting at the origin.
            Assert.Equal(new Rect(0, 0, 3, 2), logo.sprite.rect);
        }
        File.Delete(file);
    }

    [Theory]
    [InlineData(3661, "01:01:01")]
    [InlineData(59, "00:00:59")]
    [InlineData(45296, "12:34:56")]
    public void TimeCycleShowsSecondsAsHoursMinutesSeconds(long seconds, string shown) {
        // 45296 s is 12 h (43200) plus 34 min (2040) plus 56 s, so it shows 12:34:56; 3661 gives
        // 01:01:01.
        Assert.Equal(shown, Saver.TimeCycle(seconds));
    }

    [Theory]
    [InlineData(600, true, 100)]
    [InlineData(499, false, 499)]
    public void HaveEnoughCoinSpendsFiveHundredOrTipsAndKeepsTheCoins(int coins, bool enough, int left) {
        using(var play = new Play("S_Coins\t" + coins + "\n")) {
            play.Do("wait 1");
            // With 600 coins the check spends 500 and leaves 100; with 499 it keeps the coins and
            // raises the not-enough-coins tip.
            Assert.Equal(enough, Play.Model.HaveEnoughCoin);
            play.Do("wait 0.1");
            Assert.Equal(left, Saver.GetCoin());
            Assert.Equal(enough ? new string[0] : new[] { "余额不足！" }, Tips());
        }
    }

    [Theory]
    [InlineData(2, 1, 50)]
    [InlineData(3, 2, 200)]
    [InlineData(6, 1, 200)]
    public void ASignInPaysByDayTimesTheCount(int daysClaimed, int count, int paid) {
        using(var play = new Play("SignIn\t" + daysClaimed + "\n")) {
            play.Do("wait 1");
            // The sign-in panel must be opened by its event before GetSignOk is called on it.
            MVC.SendEvent("E_Sign");
            int coins = Coins;
            Play.At<UISign>("UI/SignIn").GetSignOk(count);
            // The rows give 50 for day 2 with a count of 1, 200 for day 3 with a count of 2, and
            // 200 for day 6 with a count of 1, and each claim adds one sign-in day.
            Assert.Equal(coins + paid, Coins);
            Assert.Equal(daysClaimed + 1, Saver.GetSignIn());
        }
    }

    [Fact]
    public void TheSdksRefusalsShowAsTipsAndAddNoCoins() {
        using(var play = new Play("S_Coins\t50\n")) {
            play.Do("wait 1");
            MVC.SendEvent("E_Shop");
            play.Do("wait 0.5");
            // The ad tip replaces the shop tip text; PayClose and PayError set the
            // billing-unavailable text again.
            Sdk.ShowAdTip();
            Assert.Equal("累计消费六元永久去除广告", Text("UI/Shop/switchPay/txtTip"));
            Sdk.PayClose();
            Sdk.PayError();
            // A redeem error message from the SDK is shown as a tip as it stands.
            Sdk.GetRedeemCodeErr("服务器繁忙");
            play.Do("wait 0.1");
            Assert.Equal("计费暂时不可用", Text("UI/Shop/switchPay/txtTip"));
            Assert.Equal(new[] { "服务器繁忙" }, Tips());
            Assert.Equal(50, Saver.GetCoin());
        }
    }

    [Theory]
    [InlineData("Role_2_Cat\t1\nRole_3_Dog\t1\nRole_4_Panda\t1\n", 600, false)]
    [InlineData("Role_2_Cat\t1\nRole_4_Panda\t1\n", 100, true)]
    public void UnlockingWithTheOwnRolePickedTakesALockedRoleAndNothingWhenAllAreOwned(string owned, int left, bool dogUnlocked) {
        using(var play = new Play(owned + "S_Coins\t600\n")) {
            play.Do("wait 1");
            MVC.SendEvent("E_Role");
            // Unlocking while the already-owned role is picked must not log an error.
            Assert.DoesNotContain("Error", play.Do("click UI/Role/btnUnlock"));
            Assert.Equal(left, Saver.GetCoin());
            Assert.Equal(dogUnlocked, Shown("UI/Unlock"));
            Assert.Equal(dogUnlocked ? 3 : 1, Saver.GetRole());
        }
    }
}
