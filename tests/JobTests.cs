using System;
using System.IO;
using System.Reflection;
using pay.unity;
using UnityEngine;
using Xunit;

// The jobs of ../shared/JOBS.md, through Adunion4Unity.Instance as the example start joins it. The singletons live
// for the whole run, so every test is in this one class, which xunit runs one test at a time.
public class JobTests {
    /// <summary>
    /// The singleton is created once per run, so its start output can be captured only once.
    /// </summary>
    static readonly string mStartLog;

    // The start: the save in a temporary folder, then the first Adunion4Unity.Instance, its output recorded.
    static JobTests() {
        // Set before the first Instance or App.User read, so no test reads or writes a real save.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // The read itself matters: it creates the singleton while output is captured.
        Adunion4Unity started = Adunion4Unity.Instance;
        mStartLog = output.ToString();
    }

    static Adunion4Unity Ad { get { return Adunion4Unity.Instance; } }

    // Lets earlier delays run out, answers a pending video, hides what is shown, and records what is printed from here on.
    static StringWriter Fresh() {
        // 6 s outlasts the longest delay used here, the 5 s pause ad, so coroutines left by
        // earlier tests finish before recording starts.
        Host.Wait(6);
        // A video left waiting by an earlier test pays its reward now rather than during this
        // test.
        Host.SendMessage("AdVedioCallBack", "handleResult", "1");
        Ad.HiddenVideoIcon();
        Ad.CloseMaskLogo();
        Ad.isShowPop = false;
        Ad.isInUpgradeMenu = false;
        UnityPayNovT.answerPaid = false;
        StringWriter output = new StringWriter();
        // Capture starts after the reset, so the reset's own prints are not counted.
        Console.SetOut(output);
        return output;
    }

    static int Count(StringWriter output, string text) {
        // Pieces minus one gives the number of non-overlapping hits: "a b a".Split("a") gives 3
        // pieces, so 2.
        return output.ToString().Split(text).Length - 1;
    }

    [Fact]
    public void StartBindsBothSdksToTheirCallbackObjects() {
        Assert.Contains("[ad SDK] started", mStartLog);
        Assert.Contains("[ad SDK] answers to AdVedioCallBack", mStartLog);
        Assert.Contains("[pay SDK] started", mStartLog);
        Assert.Contains("[pay SDK] answers to PayCallback", mStartLog);
        Assert.Equal("AdVedioCallBack", AdVedioCallBack.Instance.gameObject.name);
        Assert.Equal("PayCallback", AdPayCallback.Instance.gameObject.name);
    }

