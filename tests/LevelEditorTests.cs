/*
 * Drives the level editor end to end by feeding command lists to a separate player process through
 * PlayerSession, then searches the printed text for the scene trees that show commands dumped.
 * Most tests start from SmallLevel joined with their own commands by PlayerSession.Then, and read
 * results with Shows, which cuts the output at every matching show command. A dialog command comes
 * before the click that opens a file dialog, so that dialog answers with the given path. Files the
 * editor writes go under the session's own temporary DataPath, so saves from different tests stay
 * apart.
 */
using System.IO;
using System.Linq;
using Assets.Scripts.Extensions;
using Xunit;

/// <summary>
/// The level editor and the solver, through the LevelEditor scene and the player's commands.
/// </summary>
public class LevelEditorTests
{
    /// <summary>A 6x4 level: the robot at (1,1), the exit at (4,1), a box at (3,2).</summary>
    private static readonly string[] SmallLevel =
    {
        "click NewLevelButton", "set WidthInput 6", "set HeightInput 4", "click CreateLevelButton",
        "click ExitButton", "at 4 1", "click BoxButton", "at 3 2"
    };

    /// <summary>
    /// Clicks at a cell place the chosen tile, and alt-click at the same cell leaves the one-way
    /// box vertical. Shift-click at (3,2) takes SmallLevel's box away, which is why no plain Box
    /// sprite remains in the editor tree. The World tree is shown before and after TileSetDropdown
    /// changes, so the floor painted at (2,1) is seen under both floor names.
    /// </summary>
    [Fact]
    public void EditingPlacesRemovesRotatesPaintsAndRedraws()
    {
        var output = new PlayerSession().RunEditor(PlayerSession.Then(SmallLevel,
            "click OneWayButton", "at 2 2", "at 2 2 alt", "at 3 2 shift", "click WallButton", "at 1 2",
            "click Tab2Button", "click Sprite Button(Clone):2", "at 2 1", "show Level Editor", "show World",
            "set TileSetDropdown 2", "show World"));
        var editor = PlayerSession.Shows(output, "Level Editor")[0];
        var world = PlayerSession.Shows(output, "World");

        Assert.DoesNotContain(" Box sprite", editor);
        // Searching from the show command's echo onward keeps earlier lines of the output out of
        // the match.
        Assert.Contains("OneWayBox sprite=OneWayBox_Vertical at (2, 2)", output.Substring(output.IndexOf("> show Level Editor")));
        Assert.Contains("Wall sprite=Wall_9 at (1, 2)", editor);
        // The border wall at (1,3), directly above the wall placed at (1,2), is checked by its own
        // sprite name.
        Assert.Contains("Wall sprite=Wall_14 at (1, 3)", world[0]);
        Assert.Contains("Exit sprite=Exit at (4, 1)", world[0]);
        Assert.Contains("Floor - default sprite=plate at (2, 1)", world[0]);
        // After TileSetDropdown is set to 2, the same floor cell takes the plate name, and the
        // one-way box keeps its vertical sprite through the redraw.
        Assert.Contains("Floor - plate sprite=plate at (2, 1)", world[1]);
        Assert.Contains("OneWayBox sprite=OneWayBox_Vertical at (2, 2)", world[1]);
    }

