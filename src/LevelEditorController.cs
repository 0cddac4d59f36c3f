/*
 * Turns clicks on world cells into edits of the world, based on the current build mode and the
 * selected tile type or sprite key. Start connects MouseController's TileClicked to
 * OnTileClickHandler. It also connects editor UI and control events to handlers that enable or
 * disable controls, take snapshots or reset the game, and switch IsBuildMode. The public
 * SetBuildMode_* methods are UI callbacks that set Mode plus either BuildTileType or spriteName. A
 * click is dispatched first by Mode and then by the action type. IsBuildMode gates every edit: it
 * is false during play and while the solver window is open, and true after a world is recreated,
 * play is left or the solver closes.
 */
using UnityEngine;

/// <summary>
/// Tylko dla edytora poziomów. Odpowiada za odpowiednią reakcję na interakcje z planszą,
/// takie jak dodawania usuwanie płytek na podstawie kliknięcia itd
/// </summary>
public class LevelEditorController : MonoBehaviour {

	/// <summary>
	/// Upraszczenie dostępu do obiektu świata wyrenderowanego na ekranie
	/// </summary>
	public Assets.Scripts.Models.World World {
		// The world is read from the presentation manager on every access, so after a world is
		// recreated, edits go to the new instance rather than to a stale reference.
		get { return WorldPresentationManager.Instance.World; }
	}

	// Use this for initialization
	void Start() {
		// Requires a MouseController on the same GameObject; without one, GetComponent returns
		// null and this line throws.
		GetComponent<MouseController>().TileClicked += OnTileClickHandler;
		// A freshly built world always opens in build mode, whatever state was active before.
		WorldPresentationManager.Instance.WorldRecreated += () => { IsBuildMode = true; };
		// The UI listeners are static events, so these subscriptions are removed in OnDestroy.
		EditorUiActionsListener.PlayButtonClicked += OnEnterPlayMode;
		EditorUiActionsListener.StopPlayButtonClicked += OnLeavePlayMode;
		EditorUiActionsListener.SolverWindowOpened += OnSolverWindowOpen;
		EditorUiActionsListener.SolverWindowClosed += OnSolverWindowClosed;
		EditorUiActionsListener.QuickSnapshotClicked += OnQuickSnapshotClicked;
		ControlsListener.RestartPressed += ControlsListenerOnRestartPressed;
	}

	void OnDestroy() {
		EditorUiActionsListener.PlayButtonClicked -= OnEnterPlayMode;
		EditorUiActionsListener.StopPlayButtonClicked -= OnLeavePlayMode;
		EditorUiActionsListener.SolverWindowOpened -= OnSolverWindowOpen;
		EditorUiActionsListener.SolverWindowClosed -= OnSolverWindowClosed;
		EditorUiActionsListener.QuickSnapshotClicked -= OnQuickSnapshotClicked;
		ControlsListener.RestartPressed -= ControlsListenerOnRestartPressed;
	}

	private void ControlsListenerOnRestartPressed() {
		// Restart resets the game but leaves controls and IsBuildMode as they are.
		GameLogicManager.Instance.Game.ResetGame();
	}

	private void OnQuickSnapshotClicked() {
		// Unlike entering play mode, taking a quick snapshot neither enables controls nor leaves
		// build mode.
		GameLogicManager.Instance.Game.CreateNewStartingSnapshot();
	}

	private void OnEnterPlayMode() {
		ControlsListener.EnableControls();
		// The snapshot is taken before build mode is turned off, so it captures the level exactly
		// as edited.
		GameLogicManager.Instance.Game.CreateNewStartingSnapshot();
		IsBuildMode = false;
	}

	/// <summary>
	/// Mirrors OnEnterPlayMode: controls go off, the game is reset and clicks on cells edit again.
	/// </summary>
	private void OnLeavePlayMode() {
		ControlsListener.DisableControls();
		GameLogicManager.Instance.Game.ResetGame();
		IsBuildMode = true;
	}

	/// <summary>
	/// No snapshot or reset happens here; the reset happens only when the window closes.
	/// </summary>
	private void OnSolverWindowOpen() {
		ControlsListener.DisableControls();
		IsBuildMode = false;
	}

	private void OnSolverWindowClosed() {
		ControlsListener.EnableControls();
		GameLogicManager.Instance.Game.ResetGame();
		IsBuildMode = true;
	}

	/// <summary>
	/// Checked first in OnTileClickHandler; while it is false, every click is ignored.
	/// </summary>
	public bool IsBuildMode;
	/// <summary>
	/// Read only when Mode is Tiles.
	/// </summary>
	public Assets.Scripts.Enumerators.TileType BuildTileType;
	/// <summary>
	/// Sprite key for both Floor and Props mode; each of those setters overwrites it.
	/// </summary>
	public string spriteName;
	public Assets.Scripts.Enumerators.BuildMode Mode;

	#region UI actions

