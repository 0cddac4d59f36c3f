/*
 * Starts the player process from a fresh data folder and checks the scenes, the menu, and the
 * saved data it prints. Some tests save a profile first with WithProfile. Others run a second
 * session on the same DataPath to see what the first one saved. Scene names come from lines
 * beginning "Scene: ", and menu details come from show trees cut at command echoes.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Starting the game through the player: the scene flow, the level selection and the saved profile.
/// </summary>
public class StartGameTests
{
    [Fact]
    public void ScenesFollowFromTheLogoToTheLevelSelection()
    {
        var session = new PlayerSession();
        // Shows at 0 and 7 seconds, at 10 seconds, and after the tap plus 4 seconds catch the
        // splash, the intro twice, and the menu.
        var output = session.Run("show", "wait 7", "show", "wait 3", "show", "tap", "wait 4", "show");
        var scenes = output.Split('\n').Where(l => l.StartsWith("Scene: ")).Select(l => l.Trim()).ToArray();

        Assert.Equal(new[] { "Scene: LogoSplash", "Scene: IntroScene", "Scene: IntroScene", "Scene: MainMenuMobile" }, scenes);
        Assert.Contains("Sound: DoorsClosing", output);
        // The tree before the "wait 3" echo is the second show, taken during the intro.
        Assert.Contains("    Doors sprite=Doors", PlayerSession.LastShow(output.Substring(0, output.IndexOf("> wait 3"))));

        // The intro plays once: a later start goes from the splash screen to the menu.
        Assert.Contains("Scene: MainMenuMobile", PlayerSession.LastShow(session.Run("wait 7", "show")));
    }

    [Fact]
    public void LevelSelectionShowsRoomsAndOpensTheClickedLevel()
    {
        var session = new PlayerSession();
        var output = session.Run(PlayerSession.Then(PlayerSession.ToMainMenu, "show", "click Room Airlock_1", "wait 3", "show"));
        var menu = PlayerSession.LastShow(output.Substring(0, output.IndexOf("> click Room")));
        var level = PlayerSession.LastShow(output);

        Assert.Contains("Scene: MainMenuMobile", menu);
        Assert.Contains("Room Airlock_1 at", menu);
        Assert.Contains("Door sprite=DoorRegular", menu);
        // A first start shows seven locked room doors.
        Assert.Equal(7, menu.Split('\n').Count(l => l.Contains("Door sprite=DoorLocked")));
        Assert.Contains("KeyPassesText \"0\"", menu);
        Assert.Equal(10, PlayerSession.Charges(menu));

        Assert.Contains("Scene: GameplayScene", level);
        Assert.Contains("Player sprite=Robot at (1, 1)", level);
        Assert.Contains("Exit sprite=Exit at (5, 3)", level);
        // Entering the room spent one of the ten charges shown in the menu.
        Assert.Equal(9, PlayerSession.Charges(level));
    }

    [Fact]
    public void WithoutEnergyARoomOpensTheAdsPopupInstead()
    {
        var output = new PlayerSession().WithProfile(p =>
            {
                // With every charge spent and the quick charge timer set, clicking a room stays in
                // the menu and shows the ad popup.
                p.EnergyData.SpendEnergy(10);
                p.EnergyData.SetLastQuickChargeTimer();
            })
            .Run(PlayerSession.Then(PlayerSession.ToMainMenu, "click Room Airlock_1", "wait 3", "show"));
        var shown = PlayerSession.LastShow(output);

        Assert.Contains("Scene: MainMenuMobile", shown);
        Assert.Contains("Ad Popup Text", shown);
    }

    [Fact]
    public void KeyPassesUnlockTheNextSectionAndTheNextStartReadsItBack()
    {
        // Two key passes are saved up front, and the lock button spends both, leaving 0, to unlock
        // the Engineering section.
        var session = new PlayerSession().WithProfile(p =>
        {
            p.KeyPassData.AddKeyPass();
            p.KeyPassData.AddKeyPass();
        });
        var output = session.Run(PlayerSession.Then(PlayerSession.ToMainMenu, "click Lock Button", "show Section Engineering", "show Menu UI"));

        Assert.Contains("Sound: UnlockSection", output);
        Assert.Contains("KeyPassesText \"0\"", PlayerSession.LastShow(output));
        var engineering = PlayerSession.LastShow(output.Substring(0, output.LastIndexOf("> show")));
        Assert.Contains("Door sprite=DoorRegular", engineering.Substring(0, engineering.IndexOf("Room Engineering_2")));

        // The second run on the same DataPath reads the saved unlock: the Airlock lock is gone and
        // Engineering_1's door is regular.
        var second = PlayerSession.LastShow(session.Run(PlayerSession.Then(PlayerSession.ToMainMenu, "show Level Selection")));
        Assert.DoesNotContain("Lock Airlock", second);
        Assert.Contains("Lock Engineering", second);
        var room = second.Substring(second.IndexOf("Room Engineering_1"));
        Assert.Contains("Door sprite=DoorRegular", room.Substring(0, room.IndexOf("Room Engineering_2")));
    }

    [Fact]
    public void VerticalSwipeDragsTheStationView()
    {
        var output = new PlayerSession().Run(PlayerSession.Then(PlayerSession.ToMainMenu, "swipe up", "show Main Camera"));

        // After a swipe up the camera's Y is negative, but not exactly -1.
        Assert.Contains("Main Camera at (0, -", PlayerSession.LastShow(output));
        Assert.DoesNotContain("Main Camera at (0, -1)", PlayerSession.LastShow(output));
    }

    [Fact]
    public void QuitSavesTheRecoveryTimerInPlayerPrefs()
    {
        var session = new PlayerSession();
        var output = session.Run("wait 8", "quit");

        Assert.Contains("MAKE time save", output);
        // The recovery timer is written to PlayerPrefs.txt in the session folder, where it reads
        // TimeLeft=0.
        Assert.Contains("TimeLeft=0", File.ReadAllText(Path.Combine(session.DataPath, "PlayerPrefs.txt")));
    }
}
