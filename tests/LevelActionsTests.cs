/*
 * Plays levels through PlayerSession command scripts and checks the text each show command prints:
 * button states in the Bottom Panel, board positions under Other, charges, the hint and tutorial
 * hand, options, credits and costs. The tests read Shows(output, name)[i] as the i-th show of that
 * object and LastShow as the final one. WithProfile changes the profile before the run, as when
 * unlocking Airlock_2 through LevelsData[1]. A second Run on the same session sees the options the
 * first one kept.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The actions around the board: restart, undo, skip, hints, tutorial, options, credits and the
/// energy they cost.
/// </summary>
public class LevelActionsTests
{
    [Fact]
    public void UndoStepsBackAndRestartResetsTheBoardForEnergy()
    {
        var output = new PlayerSession().WithProfile(p => p.LevelsDataManager.LevelsData[1].Unlocked = true).Run(PlayerSession.IntoLevel("Airlock_2",
            "show Bottom Panel", "swipe right", "swipe right", "show Bottom Panel", "click UndoButton", "show Other", "show Charges",
            "swipe right", "swipe right", "click RestartButton", "wait 2", "show Other", "show Charges", "show Bottom Panel"));
        var panels = PlayerSession.Shows(output, "Bottom Panel");
        var boards = PlayerSession.Shows(output, "Other");
        var charges = PlayerSession.Shows(output, "Charges");

        // Before any move neither restart nor undo can be used; after two moves every button ahead
        // of SkipButton is enabled.
        Assert.Contains("RestartButton [disabled]", panels[0]);
        Assert.Contains("UndoButton [disabled]", panels[0]);
        // The last level of its section, with the next section locked: no skipping.
        Assert.Contains("SkipButton [disabled]", panels[0]);
        Assert.DoesNotContain("[disabled]", panels[1].Substring(0, panels[1].IndexOf("SkipButton")));
        Assert.Contains("Player sprite=Robot at (1, 3)", boards[0]);
        // Charges go from 10 to 8: one is spent entering the level and one on the undo. The
        // restart costs another, leaving 7.
        Assert.Equal(8, PlayerSession.Charges(charges[0]));
        // Searching only from the restart command on ties the door sound to that restart.
        Assert.Contains("Sound: DoorsClosing", output.Substring(output.IndexOf("> click RestartButton")));
        Assert.Contains("Player sprite=Robot at (1, 3)", boards[1]);
        Assert.Equal(7, PlayerSession.Charges(charges[1]));
        Assert.Contains("RestartButton [disabled]", panels[2]);
    }

    [Fact]
    public void SkipMarksTheLevelSkippedAndOpensTheNext()
    {
        var output = new PlayerSession().WithProfile(p => p.LevelsDataManager.GetLevelData("Engineering_1").Unlocked = true)
            .Run(PlayerSession.IntoLevel("Engineering_1", "click SkipButton", "wait 4", "show Other", "show Charges", "click HomeButton", "wait 4",
                "show Station Engineering"));

        Assert.Contains("TankBox sprite=TankBox_Vertical at (5, 1)", PlayerSession.Shows(output, "Other")[0]);
        Assert.Equal(4, PlayerSession.Charges(PlayerSession.Shows(output, "Charges")[0]));
        var station = PlayerSession.Shows(output, "Station Engineering")[0];
        // The station text is split at the Engineering_2 room. The door before it,
        // Engineering_1's, must show skipped, and the one after it regular, so the next level is
        // open.
        Assert.Contains("Door sprite=DoorSkipped", station.Substring(0, station.IndexOf("Room Engineering_2")));
        Assert.Contains("Door sprite=DoorRegular", station.Substring(station.IndexOf("Room Engineering_2")));
    }

    [Fact]
    public void AHintRestartsTheLevelAndAllowsOnlyItsMoves()
    {
        // The hint comes after two moves and must put the robot back at (1, 3) pointing right. The
        // two down swipes are refused, leaving the robot at (1, 3), while the right swipes reach
        // (5, 3). Once the level ends, the controller is gone.
        var output = new PlayerSession().WithProfile(p => p.LevelsDataManager.LevelsData[1].Unlocked = true).Run(PlayerSession.IntoLevel("Airlock_2",
            "swipe right", "swipe right", "click HintsButton", "show Hints Panel", "click HintSmallButton", "wait 3",
            "show Other", "show Hints Controller", "show Charges", "swipe down", "swipe down", "show Other", "swipe right", "swipe right",
            "show Other", "wait 1", "show"));

        Assert.Contains("Hints Panel [isActive]", PlayerSession.Shows(output, "Hints Panel")[0]);
        var boards = PlayerSession.Shows(output, "Other");
        Assert.Contains("Player sprite=Robot at (1, 3)", boards[0]);
        Assert.Contains("Tutorial Hand sprite=TutorialHand animation=Right", PlayerSession.Shows(output, "Hints Controller")[0]);
        Assert.Equal(4, PlayerSession.Charges(PlayerSession.Shows(output, "Charges")[0]));
        Assert.Contains("Player sprite=Robot at (1, 3)", boards[1]);
        Assert.Contains("Player sprite=Robot at (5, 3)", boards[2]);
        Assert.DoesNotContain("Hints Controller", PlayerSession.LastShow(output));
    }

    [Fact]
    public void TheTutorialLevelShowsTheHandAndAllowsOnlyItsMoves()
    {
        // Airlock_1 is the tutorial: it hides restart and points up. It refuses right swipes until
        // the robot has moved up to (1, 3), then points right, and the last two right swipes
        // finish the level.
        var output = new PlayerSession().Run(PlayerSession.IntoLevel("Airlock_1", "show Bottom Panel", "show Hints Controller", "swipe right",
            "swipe right", "show Other", "swipe up", "swipe up", "show Hints Controller", "show Other", "swipe right", "swipe right", "wait 4",
            "click NextLevelButton", "wait 4", "show Bottom Panel", "show Hints Controller"));
        var hand = PlayerSession.Shows(output, "Hints Controller");
        var bottom = PlayerSession.Shows(output, "Bottom Panel");

        Assert.DoesNotContain("RestartButton", bottom[0]);
        Assert.Contains("animation=Up", hand[0]);
        Assert.Contains("Player sprite=Robot at (1, 1)", PlayerSession.Shows(output, "Other")[0]);
        Assert.Contains("animation=Right", hand[1]);
        Assert.Contains("Player sprite=Robot at (1, 3)", PlayerSession.Shows(output, "Other")[1]);
        // Next leaves the tutorial: its hand goes and the buttons it hid come back.
        Assert.Contains("RestartButton Container [isActive]", bottom[1]);
        // A show of an object that is gone prints this notice instead of its tree.
        Assert.Contains("no active object named Hints Controller", hand[2]);
    }

    [Fact]
    public void OptionsOpenAndMuteAndAreKeptForTheNextStart()
    {
        var session = new PlayerSession();
        // Sets the speed slider to 0.25 and mutes. The second Mute click unmutes to volume 1 and
        // the third mutes again, so the next run starts muted with the slider kept.
        var output = session.Run(PlayerSession.IntoLevel("Airlock_1", "click OptionsButton", "show Options Panel", "set AnimationSpeedSlider 0.25",
            "click MuteButton", "show MusicManager(Clone)", "click HintsButton", "click OptionsButton", "click MuteButton",
            "show MusicManager(Clone)", "click MuteButton", "click OptionsButton", "show Options Panel"));

        Assert.Contains("Options Drawer [isActive]", PlayerSession.Shows(output, "Options Panel")[0]);
        Assert.Contains("OptionsButton sprite=OptionsUp", PlayerSession.Shows(output, "Options Panel")[0]);
        Assert.Contains("playing=Music volume=0 ", PlayerSession.Shows(output, "MusicManager(Clone)")[0]);
        // The slice from the HintsButton click up to the next show covers clicks begun while
        // muted, and none of them may log a Sound line.
        var muted = output.Substring(output.IndexOf("> click HintsButton"), output.LastIndexOf("> click MuteButton") - output.IndexOf("> click HintsButton"));
        Assert.DoesNotContain("Sound:", muted.Substring(0, muted.IndexOf("> show")));
        Assert.Contains("playing=Music volume=1 ", PlayerSession.Shows(output, "MusicManager(Clone)")[1]);
        Assert.Contains("Options Drawer [isActive]", PlayerSession.Shows(output, "Options Panel")[1]);

        var next = session.Run(PlayerSession.IntoLevel("Airlock_1", "show Options Panel"));
        Assert.Contains("AnimationSpeedSlider value=0.25", PlayerSession.Shows(next, "Options Panel")[0]);
        Assert.Contains("MuteButton sprite=MuteOn", PlayerSession.Shows(next, "Options Panel")[0]);
    }

    [Fact]
    public void CreditsOpenOverTheFadeAndClose()
    {
        var output = new PlayerSession().Run(PlayerSession.Then(PlayerSession.ToMainMenu, "click CreditsButton", "show Overlay UI",
            "click CloseCreditsButton", "wait 1", "show Overlay UI"));
        var overlays = PlayerSession.Shows(output, "Overlay UI");

        Assert.Contains("Credits Text \"Credits\"", overlays[0]);
        // While the credits are open the fade is half-transparent black; after closing and one
        // second of waiting, both the popup and the fade colour are gone.
        Assert.Contains("Screen Fade color=(0, 0, 0, 0.5)", overlays[0]);
        Assert.DoesNotContain("Credits Popup", overlays[1]);
        Assert.DoesNotContain("Screen Fade color", overlays[1]);
    }

    [Fact]
    public void CostsShowOnTheButtonsAndFreeWithAdsDisabled()
    {
        // With ads disabled, restart and undo are free, but the small hint still costs charges.
        var output = new PlayerSession().WithProfile(p =>
        {
            p.AdsDisabled = true;
            p.LevelsDataManager.LevelsData[1].Unlocked = true;
        }).Run(PlayerSession.IntoLevel("Airlock_2", "show Bottom Panel"));
        var panel = PlayerSession.Shows(output, "Bottom Panel")[0];

        Assert.Contains("RestartButton Cost sprite=Free", panel);
        Assert.Contains("UndoButton Cost sprite=Free", panel);
        Assert.Contains("HintSmallButton Cost sprite=Charge", panel);
        Assert.Contains("Cost \"5\"", panel);
    }
}
