/*
 * Drives the player program in two ways to check energy and its recovery timer, the rewarded-ad
 * popup, the store and analytics. PlayerSession runs whole command scripts, and the tests search
 * the text those scripts print. InProcessPlayer steps the scenes in this process, so a test can
 * read static state such as GameData and flip the store's test switches between commands. A later
 * Run on the same PlayerSession starts from the profile an earlier Run left, so the battery timer
 * can be checked across a restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Energy recovery, the rewarded video, the store and analytics.
/// </summary>
public class EnergyAdsPurchasesTests
{
    /// <summary>
    /// On a one-charge profile this enters Airlock_1, makes two moves and goes home, ending with no
    /// charges.
    /// </summary>
    private static readonly string[] SpendTheLastCharge = PlayerSession.Then(PlayerSession.ToMainMenu,
        "click Room Airlock_1", "wait 3", "swipe up", "swipe up", "click HomeButton", "wait 4");

    /// <summary>
    /// Spends all but one charge, whatever the starting level: at 10 it spends 9.
    /// </summary>
    private static PlayerSession OneChargeLeft()
    {
        return new PlayerSession().WithProfile(p => p.EnergyData.SpendEnergy(p.EnergyData.EnergyLevel - 1));
    }

    /// <summary>
    /// Reads the m:ss after the 12 characters of Timer Text and its quote, up to the closing quote;
    /// for 4:05 that is 4 * 60 + 5 = 245 seconds.
    /// </summary>
    private static int SecondsLeft(string battery)
    {
        var text = battery.Substring(battery.IndexOf("Timer Text \"") + 12).Split('"')[0].Split(':');
        return int.Parse(text[0]) * 60 + int.Parse(text[1]);
    }

    [Fact]
    public void EmptyBatteryCountsDownAcrossARestartAndGivesOneCharge()
    {
        var session = OneChargeLeft();
        var first = session.Run(PlayerSession.Then(SpendTheLastCharge, "show Battery"));
        var battery = PlayerSession.Shows(first, "Battery")[0];
        Assert.Equal(0, PlayerSession.Charges(battery));
        Assert.Contains("Timer Text \"4:4", battery);
        Assert.Contains("ShowAdButton sprite=ShowAd [LowEnergyLevel]", battery);

        // The second run starts the player again on the same profile. Its first reading must be at
        // least 10 seconds below the last one, for example 200 to 275 after 285. The 300-second
        // wait then brings one charge and ends the timer.
        var second = session.Run(PlayerSession.Then(PlayerSession.ToMainMenu, "show Battery", "wait 300", "show Battery"));
        var batteries = PlayerSession.Shows(second, "Battery");
        Assert.InRange(SecondsLeft(batteries[0]), 200, SecondsLeft(battery) - 10);
        Assert.Equal(1, PlayerSession.Charges(batteries[1]));
        Assert.DoesNotContain("Timer Text", batteries[1]);
    }

    [Fact]
    public void APassedFullChargeTimeFillsTheBatteryAtStart()
    {
        // A full-charge time of 1 is long past, so reaching the menu must refill all ten spent
        // charges.
        InProcessPlayer.Start(p => { p.EnergyData.SpendEnergy(10); p.EnergyData.NextFullChargeTime = 1; });
        InProcessPlayer.Do(PlayerSession.ToMainMenu);
        Assert.Equal(10, GameData.EnergyData.EnergyLevel);
    }

    [Fact]
    public void AnInterstitialAfterARestartStartsBothSessionCountsAgain()
    {
        InProcessPlayer.Start(p => { foreach (var level in p.LevelsDataManager.LevelsData.Take(4)) level.Unlocked = level.Completed = true; });
        // The static session counts are set after Start: 7 completed levels and no restarts. The
        // interstitial after the restart must bring both to zero.
        GameLogicManager.SessionRestarts = 0;
        GameLogicManager.SessionLevelsComplete = 7;
        InProcessPlayer.Do(PlayerSession.Then(PlayerSession.ToMainMenu, "click Room Airlock_2", "wait 3", "swipe right", "swipe right", "click RestartButton", "wait 2"));
        Assert.Equal(0, GameLogicManager.SessionRestarts + GameLogicManager.SessionLevelsComplete);
    }

    [Fact]
    public void TheAdsPopupsVideoRefillsTheBattery()
    {
        // With no charge left, clicking the room opens the Ads Popup. Its video is logged as a try
        // on a non-mobile device, yet it still refills the battery to 10 and closes the popup.
        var output = OneChargeLeft().Run(PlayerSession.Then(SpendTheLastCharge, "click Room Airlock_1", "wait 2", "show Ads Popup",
            "click PopupShowAdsButton", "wait 2", "show Battery", "show Ads Popup"));

        Assert.Contains("PopupShowAdsButton", PlayerSession.Shows(output, "Ads Popup")[0]);
        Assert.Contains("Trying to show rewarded ad on a non mobile device", output);
        Assert.Equal(10, PlayerSession.Charges(PlayerSession.Shows(output, "Battery")[0]));
        Assert.DoesNotContain("Ad Popup", PlayerSession.Shows(output, "Ads Popup")[1]);
    }

    [Fact]
    public void APurchaseIsAnsweredUnpaidAndGrantsNothing()
    {
        var session = new PlayerSession();
        // Without PayNextPurchaseForTest the store answers unpaid, so the Disable Ads button
        // stays, also on the next run.
        var output = session.Run(PlayerSession.Then(PlayerSession.ToMainMenu, "click DisableAdsPurchaseButton",
            "show Options Panel"));

        Assert.Contains("DisableAdsOptionsButton", PlayerSession.Shows(output, "Options Panel")[0]);
        Assert.Contains("DisableAdsPurchaseButton", PlayerSession.LastShow(session.Run(PlayerSession.Then(PlayerSession.ToMainMenu, "show Bottom Buy Panel"))));
    }

    [Fact]
    public void PaidPurchasesDisableAdsAndAddHints()
    {
        InProcessPlayer.Start(p => p.LevelsDataManager.LevelsData[1].Unlocked = true);
        InProcessPlayer.Do(PlayerSession.Then(PlayerSession.ToMainMenu, "click Room Airlock_2", "wait 3"));
        // The ad controller registered its test network, which cached an ad that shows from the start.
        Assert.True(AdController.IsAdShowing);

        UnityPurchasing.PayNextPurchaseForTest();
        InProcessPlayer.Do("click OptionsButton", "click DisableAdsOptionsButton", "click BuyDisableAdsButton");
        Assert.True(GameData.ProfileData.AdsDisabled);
        Assert.DoesNotContain("DisableAdsOptionsButton", InProcessPlayer.Show("Options Panel"));
        Assert.DoesNotContain("RestartButton Cost", InProcessPlayer.Show("Bottom Panel"));
        InProcessPlayer.Do("swipe right", "swipe right", "click UndoButton");
        // Undo is free with ads disabled: 9 is 10 less the one charge spent entering the level.
        Assert.Equal(9, GameData.EnergyData.EnergyLevel);

        InProcessPlayer.Do("click HintsButton", "click HintFullButton", "show Ads Popup");
        UnityPurchasing.PayNextPurchaseForTest();
        InProcessPlayer.Do("click Buy 10 Hints");
        Assert.Equal(10, GameData.ProfileData.HintsCount);
        Assert.Contains("Hints Count \"10\"", InProcessPlayer.Show("HintFullButton"));
        Assert.DoesNotContain("Buy Hints Popup", InProcessPlayer.Show("Ads Popup"));
    }

    [Fact]
    public void WithoutTheStoreTheNoConnectionNoticeFlashes()
    {
        // The switch is static, so finally restores it for later tests even when an assertion
        // fails.
        UnityPurchasing.SetUnavailableForTest(true);
        try
        {
            InProcessPlayer.Start();
            InProcessPlayer.Do(PlayerSession.ToMainMenu);
            InProcessPlayer.Do("click OptionsButton");
            Assert.DoesNotContain("No Connection Popup", InProcessPlayer.Show("No Connection"));
            InProcessPlayer.Do("click DisableAdsOptionsButton");
            Assert.Contains("Connection available: False", InProcessPlayer.Show("Ads Debug Text"));
            Program.Run(20);
            Assert.Contains("No Connection Popup", InProcessPlayer.Show("No Connection"));
            Program.Run(30);
            Assert.DoesNotContain("No Connection Popup", InProcessPlayer.Show("No Connection"));
        }
        finally
        {
            UnityPurchasing.SetUnavailableForTest(false);
        }
    }

    [Fact]
    public void AnalyticsEventsAndLinksReachTheLog()
    {
        // Link2Button is logged as Application.OpenURL, and completing Airlock_1 is logged as an
        // analytics event for level 1.
        var output = new PlayerSession().Run(PlayerSession.Then(PlayerSession.ToMainMenu, "click Link2Button",
            "click Room Airlock_1", "wait 3", "swipe up", "swipe up", "swipe right", "swipe right"));

        Assert.Contains("Application.OpenURL: ", output);
        Assert.Contains("Analytics: Level complete {Nr lvl: 1, Hint type: 0, Comlete again: False}", output);
    }
}
