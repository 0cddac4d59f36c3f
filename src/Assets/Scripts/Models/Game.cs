/*
 * Runs one puzzle session over a World through a two-step input model. A direction with nothing
 * held looks from the player tile (or a given origin) for a tile to grab. The next direction is
 * passed to the held tile's post-grab action, and a successful move is recorded in the
 * SnapshotManager for undo and reset. After every action the player's cell is compared with the
 * exit's cell, which raises GameFinished and turns the result into WinningMove. The IPlayable
 * members let a solver drive the same DoAction path and read world snapshots. The shared
 * _grabbedTile field decides which branch DoAction takes, and release, undo, reset and
 * SetGameState all clear it.
 */
using System;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using Solver.Datatypes;
using Solver.Enumerations;
using Solver.Interfaces;
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class Game : IPlayable
    {
        /// <summary>
        /// Static, so one value is shared by every Game instance.
        /// </summary>
        public static bool InstantAction;

        public static bool ReleaseTaxiAfterMove;

        public event Action GameFinished;
        public event Action<Tile> TileGrabbed;
        public event Action<Tile, Direction> TileNotGrabbable;

        #region Variables

        public SnapshotManager SnapshotManager;

        #endregion

        #region Fields

        [SerializeField]
        private bool _debugMode = false;

        #endregion

        #region Variables

        /// <summary>
        /// Any value other than Undetermined replaces the Move result of the next successful
        /// post-grab action in DoAction. That move then stores no snapshot, and the value goes back
        /// to Undetermined once used.
        /// </summary>
        public ActionResultType HandBreakerResultHack = ActionResultType.Undetermined;

        public TilePlayer PlayerTile;

        /// <summary>
        /// True while a tile is held; DoAction uses the same null test to choose between grabbing
        /// and moving.
        /// </summary>
        public bool TileIsGrabbed => _grabbedTile != null;

        /// <summary>
        /// When true, successful moves add nothing to SnapshotManager; solver callers get snapshots
        /// through DoSolverAction instead.
        /// </summary>
        private bool _isSolverGame;

        /// <summary>
        /// Null means the next DoAction tries a grab, and non-null means the next direction goes to
        /// this tile's PostGrabAction. After a refused grab it holds the origin tile.
        /// </summary>
        private Tile _grabbedTile;

        public readonly World _world;

        #endregion

        #region Constructor

        /// <summary>
        /// isSolverGame defaults to false, so interactive games record a snapshot per move.
        /// InitializeSnapshotManager reads only _world, so calling it before PlayerTile is assigned
        /// is fine.
        /// </summary>
        public Game(World world, bool isSolverGame = false)
        {
            _world = world;
            InitializeSnapshotManager();

            PlayerTile = world.PlayerTile;
            _isSolverGame = isSolverGame;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds the world's DynamicTiles list from scratch and starts a fresh snapshot history
        /// whose first entry is the current layout. Calling it again discards earlier history.
        /// </summary>
        public void InitializeSnapshotManager()
        {
            _world.DynamicTiles.Clear();
            Tile[,] tiles = _world.Tiles;
            // The grid is indexed [x, y]: dimension 0 is the width and dimension 1 the height.
            int width = tiles.GetLength(0);
            int height = tiles.GetLength(1);
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                {
                    Tile tile = tiles[x, y];
                    // Empty cells, exits and walls are left out, so only tiles that can change
                    // position or state are captured in snapshots.
                    if (tile != null && tile.Type != TileType.Exit && tile.Type != TileType.Wall)
                        _world.DynamicTiles.Add(tile);
                }

            SnapshotManager = new SnapshotManager(_world);
            SnapshotManager.AddMoveSnapshot(GetSnapshot());
        }

        /// <summary>
        /// Makes the world's current state the new baseline that undo and reset return to.
        /// </summary>
        public void CreateNewStartingSnapshot()
        {
            InitializeSnapshotManager();
        }

        public Direction[] HintDirections(UserActionType hintType)
        {
            return _world.GetHintDirections(hintType);
        }

        /// <summary>
        /// For example, with nothing held, Right searches from the player; a grabbable hit gets
        /// GrabAction with Left (direction.Opposite) and returns Grab. A following Up calls
        /// PostGrabAction on that tile; if it succeeds, the result is Move and a snapshot is
        /// stored. If the player then stands on the exit, the result becomes WinningMove.
        /// </summary>
        public ActionResultType DoAction(Direction direction, Tile originTile = null)
        {
            ActionResultType resultType = ActionResultType.NoAction;

            // A null origin defaults to the player tile, which is how DoSolverAction calls it.
            if (originTile == null)
            {
                originTile = PlayerTile;
            }

            if (_grabbedTile == null)
            {
                //Grab if possible
                _grabbedTile = originTile.FindCollision(direction, true);

                if (_grabbedTile != null)
                {
                    if (_grabbedTile.IsGrabbable(direction, originTile))
                    {
                        _grabbedTile.GrabAction(this, direction.Opposite);
                        resultType = ActionResultType.Grab;
                    }
                    else
                    {
                        // The refusal is announced through the tile's own event and
                        // TileNotGrabbable. The result stays NoAction, but _grabbedTile now holds
                        // the origin, so the next call takes the post-grab branch on it.
                        _grabbedTile.RiseTileNotGrabbableEvent(originTile, direction);
                        TileNotGrabbable?.Invoke(_grabbedTile, direction);
                        _grabbedTile = originTile;
                    }

                    GameAnalitic.UndoMove();
                    GameAnalitic.UndoCounter = 0;
                }
            }
            else
            {
                // Perform grabbed action
                if (_grabbedTile.PostGrabAction(this, direction))
                {
                    if (HandBreakerResultHack != ActionResultType.Undetermined)
                    {
                        resultType = HandBreakerResultHack;
                        HandBreakerResultHack = ActionResultType.Undetermined;
                    }
                    else
                    {
                        resultType = ActionResultType.Move;
                        // Solver games skip history here, so StepsCount does not grow while a
                        // solver explores.
                        if (!_isSolverGame)
                        {
                            SnapshotManager.AddMoveSnapshot(GetSnapshot());
                        }
                    }
                }
                else
                {
                    // A refused post-grab action keeps the tile held and leaves the result as
                    // NoAction.
                    ImpossibleGrabbedSwipe();
                }
            }

            // GameFinished fires on every action taken while the player is on the exit. The
            // WinningMove override is checked on its own, so it applies even with no subscribers
            // and even to a Grab result.
            CheckGameState();
            if (IsPlayerAtExit())
            {
                resultType = ActionResultType.WinningMove;
            }

            return resultType;
        }

        private void ImpossibleGrabbedSwipe()
        {
            Debug.Log("IMPOSIBRU");
        }

        /// <summary>
        /// A click goes only to the held tile and does nothing when no tile is held.
        /// </summary>
        public void DoActionClick()
        {
            if (_grabbedTile != null)
            {
                _grabbedTile.ClickAction(this);
            }
        }

        /// <summary>
        /// Passes the current _grabbedTile, which is null if called after a release.
        /// </summary>
        public void RiseGrabbedTileEvent()
        {
            TileGrabbed?.Invoke(_grabbedTile);
        }

        /// <summary>
        /// With returnHand true (the default), the player tile is told the hand is released, and
        /// TileGrabbed is raised with PlayerTile. Passing false only drops the reference.
        /// </summary>
        public void ReleaseTile(bool returnHand = true)
        {
            _grabbedTile = null;
            if (returnHand)
            {
                PlayerTile.HandReleased();
                ReturnHand();
            }
        }

        public void ReturnHand()
        {
            TileGrabbed?.Invoke(PlayerTile);
        }

        /// <summary>
        /// Clearing the grab means the next input starts with a fresh grab attempt on the reverted
        /// layout.
        /// </summary>
        public void UndoMove()
        {
            SnapshotManager.RevertToLastSnapshot();
            _grabbedTile = null;
        }

        /// <summary>
        /// Reverts to the first snapshot, drops the grab, then empties the stored history.
        /// </summary>
        public void ResetGame()
        {
            SnapshotManager.RevertToBeginning();
            _grabbedTile = null;
            SnapshotManager.ClearSnapshots();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when the player is on the exit and GameFinished has a subscriber;
        /// DoAction ignores the value.
        /// </summary>
        private bool CheckGameState()
        {
            if (IsPlayerAtExit())
            {
                if (GameFinished != null)
                {
                    GameFinished();
                    return true;
                }
                return false;
            }
            return false;
        }

        private bool IsPlayerAtExit()
        {
            // Compares coordinates, not tile references, so any tile sharing the exit's cell
            // position counts.
            return PlayerTile.X == _world.ExitTile.X && PlayerTile.Y == _world.ExitTile.Y;
        }

        #endregion

        #region IPlayable - implementation

        /// <summary>
        /// Only Move and WinningMove results carry a MoveResult with a fresh snapshot; Grab and
        /// NoAction results carry none.
        /// </summary>
        public ActionResult DoSolverAction(Direction direction)
        {
            ActionResultType actionResult = DoAction(direction);
            ActionResult result = new ActionResult(actionResult);

            if (_debugMode) Debug.Log($"ACTION {direction} Result: {actionResult}");

            if (actionResult == ActionResultType.Move || actionResult == ActionResultType.WinningMove)
            {
                result.MoveResult = new MoveResult(GetSnapshot());
            }

            return result;
        }

        /// <summary>
        /// Each call captures a new WorldSnapshot of the current world, and debug mode logs each
        /// tile's saved position and feature flag.
        /// </summary>
        public WorldSnapshot GetSnapshot()
        {
            WorldSnapshot snap = new WorldSnapshot(_world);

            if (_debugMode)
                PrintSnapshotDetails(snap);

            return snap;
        }

        private void PrintSnapshotDetails(WorldSnapshot snap)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < snap.DynamicTilesSnapshots.Length; i++)
            {
                sb.AppendLine(string.Format("Tile: {0}, X: {1}, Y: {2}",
                snap.DynamicTilesSnapshots[i].MovedTile.Type,
                    snap.DynamicTilesSnapshots[i].PreviousX,
                    snap.DynamicTilesSnapshots[i].PreviousY));

                sb.AppendLine("Tile feature used: " + snap.DynamicTilesSnapshots[i].PreviousSpecialFeatureUsed);
            }

            Debug.Log(sb.ToString());
        }

        /// <summary>
        /// Drops any held tile before applying the snapshot. The loop that follows only logs in
        /// debug mode and changes nothing.
        /// </summary>
        public void SetGameState(WorldSnapshot snapshot)
        {
            _grabbedTile = null;
            snapshot.Revert();
            if (_debugMode)
                Debug.Log("World reverted to snapshot");
            for (int i = 0; i < _world.DynamicTiles.Count; i++)
            {
                if (_debugMode) Debug.Log(string.Format("Reverted '{0}' to X: {1}, Y: {2}", _world.DynamicTiles[i].Type, _world.DynamicTiles[i].X, _world.DynamicTiles[i].Y));
            }
        }

        public void RevertToLastSnapshot()
        {
            SnapshotManager.RevertToLastSnapshot();
        }

        public void ClearSnapshots()
        {
            SnapshotManager.ClearSnapshots();
        }

        /// <summary>
        /// Same as ResetGame, so the history is cleared as well.
        /// </summary>
        public void ResetToBeggining()
        {
            ResetGame();
        }

        /// <summary>
        /// The count includes the baseline snapshot that InitializeSnapshotManager stores before
        /// any move.
        /// </summary>
        public int StepsCount()
        {
            return SnapshotManager.SnapshotsCount();
        }

        #endregion
    }
}
