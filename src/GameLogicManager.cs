/*
 * Owns the Game built for a world and turns its callbacks into events for the scene. Grab events
 * are deferred, and tile moves are batched, until the end of the frame. When a level is finished,
 * it records completion, rewards and unlocks, and saves the profile. It then waits for animations,
 * plays the finish sequence and closes the loading doors. Restarts and completed levels both feed
 * session counters that decide when an interstitial ad is shown.
 */
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameLogicManager : SingletonPerSceneMonoBehaviour<GameLogicManager>
{
    /// <summary>
    /// Session counters held as statics; both reset together whenever an interstitial is shown.
    /// </summary>
    public static int SessionLevelsComplete = 0;
    public static int SessionRestarts = 0;

    [HideInInspector]
    public Assets.Scripts.Models.Game Game;

    protected string LevelData;

    protected List<Tile> MovedTiles;

    protected IEnumerator TlesMovedCondenserCoroutine;

    protected Assets.Scripts.Models.World World;

    public event Action<Tile> TileGrabbed;
    public event Action<Tile[]> TilesMoved;
    public event Action<Tile, Direction> TileNotGrabbable;

    public event Action<Assets.Scripts.Enumerators.LevelFinishType> LevelFinished;

    public event Action<bool> SnapshotsIsEmptyChanged;

    protected int LevelsCompleted => GameData.ProfileData.LevelsDataManager.GetCompletedLevelsCount();

    public void Initialize(Assets.Scripts.Models.World newWorld)
    {
        // Removing before adding keeps a single handler when the same world is initialized twice.
        newWorld.TileMoved -= OnTileMoved;
        newWorld.TileMoved += OnTileMoved;

        World = newWorld;

        Game = new Assets.Scripts.Models.Game(newWorld, false);
        Game.TileGrabbed += OnTileGrabbed;
        Game.GameFinished += OnGameFinished;
        Game.TileNotGrabbable += OnTileNotGrabbable;

        Game.SnapshotManager.SnapshotCountChanged += OnSnapshotCountChanged;

        GameController.Instance.AllowPlayerInput();

        // Tutorial levels outside the editor start tutorial hints only after the loading doors
        // open; the handler unsubscribes itself so it runs once.
        if (!WorldPresentationManager.Instance.InLevelEditor && World.IsTutorial)
        {
            LoadingScreenBehaviour.Instance.LoadingScreenDoorsOpened += OnLoadingDoorsOpened;
        }

        // Pushes the initial snapshot state so listeners start in sync.
        OnSnapshotCountChanged(Game.SnapshotManager.IsEmpty);
    }

    private void OnLoadingDoorsOpened()
    {
        LoadingScreenBehaviour.Instance.LoadingScreenDoorsOpened -= OnLoadingDoorsOpened;
        HintsController.Instance.StartTutorialMode();
    }

    private void OnSnapshotCountChanged(bool isEmpty)
    {
        SnapshotsIsEmptyChanged?.Invoke(isEmpty);
    }

    public int StepsCount()
    {
        return Game.StepsCount();
    }

    public void RegisterEvents()
    {
        World.TileMoved += OnTileMoved;
    }

    public void UnregisterEvents()
    {
        World.TileMoved -= OnTileMoved;
    }

    private void OnTileGrabbed(Tile tile)
    {
        StartCoroutine(TileGrabbedEventDelayCoroutine(tile));
    }

    private void OnTileNotGrabbable(Tile tile, Direction direction)
    {
        TileNotGrabbable?.Invoke(tile, direction);
    }

    public void OnTileMoved(Tile tile)
    {
        CondenseTilesMoved(tile);
    }

    private void OnGameFinished()
    {
        if(WorldPresentationManager.Instance.InLevelEditor)
        {
            Debug.Log("GAME FINISHED");
            return;
        }

        ControlsListener.DisableControls();
        StartCoroutine(GameFinishedEventDelayCoroutine());
    }

    /// <summary>
    /// All moves reported in one frame become one TilesMoved call. If three tiles move in a frame,
    /// the first starts the coroutine and a new list, the list fills to three, and one event with a
    /// three-element array fires at frame end.
    /// </summary>
    private void CondenseTilesMoved(Tile tile)
    {
        if (TlesMovedCondenserCoroutine == null)
        {
            MovedTiles = new List<Tile>();
            TlesMovedCondenserCoroutine = TilesMovedEventDelayCoroutine();
            
            StartCoroutine(TlesMovedCondenserCoroutine);
        }

        MovedTiles.Add(tile);
    }

    private IEnumerator TilesMovedEventDelayCoroutine()
    {
        yield return new WaitForEndOfFrame();

        // The coroutine field is cleared before raising the event, so a move reported by a handler
        // starts a new batch instead of joining the list being sent.
        TlesMovedCondenserCoroutine = null;
        TilesMoved?.Invoke(MovedTiles.ToArray());
    }

    private IEnumerator TileGrabbedEventDelayCoroutine(Tile tile)
    {
        yield return new WaitForEndOfFrame();

        TileGrabbed?.Invoke(tile);
    }

    public void RestartGame()
    {
        Game.ResetGame();

        SessionRestarts++;

        if(CanShowInterstitialAd())
        {
            SessionRestarts = 0;
            SessionLevelsComplete = 0;
            AdsManager.Instance.ShowInterstitial();
        }
    }

    private bool CanShowInterstitialAd()
    {
        // True only when the player has completed at least the configured number of levels, and
        // this session's restarts plus completed levels reach the interstitial trigger.
        return !(LevelsCompleted < AdvertismentsParameters.LevelsCompletedToShowAd || SessionRestarts + SessionLevelsComplete < AdvertismentsParameters.LevelEventsInterstitialTrigger);
    }

    private IEnumerator GameFinishedEventDelayCoroutine()
    {
        var currentLevel = GameData.CurrentLevelData;
        GameAnalitic.LevelComplete(currentLevel.HintsUsed);
        Debug.Log("<color=#005000FF>Level finished</color>");

        LevelData currentLevelData = UpdateLevelsData();
        LevelData nextLevelData = UpdateNextLevelData(currentLevelData);

        GameData.ProfileData.SaveToFile();

        yield return new WaitForEndOfFrame();

        // Waits out any running animation before raising the energy and key-pass events and
        // starting the finish sequence.
        while (AnimationsManager.Instance.AnimationActive)
        {
            yield return null;
        }

        yield return new WaitForEndOfFrame();

        GameData.EnergyData.RaiseEnergyLevelChangedEvent();

        GameData.ProfileData.KeyPassData.RaiseKeyPassAmountChangedEvent();

        if (WorldPresentationManager.Instance.InLevelEditor)
        {
            yield break;
        }

        GameController.Instance.DisallowPlayerInput();

        yield return AnimationsManager.Instance.LevelFinishedCoroutine(currentLevelData.LevelFinishType);

        bool nextLevelUnlocked = false;
        if (nextLevelData != null)
        {
            nextLevelUnlocked = nextLevelData.Unlocked;
        }

        // Any finish type other than Normal counts as last in its section. The door buttons are
        // enabled for a normal level, or when the next level is already unlocked.
        bool levelLastInSection = !(currentLevelData.LevelFinishType == Assets.Scripts.Enumerators.LevelFinishType.Normal);
        LoadingScreenBehaviour.Instance.EnableButtons(!levelLastInSection || nextLevelUnlocked);

        yield return LoadingScreenBehaviour.Instance.ShowDoors();

        // Логика показа рекламы
        SessionLevelsComplete++;
        if (CanShowInterstitialAd())
        {
            SessionLevelsComplete = 0;
            SessionRestarts = 0;
            // Показываем рекламу
            AdsManager.Instance.ShowInterstitial();
        }
    }

    private LevelData UpdateLevelsData()
    {
        LevelData levelDataToSave = GameData.CurrentLevelData;

        // Rewards are granted only on the first completion; replaying a completed level gives no
        // energy or key pass.
        if (!levelDataToSave.Completed)
        {
            int levelCompletedEnergeg = UserActionCostParameters.GetCostOfAction(Assets.Scripts.Enumerators.UserActionType.LevelCompleted);
            GameData.EnergyData.AddEnergy(levelCompletedEnergeg, false);

            levelDataToSave.Completed = true;
            levelDataToSave.Skipped = false;

            GameData.ProfileData.KeyPassData.AddKeyPass();
        }

        return levelDataToSave;
    }

    private LevelData UpdateNextLevelData(LevelData currentLevelData)
    {
        var currentLevelSectionType = currentLevelData.LevelFinishType;

        var nextLevelData = GameData.GetNextLevelData(currentLevelData);

        // Only a Normal finish unlocks the next level; a null next level is returned unchanged.
        if (currentLevelSectionType == Assets.Scripts.Enumerators.LevelFinishType.Normal &&
            nextLevelData != null)
        {
            nextLevelData.Unlocked = true;
        }

        return nextLevelData;
    }
}