    /// <summary>
    /// The step limit decides the check: with 1 step allowed the first text reports failure, and
    /// with 6 it reports the two-action solution. The snapshot buttons then move the shown robot
    /// between (1,1) and the exit at (4,1), and closing the solver puts the board back at its
    /// start.
    /// </summary>
    [Fact]
    public void SolvingShowsTheSolutionAndSavesItThroughTheDialog()
    {
        var session = new PlayerSession();
        var file = Path.Combine(session.DataPath, "solved.xml");
        var output = session.RunEditor(PlayerSession.Then(SmallLevel,
            "set StepsInput 1", "click CheckSolvabilityButton", "show Solvability Text",
            "set StepsInput 6", "click CheckSolvabilityButton", "show Solvability Text", "click SolveButton", "show Solver Result Window", "show Level Editor",
            "click NextSnapshotButton", "show Other", "click PreviousSnapshotButton", "show Other",
            "click PlaySolutionButton", "show Other", "wait 2",
            "set SecondHintInput 0", "dialog " + file, "click SaveWithSolutionButton", "click CloseSolverButton", "show Other"));

        // Both texts come from the same Solvability Text object and are told apart by which show
        // command printed them.
        Assert.Contains("Solvability Text \"Brak rozwiązań\"", PlayerSession.Shows(output, "Solvability Text")[0]);
        Assert.Contains("Solvability Text \"Znaleziono rozwiązanie\"", PlayerSession.Shows(output, "Solvability Text")[1]);
        var window = PlayerSession.Shows(output, "Solver Result Window")[0];
        Assert.Contains("Akcje: <color=#00FF00>2</color>", window);
        // The colour tags take red, green and blue in that order.
        Assert.Equal("FF6600", new UnityEngine.Color32(255, 102, 0, 255).ToHexRGB());
        Assert.Contains("FirstHintInput text=\"0\"", window);
        // The newline and indent require the 0/0 label to be the first line printed under the box
        // at (3,2).
        Assert.Contains("Box sprite=Box at (3, 2)\n    Tile Label(Clone) \"0/0\"", PlayerSession.Shows(output, "Level Editor")[0]);
        var boards = PlayerSession.Shows(output, "Other");
        Assert.Contains("Player sprite=Robot at (4, 1)", boards[0]);
        Assert.Contains("Player sprite=Robot at (1, 1)", boards[1]);
        Assert.Contains("Player sprite=Robot at (4, 1)", boards[2]);
        Assert.Contains("GAME FINISHED", output);
        Assert.Contains("Player sprite=Robot at (1, 1)", boards[3]);
        // The phrase is searched for in the whole output, so no click in the sequence may land on
        // a button that is not interactable.
        Assert.DoesNotContain("not interactable", output);
        var saved = File.ReadAllText(file);
        // Setting SecondHintInput to 0 just before the save is what gives SecondHintEndIndex 0 in
        // the written file.
        Assert.Contains("FirstHintEndIndex=\"0\" SecondHintEndIndex=\"0\" Solution=\"Right,Right\"", saved);
    }

    /// <summary>
    /// Two swipes in one direction move the robot here. From (1,1), up and up ends at (1,2), and
    /// right and right ends at (2,2), next to the box at (3,2). StopPlayButton returns the board to
    /// the quick snapshot taken between those moves, and the second play goes down, down, right,
    /// right to the exit.
    /// </summary>
    [Fact]
    public void PlayModePlaysTheEditedLevelAndStopRestoresIt()
    {
        var output = new PlayerSession().RunEditor(PlayerSession.Then(SmallLevel,
            "click PlayButton", "swipe up", "swipe up", "show Other", "click QuickSnapshotButton", "swipe right", "swipe right",
            "show Other", "click StopPlayButton", "show Other", "click PlayButton", "swipe down", "swipe down", "swipe right", "swipe right"));
        var boards = PlayerSession.Shows(output, "Other");

        Assert.Contains("Player sprite=Robot at (1, 2)", boards[0]);
        Assert.Contains("Player sprite=Robot at (2, 2)", boards[1]);
        // Stop goes back to the quick snapshot's starting state.
        Assert.Contains("Player sprite=Robot at (1, 2)", boards[2]);
        Assert.Contains("GAME FINISHED", output);
    }

    /// <summary>
    /// The first half round-trips the editor's file through save and load. The second half gives
    /// the same file to the game as Airlock_1 and plays it to the exit.
    /// </summary>
    [Fact]
    public void ASavedLevelLoadsBackAndPlaysInTheGame()
    {
        var session = new PlayerSession();
        var file = Path.Combine(session.DataPath, "level.xml");
        // The second save goes over the first: the dialog's overwrite prompt is accepted.
        var output = session.RunEditor(PlayerSession.Then(SmallLevel, "dialog " + file, "click SaveButton", "at 2 2", "dialog " + file,
            "click SaveButton", "click NewLevelButton", "click CreateLevelButton", "dialog " + file, "click LoadButton", "show Other"));
        Assert.Contains("Box sprite=Box at (3, 2)", PlayerSession.Shows(output, "Other")[0]);
        // The second "at 2 2" still uses the box tool that SmallLevel left selected, so the
        // reloaded level has boxes at both (3,2) and (2,2).
        Assert.Contains("Box sprite=Box at (2, 2)", PlayerSession.Shows(output, "Other")[0]);
        Assert.Contains("Exit sprite=Exit at (4, 1)", PlayerSession.Shows(output, "Other")[0]);

        // Setting ResourcesPath makes Start pass RESOURCES_PATH, so the player reads this copy
        // instead of the project's own resources.
        session.ResourcesPath = Path.Combine(session.DataPath, "Resources");
        CopyResources(session.ResourcesPath);
        // The level is copied after CopyResources and with overwrite set, since the copied Levels
        // folder may already hold a file of that name.
        File.Copy(file, Path.Combine(session.ResourcesPath, "Levels", "Airlock_1.xml"), true);
        // The Airlock_1 room button now opens the edited level, where the box shows at (3,2) and
        // two right swipes finish it.
        var played = session.Run(PlayerSession.Then(PlayerSession.ToMainMenu, "click Room Airlock_1", "wait 3", "show Other",
            "swipe right", "swipe right"));
        Assert.Contains("Box sprite=Box at (3, 2)", PlayerSession.Shows(played, "Other")[0]);
        Assert.Contains("Level finished", played);
    }

