/*
 * Editor panel that shows a solver's solution. Initialize stores the solution's snapshot and
 * action sequences, fills the summary text and the default hint indices, and attaches a statistics
 * overlay to each non-player tile. The navigation buttons step an index through the snapshots and
 * apply the chosen snapshot to the running game, and RefreshButtons keeps the buttons' enabled
 * state in line with that index. Saving writes the level with the solution and hint indices to
 * XML, and closing hides the window and removes the overlays.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using Assets.Scripts.Solver.Datatypes;
using Solver.Datatypes;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class SolverPanelBehaviour : SingletonPerSceneMonoBehaviour<SolverPanelBehaviour>
{
    public GameObject SolverResultWindow;
    public GameObject TileLocalDetailsPrefab;

    public Button FirstSnapshotButton;
    public Button PreviousSnapshotButton;
    public Button NextSnapshotButton;
    public Button LastSnapshotButton;
    public Button PlaySolutionButton;
    public Button SaveWithSolutionButton;
    public Button CloseSolverButton;

    public Text SnapshotDetailsText;
    public Text CurrentSnapshotText;
    public Text HighlitedTileDetailsText;

    public InputField FirstHintIndexInputField;
    public InputField SecondHintIndexInputField;

    private int _currentSnapshotIndex;
    private WorldSnapshot[] _solutionSnapshots;
    /// <summary>
    /// One direction per action. PlaySolutionButtonClicked plays these back, and saving stores them
    /// in the level.
    /// </summary>
    private Direction[] _solutionDirectionsSequence;

    /// <summary>
    /// These defaults are kept so SetDefaultHintsIndexes can restore the input fields after the
    /// user edits them.
    /// </summary>
    private int _defaultFirstHintIndex;
    private int _defualtSecondHintIndex;

    private Game CurrentGame { get { return GameLogicManager.Instance.Game; } }

    private void Start()
    {
        FirstSnapshotButton.onClick.AddListener(() => { FirstSnapshotButtonClicked(); });
        PreviousSnapshotButton.onClick.AddListener(() => { PreviousSnapshotClicked(); });
        NextSnapshotButton.onClick.AddListener(() => { NextSnapshotClicked(); });
        LastSnapshotButton.onClick.AddListener(() => { LastSnapshotClicked(); });
        SaveWithSolutionButton.onClick.AddListener(() => { SaveWithSolutionClicked(); });
        CloseSolverButton.onClick.AddListener(() => { CloseSolver(); });
        PlaySolutionButton.onClick.AddListener(() => { PlaySolutionButtonClicked(); });
        // Any rebuild of the world hides the result window.
        WorldPresentationManager.Instance.WorldRecreated += () => { SolverResultWindow.SetActive(false); };
    }

    public void Initialize(Solution solution)
    {
        SolverResultWindow.SetActive(true);
        EditorUiActionsListener.RaiseSolverWindowOpen();
        _currentSnapshotIndex = 0;
        _solutionSnapshots = solution.GetSnapshotSequence();
        _solutionDirectionsSequence = solution.GetActionSequence();

        RefreshButtons();
        SetSolutionDetailsText();
        SetCurrentSnapshotText();
        // Asks for hint steps at about one third and two thirds of the solution. If fewer than two
        // come back, the defaults from the previous Initialize stay in place (0 the first time).
        var hints = solution.GetHintSteps(0.33f, 0.66f);
        if (hints != null && hints.Length > 1)
        {
            _defaultFirstHintIndex = hints[0];
            _defualtSecondHintIndex = hints[1];
        }
        FirstHintIndexInputField.text = _defaultFirstHintIndex.ToString();
        SecondHintIndexInputField.text = _defualtSecondHintIndex.ToString();

        GenerateStatisticsObjectForTiles(solution);
    }

    private void GenerateStatisticsObjectForTiles(Solution solution)
    {
        foreach (var kvp in solution.Statistics)
        {
            // The player tile gets no overlay.
            if (kvp.Key.Type == Assets.Scripts.Enumerators.TileType.Player)
                continue;
            var tileBehaviour = GameData.GetTileBehaviour(kvp.Key);
            // The overlay is parented without keeping its world position, so it sits at the tile
            // plus the prefab's local offset.
            var statistics = Instantiate(TileLocalDetailsPrefab);
            statistics.transform.SetParent(tileBehaviour.transform, worldPositionStays: false);
            statistics.GetComponent<TileStatisticBehaviour>().Initialize(kvp.Value);
        }
    }

    private void DestroyStatisticsObjectForTiles()
    {
        foreach (var kvp in GameData.TileGoMap)
        {
            // Only the first overlay found under each tile is removed.
            var statisticsObject = kvp.Value.GetComponentInChildren<TileStatisticBehaviour>();
            if (statisticsObject != null)
                Destroy(statisticsObject.gameObject);
        }
    }

    private void FirstSnapshotButtonClicked()
    {
        // Does nothing when already on the first snapshot, so the game state is not reapplied.
        if (_currentSnapshotIndex == 0)
            return;
        _currentSnapshotIndex = 0;
        RefreshButtons();
        CurrentGame.SetGameState(_solutionSnapshots[0]);
    }

    private void PreviousSnapshotClicked()
    {
        if (_currentSnapshotIndex <= 0)
            return;
        _currentSnapshotIndex--;
        RefreshButtons();
        CurrentGame.SetGameState(_solutionSnapshots[_currentSnapshotIndex]);
    }

    private void NextSnapshotClicked()
    {
        // Stops at the last snapshot, which keeps the index between 0 and Length - 1.
        if (_currentSnapshotIndex >= _solutionSnapshots.Length - 1)
            return;
        _currentSnapshotIndex++;
        RefreshButtons();
        CurrentGame.SetGameState(_solutionSnapshots[_currentSnapshotIndex]);
    }

    private void LastSnapshotClicked()
    {
        if (_currentSnapshotIndex == _solutionSnapshots.Length - 1)
            return;
        _currentSnapshotIndex = _solutionSnapshots.Length - 1;
        RefreshButtons();
        CurrentGame.SetGameState(_solutionSnapshots[_currentSnapshotIndex]);
    }

    private void SaveWithSolutionClicked()
    {
        // int.Parse throws on empty or non-numeric input, and then nothing is reset or written.
        WorldPresentationManager.Instance.World.FirstHintEndIndex = int.Parse(FirstHintIndexInputField.text);
        WorldPresentationManager.Instance.World.SecondHintEndIndex = int.Parse(SecondHintIndexInputField.text);
        // The game is reset so the world is serialized from its start state with the solution
        // attached. It is then returned to the snapshot the user was viewing before the file is
        // written.
        var savedSnapshot = GameLogicManager.Instance.Game.GetSnapshot();
        GameLogicManager.Instance.Game.ResetGame();

        WorldPresentationManager.Instance.World.SetSolution(_solutionDirectionsSequence);

        var xmlLevel = WorldPresentationManager.Instance.World.ToXml();
        GameLogicManager.Instance.Game.SetGameState(savedSnapshot);
        XMLLevelManager.WriteLevelToXml(xmlLevel);
    }

    private void PlaySolutionButtonClicked()
    {
        GameController.Instance.PlayMovesSequence(_solutionDirectionsSequence);
    }

    private void CloseSolver()
    {
        SolverResultWindow.SetActive(false);
        EditorUiActionsListener.RaiseSolverWindowClosed();
        DestroyStatisticsObjectForTiles();
    }

    private void RefreshButtons()
    {
        // The two pairs of checks are independent. With a single snapshot the index is both first
        // and last, so all four buttons are disabled.
        if (_currentSnapshotIndex == 0)
        {
            FirstSnapshotButton.interactable = false;
            PreviousSnapshotButton.interactable = false;
        }
        if (_currentSnapshotIndex > 0)
        {
            FirstSnapshotButton.interactable = true;
            PreviousSnapshotButton.interactable = true;
        }
        if (_currentSnapshotIndex == _solutionSnapshots.Length - 1)
        {
            LastSnapshotButton.interactable = false;
            NextSnapshotButton.interactable = false;
        }
        if (_currentSnapshotIndex < _solutionSnapshots.Length - 1)
        {
            LastSnapshotButton.interactable = true;
            NextSnapshotButton.interactable = true;
        }

        CurrentSnapshotText.text = "Current snapshot: " + _currentSnapshotIndex;
    }

    private void SetSolutionDetailsText()
    {
        var sb = new StringBuilder();
        sb.AppendLine("Najkrótsze rozwiązanie");
        sb.AppendLine(string.Format("Akcje: {0}", ColorizedParameter(_solutionDirectionsSequence.Length.ToString(), Color.green.ToColor32())));
        // Snapshot 0 is the start state, so the move count is snapshots minus one; for example, 8
        // snapshots show 7.
        sb.AppendLine(string.Format("Ruchy: {0}", ColorizedParameter((_solutionSnapshots.Length - 1).ToString(), Color.green.ToColor32())));
        SnapshotDetailsText.text = sb.ToString();
    }

    private void SetCurrentSnapshotText()
    {
        CurrentSnapshotText.text = "Current snapshot: " + _currentSnapshotIndex;
    }

    public void SetDefaultHintsIndexes()
    {
        FirstHintIndexInputField.text = _defaultFirstHintIndex.ToString();
        SecondHintIndexInputField.text = _defualtSecondHintIndex.ToString();
    }

    public void SetHighlightedTileDetails(string text)
    {
        HighlitedTileDetailsText.text = text;
    }

    private string ColorizedParameter(string param, Color32 color)
    {
        // Builds a Unity rich-text color tag from the color's hex RGB.
        return string.Format("<color=#{0}>{1}</color>", color.ToHexRGB(), param);
    }
}
