/*
 * Plays shipped levels through the player process, entering each one with PlayerSession.IntoLevel,
 * mostly on a profile saved by AllUnlocked. Positions are read from trees dumped by show commands,
 * using Shows, LastShow, or a cut at a command's echo so that only the tree before it is searched.
 * One test runs the player in process through InProcessPlayer and Program, so it can put the
 * pointer over an interface button before a swipe.
 */
using System.Linq;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Playing a level through the player: the board, the controls, the robot's animations and the
/// finish.
/// </summary>
public class PlayLevelTests
{
    /// <summary>
    /// Saves a profile with every level unlocked before the player starts, so any room can be
    /// entered from the menu.
    /// </summary>
    private static PlayerSession AllUnlocked()
    {
        return new PlayerSession().WithProfile(p =>
        {
            foreach (var level in p.LevelsDataManager.LevelsData) level.Unlocked = true;
        });
    }

    [Fact]
    public void TheBoardShowsTheLevelsTilesPropsAndExit()
    {
        var shown = PlayerSession.LastShow(AllUnlocked().Run(PlayerSession.IntoLevel("Airlock_2", "show")));

        Assert.Contains("Main Camera at (3.5, 2)", shown);
        // Only lines with the four-space indent followed by "Wall at" are counted, so walls
        // printed with a sprite part are left out.
        Assert.Equal(22, shown.Split('\n').Count(l => l.StartsWith("    Wall at")));
        Assert.Contains("Prop - crate sprite=crate at (3, 2)", shown);
        Assert.Contains("Prop - lamp sprite=lamp at (5, 2)", shown);
        Assert.Contains("Player sprite=Robot at (1, 3)", shown);
        Assert.Contains("Box sprite=Box at (6, 3)", shown);
        Assert.Contains("Exit sprite=Exit at (5, 1)", shown);
        Assert.Contains("Key Pass sprite=KeyPass at (5, 1)", shown);
        // Any object left with the default name would print as New Game Object and fail this.
        Assert.DoesNotContain("New Game Object", shown);
    }

    [Fact]
    public void TheArmReachesPullsAndComesBack()
    {
        // A right swipe sends the hand out toward the magnetic box at (4,2), and the first show
        // catches it partway, at (3.5, 2). A left swipe then brings the box to (2,2) and the hand
        // back to the robot at (1,2).
        var output = AllUnlocked().Run(PlayerSession.IntoLevel("Lab_2", "swipe right", "show Other", "swipe left", "show Other"));
        // Unlike Shows, this manual split does not stop at the next command, so the last part runs
        // to the end of the output.
        var shows = output.Split(new[] { "> show Other" }, System.StringSplitOptions.None).Skip(1).ToArray();

        Assert.Contains("Player sprite=Robot at (1, 2)", shows[0]);
        Assert.Contains("Hand sprite=Hand at (3.5, 2)", shows[0]);
        Assert.Contains("MagneticBox sprite=MagneticBox at (4, 2)", shows[0]);
        Assert.Contains("MagneticBox sprite=MagneticBox at (2, 2)", shows[1]);
        Assert.Contains("Box sprite=Box at (2, 3)", shows[1]);
        Assert.Contains("Hand sprite=Hand at (1, 2)", shows[1]);
    }

    [Fact]
    public void TheArmGoesOnThroughARelayComesBackThroughItAndTheRobotFollowsIt()
    {
        // After the hand returns, three right swipes take the robot to the exit at (3,1). The
        // Loading Doors are not active right away and show only after one more second.
        var output = AllUnlocked().Run(PlayerSession.IntoLevel("Hangar_1", "swipe right", "show Other", "swipe right", "show Other",
            "swipe left", "show Other", "swipe right", "swipe right", "swipe right", "show Other", "show Loading Doors", "wait 1", "show Loading Doors"));
        var shows = PlayerSession.Shows(output, "Other");

        // Inside the relay the hand is hidden: no sprite.
        Assert.Contains(" Hand at (3.73, 1.11)", shows[0]);
        Assert.Contains("Hand sprite=Hand at (5.5, 1)", shows[1]);
        Assert.Contains("Door Up sprite=HandBreakerDoor", shows[1]);
        Assert.DoesNotContain("Door Left", shows[1]);
        // Let go, the hand comes back through the relay, which opens its doors again.
        Assert.Contains("Hand sprite=Hand at (1, 1)", shows[2]);
        Assert.DoesNotContain("Door", shows[2]);
        Assert.Contains("Level finished", output);
        // The robot jumps in and the key pass goes; the doors close only after the robot's clip.
        Assert.Contains("Exit sprite=Exit at (3, 1)", shows[3]);
        Assert.DoesNotContain("Key Pass", shows[3]);
        Assert.Contains("no active object named Loading Doors", PlayerSession.Shows(output, "Loading Doors")[0]);
        Assert.Contains("HomeMiddleButton", PlayerSession.Shows(output, "Loading Doors")[1]);
    }