    [Fact]
    public void ABadSizeIsLoggedAndTheMovedExitRemovesTheTileItLandsOn()
    {
        var output = new PlayerSession().RunEditor(PlayerSession.Then(
            new[] { "click NewLevelButton", "set WidthInput 0", "click CreateLevelButton" },
            PlayerSession.Then(SmallLevel, "at 4 1", "click ExitButton", "at 3 2", "show Level Editor", "show Other")));
        var boxes = PlayerSession.Shows(output, "Level Editor")[0];

        // Width 0 makes level creation throw, and the exception text is printed while the editor
        // goes on into SmallLevel's commands.
        Assert.Contains("IndexOutOfRangeException", output);
        // With the box tool still selected, "at 4 1" leaves a box at the old exit cell. The exit
        // tool then moves the exit to (3,2), and the box that stood there is removed.
        Assert.Contains("Box sprite=Box at (4, 1)", boxes);
        Assert.DoesNotContain("Box sprite=Box at (3, 2)", boxes);
        Assert.Contains("Exit sprite=Exit at (3, 2)", PlayerSession.Shows(output, "Other")[0]);
    }

    /// <summary>
    /// Loads Airlock_2 from the shipped resources and, with the solver window open, hovers cells:
    /// the box cell at (6,3) shows PulledTo text, and (2,2) shows an empty text. DefaultHintsButton
    /// overwrites the typed first hint of 5 with 1. The box at (2,2) appears only after the second
    /// BuildModeButton click, and the fan prop turns from 90 to 180 within one second.
    /// </summary>
    [Fact]
    public void HoverHintsBuildModeAnimatedPropsAndCameraControlsWork()
    {
        var session = new PlayerSession();
        var file = Path.Combine(session.DataPath, "fan.xml");
        var output = session.RunEditor("dialog " + Path.Combine(UnityEngine.Resources.Root, "Levels", "Airlock_2.xml"), "click LoadButton",
            "click SolveButton", "at 6 3", "show Tile Details", "at 2 2", "show Tile Details",
            "set FirstHintInput 5", "click DefaultHintsButton", "show FirstHintInput", "click CloseSolverButton",
            "click BuildModeButton", "click BoxButton", "at 2 2", "show Level Editor", "click BuildModeButton", "at 2 2", "show Level Editor",
            "click Tab4Button", "click Fan(Clone)", "at 3 2", "show Prop - Fan", "wait 1", "show Prop - Fan",
            "dialog " + file, "click SaveButton", "dialog " + file, "click LoadButton", "show Props", "drag 5 4 3 3", "scroll 0.5", "show Main Camera");
        var details = PlayerSession.Shows(output, "Tile Details");
        var editor = PlayerSession.Shows(output, "Level Editor");
        var fan = PlayerSession.Shows(output, "Prop - Fan");

        Assert.Contains("Tile Details \"PulledTo: <color=#00FF00>1</color>\\n\"", details[0]);
        Assert.Contains("Tile Details \"\"", details[1]);
        Assert.Contains("FirstHintInput text=\"1\"", PlayerSession.Shows(output, "FirstHintInput")[0]);
        Assert.DoesNotContain("Box sprite=Box at (2, 2)", editor[0]);
        Assert.Contains("Box sprite=Box at (2, 2)", editor[1]);
        Assert.Contains("Prop - Fan sprite=Fan at (3, 2) turned 90", fan[0]);
        Assert.Contains("Prop - Fan sprite=Fan at (3, 2) turned 180", fan[1]);
        Assert.Contains("Prop - Fan sprite=Fan at (3, 2)", PlayerSession.Shows(output, "Props")[0]);
        // The camera line is shown after the fan level is saved and loaded again, then dragged
        // from (5,4) to (3,3) and scrolled by 0.5.
        Assert.Contains("Main Camera at (7, 5) size=3", PlayerSession.Shows(output, "Main Camera")[0]);
    }

    /// <summary>
    /// Copies every file under UnityEngine.Resources.Root into target, creating each subfolder
    /// first so that nested levels keep their relative paths.
    /// </summary>
    private static void CopyResources(string target)
    {
        var source = UnityEngine.Resources.Root;
        foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            // Cutting source.Length + 1 characters drops the root and its separator: a root of /r
            // and a file of /r/Levels/A.xml give Levels/A.xml.
            var copy = Path.Combine(target, file.Substring(source.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            // File.Copy is called without overwrite, so it throws if target already holds the
            // file; target must start empty.
            File.Copy(file, copy);
        }
    }
}