	/// <summary>
	/// Each tile setter picks one TileType and switches to Tiles mode, leaving spriteName as it
	/// was.
	/// </summary>
	public void SetBuildMode_Wall() {
		BuildTileType = Assets.Scripts.Enumerators.TileType.Wall;
		Mode = Assets.Scripts.Enumerators.BuildMode.Tiles;
	}
	public void SetBuildMode_Box() {
		BuildTileType = Assets.Scripts.Enumerators.TileType.Box;
		Mode = Assets.Scripts.Enumerators.BuildMode.Tiles;
	}
	public void SetBuildMode_OneWay() {
		BuildTileType = Assets.Scripts.Enumerators.TileType.OneWayBox;
		Mode = Assets.Scripts.Enumerators.BuildMode.Tiles;
	}
	public void SetBuildMode_ButtonBox() {
		// This button's setter selects TaxiBox.
		BuildTileType = Assets.Scripts.Enumerators.TileType.TaxiBox;
		Mode = Assets.Scripts.Enumerators.BuildMode.Tiles;
	}
	public void SetBuildMode_TankBox() {
		BuildTileType = Assets.Scripts.Enumerators.TileType.TankBox;
		Mode = Assets.Scripts.Enumerators.BuildMode.Tiles;
	}
	public void SetBuildMode_MagneticBox() {
		BuildTileType = Assets.Scripts.Enumerators.TileType.MagneticBox;
		Mode = Assets.Scripts.Enumerators.BuildMode.Tiles;
	}
	public void SetBuildMode_HandBreaker() {
		BuildTileType = Assets.Scripts.Enumerators.TileType.HandBreakerBox;
		Mode = Assets.Scripts.Enumerators.BuildMode.Tiles;
	}
	public void SetBuildMode_Exit() {
		BuildTileType = Assets.Scripts.Enumerators.TileType.Exit;
		Mode = Assets.Scripts.Enumerators.BuildMode.Tiles;
	}

	/// <summary>
	/// The floor and prop setters store only the key and leave BuildTileType untouched.
	/// </summary>
	public void SetBuildMode_Floor(string name) {
		spriteName = name;
		Mode = Assets.Scripts.Enumerators.BuildMode.Floor;
	}

	public void SetBuildMode_Props(string name) {
		spriteName = name;
		Mode = Assets.Scripts.Enumerators.BuildMode.Props;
	}
	public void SetBuildMode_Player() {
		BuildTileType = Assets.Scripts.Enumerators.TileType.Player;
		Mode = Assets.Scripts.Enumerators.BuildMode.Tiles;
	}

	/// <summary>
	/// Flips the flag regardless of whether play mode or the solver window is active.
	/// </summary>
	public void ToggleBuildMode() {
		IsBuildMode = !IsBuildMode;
	}

	#endregion

	/// <summary>
	/// Wywoływany przez MouseController.TileClicked, gdy tylko został puszczony lewy przycisk myszy.
	/// </summary>
	private void OnTileClickHandler(Tile tile, Assets.Scripts.Enumerators.EditorActionType actionType) {
		if (!IsBuildMode) return;
		
		// A Mode outside these three cases makes the click do nothing.
		switch (Mode) {
			case Assets.Scripts.Enumerators.BuildMode.Tiles:
				BuildInteractiveTile(tile, actionType);
				break;
			case Assets.Scripts.Enumerators.BuildMode.Floor:
				BuildFloorTile(tile, actionType);
				break;
			case Assets.Scripts.Enumerators.BuildMode.Props:
				BuildPropTile(tile, actionType);
				break;
		}
	}

	private void BuildInteractiveTile(Tile tile, Assets.Scripts.Enumerators.EditorActionType actionType) {
		switch (actionType) {
			case Assets.Scripts.Enumerators.EditorActionType.Place:

				// The clicked tile only supplies the coordinates; a new tile of BuildTileType is
				// built and placed there.
				Tile newTile = Tile.CreateTile(BuildTileType, World);
				// addToWorldTiles is false because the new tile has not been placed in the world
				// yet.
				newTile.SetTilePosition(tile.X, tile.Y, addToWorldTiles: false);
				World.PlaceTile(newTile);
				break;
			case Assets.Scripts.Enumerators.EditorActionType.Remove:
				// Remove and Rotate act on the clicked tile object itself.
				World.RemoveTile(tile);
				break;
			case Assets.Scripts.Enumerators.EditorActionType.Rotate:
				tile.RotateTile();
				break;
		}
	}

	private void BuildFloorTile(Tile tile, Assets.Scripts.Enumerators.EditorActionType actionType) {
		switch (actionType) {
			case Assets.Scripts.Enumerators.EditorActionType.Place:
				World.ChangeFloorAt(tile.X, tile.Y, spriteName);
				break;
			case Assets.Scripts.Enumerators.EditorActionType.Remove:
				// Removing a floor sets it to the "default" key instead of clearing it. There is
				// no Rotate case, so an Alt-click does nothing in floor mode.
				World.ChangeFloorAt(tile.X, tile.Y, "default");
				break;
		}
	}

	private void BuildPropTile(Tile tile, Assets.Scripts.Enumerators.EditorActionType actionType) {
		switch (actionType) {
			case Assets.Scripts.Enumerators.EditorActionType.Place:
				World.ChangePropAt(tile.X, tile.Y, spriteName);
				break;
			case Assets.Scripts.Enumerators.EditorActionType.Remove:
				// Props support placing and removing only; a rotate action is ignored.
				World.RemovePropAt(tile.X, tile.Y);
				break;
		}
	}
}
