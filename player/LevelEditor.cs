// The LevelEditor scene, an editor tool started on its own (./play LevelEditor): the game's editor,
// solver and play-mode components on the board and the editor's interface, with the buttons'
// listeners as the Unity scene wired them.
using System;
using System.Linq;
using Assets.Scripts.Enumerators;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the LevelEditor scene. Each component must exist before a button's listener can be taken
/// from it, so every button is wired as it is created.
/// </summary>
public static class LevelEditor
{
    public static void Build()
    {
        B.Camera("Main Camera", 6f).gameObject.At(5, 4, -10);
        B.Go("Audio Manager").Add<AudioManager>();
        B.Go("World").Add<WorldPresentationManager>("InLevelEditor", true);
        var logic = B.Go("Game Logic");
        logic.Add<GameLogicManager>();
        logic.Add<AnimationsManager>();
        logic.Add<GameController>();
        logic.Add<ControlsListener>();

        var ui = B.Ui("Editor UI", null);
        B.Go("EventSystem", ui).Add<EventSystem>();

        var editor = B.Go("Level Editor");
        // The controller comes before the tiles tab because the tile buttons below bind its
        // SetBuildMode methods.
        var controller = editor.Add<LevelEditorController>("IsBuildMode", true);
        var highlight = B.Go("Highlight", editor);
        highlight.SpriteRenderer("Highlight");
        editor.Add<MouseController>("HighlightObject", highlight);
        editor.Add<MapEditor>();

        var elements = B.Ui("Editor Elements", ui);
        var actions = elements.Add<EditorActionsBehaviour>();
        var tiles = B.Ui("TilesTab", elements);
        Listen(tiles, "WallButton", controller.SetBuildMode_Wall);
        Listen(tiles, "BoxButton", controller.SetBuildMode_Box);
        Listen(tiles, "OneWayButton", controller.SetBuildMode_OneWay);
        Listen(tiles, "TaxiButton", controller.SetBuildMode_ButtonBox);
        Listen(tiles, "TankButton", controller.SetBuildMode_TankBox);
        Listen(tiles, "MagneticButton", controller.SetBuildMode_MagneticBox);
        Listen(tiles, "HandBreakerButton", controller.SetBuildMode_HandBreaker);
        Listen(tiles, "ExitButton", controller.SetBuildMode_Exit);
        Listen(tiles, "PlayerButton", controller.SetBuildMode_Player);
        Listen(elements, "BuildModeButton", controller.ToggleBuildMode);
        var floors = ScrollTab(elements, "FloorsTab");
        var props = ScrollTab(elements, "PropsTab");
        var animated = ScrollTab(elements, "AnimatedProps");
        var highlightFrame = B.Image(elements, "Button Highlight", "ButtonHighlight", active: false).gameObject;
        var dropdown = B.Ui("TileSetDropdown", elements).Add<Dropdown>();
        // The option at index N is the Nth name Enum.GetNames returns, and the dropdown's value
        // and ChangeTileSet work by that index.
        dropdown.AddOptions(Enum.GetNames(typeof(TilesetType)).ToList());
        var editorUi = editor.Add<LevelEditorUI>("EditorElements", elements, "TilesTab", tiles, "FloorsTab", floors,
            "PropsTab", props, "AnimatedProps", animated, "ButtonHiglight", highlightFrame, "TileSetIdDropdown", dropdown,
            "spriteButtonPrefab", Prefabs.SpriteButton);
        // This listener can only be added once LevelEditorUI exists, which is why the dropdown is
        // created first and wired afterwards.
        dropdown.onValueChanged.AddListener(editorUi.ChangeTileSet);
        // The tab buttons are named Tab1Button to Tab4Button, and each calls SwitchToTab with its
        // own number.
        for (var tab = 1; tab <= 4; tab++)
        {
            // Each lambda needs its own copy of the loop variable. The for loop shares one
            // variable, which ends at 5, so capturing it would send every button to tab 5.
            var number = tab;
            Listen(elements, "Tab" + tab + "Button", () => editorUi.SwitchToTab(number));
        }

        var solverUi = B.Ui("Solver", elements);
        var solver = solverUi.Add<SolverBehaviour>("CheckSolvabilityText", B.Label(solverUi, "Solvability Text", ""));
        var steps = B.Ui("StepsInput", solverUi).Add<InputField>("_text", "20");
        steps.onEndEdit.AddListener(solver.SetNumberOfSteps);
        Listen(solverUi, "SolveButton", solver.SolveClick);
        // The solver keeps the CheckSolvabilityButton it is wired to, which is why Listen hands
        // the button back.
        solver.Set("CheckSolvabilityButton", Listen(solverUi, "CheckSolvabilityButton", solver.CheckSolvabilityClick));

        var level = B.Ui("Level Actions", ui);
        var levelActions = level.Add<LevelAcionsBehaviour>();
        // The panel starts inactive, so Program.Find cannot reach WidthInput, HeightInput or
        // CreateLevelButton until NewLevelButton shows it.
        var newPanel = B.Ui("New Level Panel", level, active: false);
        levelActions.SaveButton = Listen(level, "SaveButton", levelActions.SaveClickHandler);
        // Save starts disabled. Program.Click throws on a button that is not interactable, so
        // clicking SaveButton fails until something turns it on.
        levelActions.SaveButton.interactable = false;
        levelActions.LoadButton = Listen(level, "LoadButton", levelActions.LoadClickHandler);
        Listen(level, "NewLevelButton", () => levelActions.ShowNewMapPanel(true));
        levelActions.NewLevelPanel = newPanel;
        levelActions.inputX = B.Ui("WidthInput", newPanel).Add<InputField>();
        levelActions.inputY = B.Ui("HeightInput", newPanel).Add<InputField>();
        Listen(newPanel, "CreateLevelButton", levelActions.NewMapClick);

        var playMode = B.Ui("Play Mode Panel", ui);
        var playPanel = playMode.Add<PlayModePanelBehaviour>();
        playPanel.PlayButton = Listen(playMode, "PlayButton", playPanel.PlayClick);
        playPanel.StopPlayButton = Listen(playMode, "StopPlayButton", playPanel.StopPlayClick);
        Listen(playMode, "QuickSnapshotButton", actions.QuicksnapshotClicked);

        var solverPanel = B.Ui("Solver Panel", ui);
        // The result window starts inactive, so its snapshot buttons and hint inputs cannot be
        // found until something activates it.
        var window = B.Ui("Solver Result Window", solverPanel, active: false);
        var panel = solverPanel.Add<SolverPanelBehaviour>("SolverResultWindow", window, "TileLocalDetailsPrefab", Prefabs.TileLabel,
            "FirstSnapshotButton", Button(window, "FirstSnapshotButton"), "PreviousSnapshotButton", Button(window, "PreviousSnapshotButton"),
            "NextSnapshotButton", Button(window, "NextSnapshotButton"), "LastSnapshotButton", Button(window, "LastSnapshotButton"),
            "PlaySolutionButton", Button(window, "PlaySolutionButton"), "SaveWithSolutionButton", Button(window, "SaveWithSolutionButton"),
            "CloseSolverButton", Button(window, "CloseSolverButton"), "SnapshotDetailsText", B.Label(window, "Solution Details", ""),
            "CurrentSnapshotText", B.Label(window, "Current Snapshot", ""), "HighlitedTileDetailsText", B.Label(window, "Tile Details", ""),
            "FirstHintIndexInputField", B.Ui("FirstHintInput", window).Add<InputField>(),
            "SecondHintIndexInputField", B.Ui("SecondHintInput", window).Add<InputField>());
        Listen(window, "DefaultHintsButton", panel.SetDefaultHintsIndexes);
    }

    /// <summary>
    /// Returns the Button component, so callers can add listeners or keep a reference.
    /// </summary>
    private static Button Button(GameObject parent, string name)
    {
        return B.Button(parent, name, name).GetComponent<Button>();
    }

    /// <summary>
    /// Returns the button so a caller can also store it, as the save, load and play buttons are.
    /// </summary>
    private static Button Listen(GameObject parent, string name, UnityAction onClick)
    {
        var button = Button(parent, name);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Scroll tabs start inactive. The cast requires that the Content object carries a
    /// RectTransform.
    /// </summary>
    private static GameObject ScrollTab(GameObject parent, string name)
    {
        var tab = B.Ui(name, parent, active: false);
        tab.Add<ScrollRect>("content", (RectTransform)B.Ui("Content", tab).transform);
        return tab;
    }
}