    [Fact]
    public void FullScreenAdsShowAfterTheirDelay() {
        StringWriter output = Fresh();
        Ad.ShowFullScreenAd("11");
        AdVedioCallBack.Instance.showDelayOver();
        // Nothing shows within 0.1 s. By 0.3 s both ad 11 and ad 12 have shown.
        Host.Wait(0.1);
        Assert.DoesNotContain("full-screen ad", output.ToString());
        Host.Wait(0.2);
        Assert.Contains("[ad SDK] full-screen ad 11 shown", output.ToString());
        Assert.Contains("[ad SDK] full-screen ad 12 shown", output.ToString());
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void PauseAdShowsAfterFiveSecondsUnlessCancelled(bool cancel, int ads) {
        StringWriter output = Fresh();
        AdVedioCallBack.Instance.ExecutePauseAd();
        // 4.9 s is just under the 5 s delay. The extra 1 s crosses it, so cancelling in the last
        // 0.1 s keeps the ad away.
        Host.Wait(4.9);
        if (cancel) AdVedioCallBack.Instance.canclePauseAd();
        Assert.DoesNotContain("full-screen ad 11", output.ToString());
        Host.Wait(1);
        Assert.Equal(ads, Count(output, "[ad SDK] full-screen ad 11 shown"));
    }

    [Theory]
    [InlineData(Adunion4Unity.IconType.coins, "coins_Pop shown at 50,50 721x485", 5000, 0, "coinX2500.")]
    [InlineData(Adunion4Unity.IconType.diamonds, "diamonds_Pop shown at 50,50 721x485", 0, 20, "diamondX10.")]
    [InlineData(Adunion4Unity.IconType.quintupleReward, "quintupleReward_Pop shown at 50,50 721x473", 0, 0, "")]
    public void TouchOnPopIconPlaysVideoAndPaysItsReward(Adunion4Unity.IconType type, string icon, long coins, int diamonds, string toast) {
        StringWriter output = Fresh();
        long coinsBefore = App.User.SoftCurrency;
        int diamondsBefore = App.User.HardCurrency;
        Ad.ShowVideoIcon(type);
        // A touch in the same frame the icon appears is ignored, so one frame must pass first.
        Host.Frame();
        // 60,60 lies inside the pop icon at 50,50, which is 721 wide and 485 or 473 high.
        Host.TouchBegan(60, 60);
        Assert.Contains("[ad SDK] video icon " + icon, output.ToString());
        Assert.Contains("[ad SDK] video 14 played to its end", output.ToString());
        Assert.Equal(coinsBefore + coins, App.User.SoftCurrency);
        Assert.Equal(diamondsBefore + diamonds, App.User.HardCurrency);
        // A paying pop shows its alert twice. quintupleReward pays nothing and shows no alert.
        Assert.Equal(toast == "" ? 0 : 2, Count(output, "[ad SDK] alert: Congratulations!Get " + toast));
    }

    [Theory]
    [InlineData("")]
    [InlineData("0")]
    public void VideoAnswerThatIsNotOnePaysNothing(string answer) {
        Fresh();
        Ad.ShowVideoIcon(Adunion4Unity.IconType.coins);
        long coins = App.User.SoftCurrency;
        // Any answer other than "1", here empty or "0", leaves coins unchanged.
        Host.SendMessage("AdVedioCallBack", "handleResult", answer);
        Assert.Equal(coins, App.User.SoftCurrency);
    }

    [Theory]
    [InlineData(800, 600, true, true)]
    [InlineData(60, 60, true, false)]
    [InlineData(800, 600, false, false)]
    public void PopIconIsHiddenByATouchOutsideItAfterAFrame(float x, float y, bool framePassed, bool hidden) {
        StringWriter output = Fresh();
        Ad.ShowVideoIcon(Adunion4Unity.IconType.quintupleReward);
        if (framePassed) Host.Frame();
        Host.TouchBegan(x, y);
        Assert.Equal(hidden, output.ToString().Contains("[ad SDK] video icon hidden"));
    }

    [Fact]
    public void UpgradeIconShowsAgainAfterVideoAndFocus() {
        StringWriter output = Fresh();
        long coins = App.User.SoftCurrency;
        // Without a type, the call itself pays 2500 coins.
        Ad.ShowVideoIcon();
        Assert.Equal(coins + 2500, App.User.SoftCurrency);
        Host.Focus(false);
        Assert.Contains("[ad SDK] video icon hidden", output.ToString());
        Ad.isInUpgradeMenu = true;
        // In the upgrade menu, regaining focus shows the icon once within 2 s and again by 2.2 s.
        Host.Focus(true);
        Host.Wait(2);
        Assert.Equal(1, Count(output, "coins_Icon shown at 65,75 239x110"));
        Host.Wait(0.2);
        Assert.Equal(2, Count(output, "coins_Icon shown at 65,75 239x110"));
        // 100,100 is inside the icon spanning 65..304 by 75..185. The video shows the icon a third
        // time at once.
        Host.TouchBegan(100, 100);
        Assert.Contains("[ad SDK] video 14 played to its end", output.ToString());
        Assert.Equal(3, Count(output, "coins_Icon shown at 65,75 239x110"));
    }

    [Theory]
    [InlineData(false, null, 0.06, 1)]
    [InlineData(true, null, 2.06, 1)]
    [InlineData(true, "StopIconDelayAfterVideo", 2.06, 0)]
    [InlineData(true, "HiddenVideoIcon", 2.06, 0)]
    public void UpgradeIconDelays(bool afterVideo, string cancel, double before, int shown) {
        StringWriter output = Fresh();
        if (afterVideo) AdVedioCallBack.Instance.showIconDelayAfterVideo();
        else AdVedioCallBack.Instance.showIconDelay();
        Host.Wait(before);
        if (cancel == "HiddenVideoIcon") Ad.HiddenVideoIcon();
        else if (cancel != null) AdVedioCallBack.Instance.StopIconDelayAfterVideo();
        Assert.DoesNotContain("coins_Icon", output.ToString());
        Host.Wait(0.1);
        Assert.Equal(shown, Count(output, "coins_Icon shown"));
    }

    [Fact]
    public void PaidPurchaseCallsTheGamesCallbacks() {
        StringWriter output = Fresh();
        int granted = 0;
        AdPayCallback.Instance.SetCallback(ok => granted++);
        AdPayCallback.Instance.SetCallback1(() => granted++);
        UnityPayNovT.answerPaid = true;
        Ad.Pay("com.zalnoro.sniper3d.starterpack");
        Assert.Contains("asked doCharge(14, com.zalnoro.sniper3d.starterpack), answers 1,", output.ToString());
        // Across both callbacks, the paid starterpack is counted 4 times in all.
        Assert.Equal(4, granted);
        // The int overload charges with an empty sku, so the answer ends "5,".
        Ad.Pay(5);
        Assert.Contains("asked doCharge(5), answers 1,5,", output.ToString());
    }

    [Theory]
    [InlineData("com.zalnoro.sniper3d.softcurrencypack3", "doCharge(2, ")]
    [InlineData("com.zalnoro.sniper3d.hardcurrencypack1", "doCharge(7, ")]
    [InlineData("com.zalnoro.sniper3d.starterpack", "doCharge(14, ")]
    [InlineData("com.zalnoro.sniper3d.midgamepack", "doCharge(15, ")]
    [InlineData("com.zalnoro.sniper3d.endgamepack", "doCharge(16, ")]
    [InlineData("com.zalnoro.sniper3d.weeklysubscription5", "offerCharge(17, ")]
    [InlineData("com.zalnoro.sniper3d.monthlysubscription5", "doCharge(18, ")]
    [InlineData("com.zalnoro.sniper3d.yearlysubscription5", "doCharge(19, ")]
    [InlineData("com.zalnoro.sniper3d.unknown", null)]
    public void PayAsksBillingForTheSkusId(string sku, string asked) {
        StringWriter output = Fresh();
        Ad.Pay(sku);
        if (asked == null) Assert.DoesNotContain("[pay SDK]", output.ToString());
        else Assert.Contains("[pay SDK] asked " + asked + sku + ")", output.ToString());
    }

    [Theory]
    [InlineData("com.zalnoro.sniper3d.midgamepack", 0, 0, 0)]
    [InlineData("com.zalnoro.sniper3d.weeklysubscription5", 7, 0, 0)]
    [InlineData("com.zalnoro.sniper3d.monthlysubscription5", 0, 1, 0)]
    [InlineData("com.zalnoro.sniper3d.yearlysubscription5", 0, 0, 1)]
    public void PaidPackOrSubscriptionReachesItsCallback(string sku, int days, int months, int years) {
        Fresh();
        bool packGranted = false;
        string subscribed = null;
        DateTime expiry = DateTime.MinValue;
        AdPayCallback.Instance.SetCallback1(() => packGranted = true);
        AdPayCallback.Instance.SetCallback2((name, date) => { subscribed = name; expiry = date; });
        packGranted = false;
        UnityPayNovT.answerPaid = true;
        Ad.Pay(sku);
        // All periods zero means a pack: it reaches SetCallback1 and never SetCallback2.
        bool pack = days + months + years == 0;
        Assert.Equal(pack, packGranted);
        Assert.Equal(pack ? null : sku, subscribed);
        // Expiry is measured from UtcNow: 7 days, 1 month or 1 year ahead. The one-minute
        // tolerance covers the test's own run time.
        if (!pack) Assert.True((DateTime.UtcNow.AddDays(days).AddMonths(months).AddYears(years) - expiry).Duration() < TimeSpan.FromMinutes(1));
    }

    [Theory]
    [InlineData("0,16,com.zalnoro.sniper3d.endgamepack")]
    [InlineData("")]
    public void UnpaidOrEmptyAnswerGrantsNothing(string answer) {
        Fresh();
        int granted = 0;
        AdPayCallback.Instance.SetCallback(ok => granted++);
        AdPayCallback.Instance.SetCallback1(() => granted++);
        AdPayCallback.Instance.SetCallback2((name, date) => granted++);
        Host.SendMessage("PayCallback", "handleResult", answer);
        // An unpaid or empty answer still makes two calls across the three counters, and the test
        // fixes that count.
        Assert.Equal(2, granted);
    }

    [Fact]
    public void PricesAndSubscriptions() {
        Assert.Equal("$64.99", Ad.GetPrice("com.zalnoro.sniper3d.endgamepack"));
        // An unknown sku gives an empty string, not null.
        Assert.Equal("", Ad.GetPrice("com.zalnoro.sniper3d.unknown"));
        Assert.True(Ad.IsSubscriptionPay("com.zalnoro.sniper3d.weeklysubscription5"));
        Assert.False(Ad.IsSubscriptionPay("com.zalnoro.sniper3d.endgamepack"));
    }

    [Fact]
    public void LogoMaskShowsOnceUntilClosed() {
        StringWriter output = Fresh();
        Ad.ShowMaskLogo();
        // A second show while the mask is up prints nothing.
        Ad.ShowMaskLogo();
        Assert.Equal(1, Count(output, "[SimpleView] logo mask shown on the activity's window"));
        Ad.CloseMaskLogo();
        Assert.Contains("[SimpleView] logo mask hidden", output.ToString());
    }

    [Fact]
    public void ExitGameOpensTheExitDialog() {
        StringWriter output = Fresh();
        Ad.ExitGame();
        Assert.Contains("[ad SDK] exit dialog: Are you sure exit game?", output.ToString());
    }

    [Fact]
    public void MessagesShowAsAlerts() {
        StringWriter output = Fresh();
        Ad.Toast("Saved");
        Ad.ShowVideoRewardDlg(300);
        Assert.Contains("[ad SDK] alert: Saved", output.ToString());
        Assert.Contains("[ad SDK] alert: Congratulations! Get a double rewards, Gold: 300", output.ToString());
    }

    [Theory]
    [InlineData("FREE DIAMONDS", "WATCH ADS FOR 10 DIAMONDS")]
    [InlineData("WATCH VIDEO FOR", "")]
    [InlineData("Double your reward!", "WATCH ADS FOR\nDouble Reward")]
    [InlineData("NEXT LEVEL", "NEXT LEVEL")]
    public void DealTextRewritesAdTexts(string text, string expected) {
        Assert.Equal(expected, Ad.DealText(text));
    }

    [Fact]
    public void SavedGameIsReadOnTheNextStart() {
        // Clearing this cached field makes the next App.User read the save file again.
        FieldInfo user = typeof(App).GetField("mUser", BindingFlags.NonPublic | BindingFlags.Static);
        // Adding to whatever earlier tests left makes the saved values differ from a fresh start.
        App.User.SoftCurrency += 7;
        App.User.HardCurrency += 3;
        long coins = App.User.SoftCurrency;
        int diamonds = App.User.HardCurrency;
        App.SaveGame();
        user.SetValue(null, null);
        Assert.Equal(coins, App.User.SoftCurrency);
        Assert.Equal(diamonds, App.User.HardCurrency);
        string saves = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
        // A new empty folder has no save, so both values read as 0.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        user.SetValue(null, null);
        Assert.Equal(0, App.User.SoftCurrency + App.User.HardCurrency);
        // Restoring the folder and clearing the cache lets later tests reload the save written
        // above.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saves);
        user.SetValue(null, null);
    }
}