    [Fact]
    public void ControlsAreOffWhileTheDoorsAreClosed()
    {
        // The swipes come right after the room click, without the wait that IntoLevel adds. They
        // fall while the doors are closed, so the robot stays at its start at (1,3).
        var output = AllUnlocked().Run(PlayerSession.Then(PlayerSession.ToMainMenu,
            "click Room Airlock_2", "swipe down", "swipe down", "wait 1", "show Other"));

        Assert.Contains("Player sprite=Robot at (1, 3)", PlayerSession.LastShow(output));
    }

    [Fact]
    public void ASwipeThatStartsOverTheInterfaceIsLeftToIt()
    {
        // As the name lookup in ProfileTests shows, LevelsData[1] is Airlock_2, so unlocking only
        // that entry is enough to enter the room.
        InProcessPlayer.Start(p => p.LevelsDataManager.LevelsData[1].Unlocked = true);
        InProcessPlayer.Do(PlayerSession.IntoLevel("Airlock_2"));
        // The pointer is over HintsButton only for the swipe and is cleared before the program
        // runs on.
        EventSystem.PointerOver = Program.Find("HintsButton");
        Program.Swipe("right");
        EventSystem.PointerOver = null;
        Program.Run(60);

        // The hand still sits on the robot's cell at (1,3), so the swipe started no move.
        Assert.Contains("Hand sprite=Hand at (1, 3)", InProcessPlayer.Show("Other"));
        Assert.Equal("Arm", Program.Find("Arm").GetComponent<UnityEngine.LineRenderer>().material.mainTexture.name);
    }

    [Fact]
    public void FinishingALevelSavesItAndOpensTheNext()
    {
        var session = new PlayerSession();
        // Up, up, right, right finishes Airlock_1, and the four-second waits give the loading
        // doors and the station time to appear before they are shown.
        var output = session.Run(PlayerSession.IntoLevel("Airlock_1", "swipe up", "swipe up", "swipe right", "swipe right", "wait 4",
            "show Loading Doors", "click HomeMiddleButton", "wait 4", "show Station Airlock", "show Menu UI"));

        Assert.Contains("Level finished", output);
        // Cutting at the Home click's echo makes LastShow return the Loading Doors tree rather
        // than the later shows.
        var doors = PlayerSession.LastShow(output.Substring(0, output.IndexOf("> click HomeMiddleButton")));
        Assert.Contains("HomeMiddleButton", doors);
        Assert.Contains("NextLevelButton", doors);
        // Cutting at the last show's echo makes LastShow return the Station Airlock tree, where
        // the part before Room Airlock_2 belongs to the finished room.
        var station = PlayerSession.LastShow(output.Substring(0, output.LastIndexOf("> show")));
        Assert.Contains("Door sprite=DoorCompleted", station.Substring(0, station.IndexOf("Room Airlock_2")));
        Assert.Contains("Door sprite=DoorRegular", station.Substring(station.IndexOf("Room Airlock_2")));
        // Finishing the level leaves one key pass on a new profile.
        Assert.Contains("KeyPassesText \"1\"", PlayerSession.LastShow(output));

        // The completion is saved: the exit of a completed level has no key pass.
        var replay = PlayerSession.LastShow(session.Run(PlayerSession.IntoLevel("Airlock_1", "show Other")));
        Assert.Contains("Exit sprite=Exit at (5, 3)", replay);
        Assert.DoesNotContain("Key Pass", replay);
    }

    [Fact]
    public void NextOpensTheNextLevelAndLeavingWithoutMovingRefunds()
    {
        var output = new PlayerSession().Run(PlayerSession.IntoLevel("Airlock_1", "swipe up", "swipe up", "swipe right", "swipe right", "wait 4",
            "click NextLevelButton", "wait 4", "show Other", "click HomeButton", "wait 4", "show Charges"));

        // The box at (6,3) belongs to Airlock_2, which shows that NextLevelButton opened the next
        // level.
        Assert.Contains("Box sprite=Box at (6, 3)", PlayerSession.LastShow(output.Substring(0, output.IndexOf("> click HomeButton"))));
        // 10, less one for each level entered, plus one for the completion and one refunded.
        Assert.Equal(10, PlayerSession.Charges(PlayerSession.LastShow(output)));
    }
}
