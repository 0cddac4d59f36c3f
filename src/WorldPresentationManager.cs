using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Assets.Scripts.DataStructure;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.Models;
using UnityEngine;

/// <summary>
/// Class responsible for spacing gameobjects in the game world.
/// </summary>
public class WorldPresentationManager : SingletonPerSceneMonoBehaviour<WorldPresentationManager> {
    public bool InLevelEditor = false;

    /// <summary>
    /// Explicitly filed to be assigned with a reference to a robot instance
    /// after level finishes loading.
    /// </summary>
    [HideInInspector]
    public RobotBehaviour Robot;

    /// <summary>
    /// Flag used for synchronization of the game logic logic.
    /// </summary>
    [HideInInspector]
    public bool WorldReady;

    /// <summary>
    /// Event raised after the level is loaded and initialized.
    /// </summary>
    public event Action WorldRecreated;

    /// <summary>
    /// Event raised when restarting is finished.
    /// </summary>
    public event Action RestartCompleted;

    /// <summary>
    /// Loaded xml data required to restart the level without
    /// loading it from the file.
    /// </summary>
    protected string LevelData;

    #region Container references
    /// <summary>
    /// Empty game object containing all instances of <see cref="WallBehaviour"/> in the level.
    /// </summary>
    protected Transform WallsContainer;

    /// <summary>
    /// Empty game object containing all instances of <see cref="FloorBehaviour"/> in the level.
    /// </summary>
    protected Transform FloorsContainer;

    /// <summary>
    /// Empty game object containing all instances of props in the level.
    /// (which are not handled by game logic).
    /// </summary>
    protected Transform PropsContainer;

    /// <summary>
    /// Empty game object containing <see cref="TileBehaviourBase"/> instances used in game logic
    /// excluding walls.
    /// </summary>
    protected Transform OtherObjects;
    #endregion

    protected List<Tile> MovedTiles;

    protected bool _isRestarting;
    private World _world;

    /// <summary>
    /// Currently displayed world.
    /// </summary>
    public World World {
        get { return _world; }
        // Assigning a world raises WorldRecreated, sets WorldReady and re-enables player input at
        // once; loaders assign before ResetWorld and DrawWorld, so handlers run before the new
        // objects exist.
        set {
            _world = value;
            if (WorldRecreated != null) WorldRecreated();
            WorldReady = true;
            GameController.Instance.AllowPlayerInput();
        }
    }

    /// <summary>
    /// Flag determining whether restart process is currently not performed and can be performed.
    /// </summary>
    public bool CanRestart { get { return !_isRestarting; } }

    /// <summary>
    /// Containers must exist before any Draw method runs, because every drawn object is parented
    /// under one of them.
    /// </summary>
    protected virtual void Start() {
        WallsContainer = new GameObject("Walls").transform;
        FloorsContainer = new GameObject("Floors").transform;
        PropsContainer = new GameObject("Props").transform;
        OtherObjects = new GameObject("Other").transform;

        WallsContainer.SetParent(transform);
        FloorsContainer.SetParent(transform);
        PropsContainer.SetParent(transform);
        OtherObjects.SetParent(transform);

        SpritesProvider.TileSetChanged += ChangeWorldTileSetId;

        StartCoroutine(StandaloneInitialization());
    }

    protected virtual void OnDestroy() {
        SpritesProvider.TileSetChanged -= ChangeWorldTileSetId;
    }

    /// <summary>
    /// Skipped in the level editor. After a 0.5 second wait, if no world is ready yet, the first
    /// incomplete level is loaded.
    /// </summary>
    protected IEnumerator StandaloneInitialization() {

        if (InLevelEditor) yield break;

        yield return new WaitForSeconds(0.5f);

        if (!WorldReady) {
            var level = GameData.ProfileData.LevelsDataManager.GetFirstIncompleteLevel();
            GameData.CurrentLevelName = level.Name;

            // If loading fails, a random level is generated. Integer Random.Range excludes its
            // upper bound, so the size is 5 to 10 per side.
            if (!LoadLevelFromXml(LevelsProvider.GetLevelData(level.Name))) {
                var tilesetNames = Enum.GetNames(typeof(TilesetType));
                // The index runs from 0 to the tileset count minus 1, e.g. 0 to 3 for four
                // tilesets.
                var tilesetId = UnityEngine.Random.Range(0, tilesetNames.Length);
                var x = UnityEngine.Random.Range(5, 11);
                var y = UnityEngine.Random.Range(5, 11);

                Debug.Log($"Creating a default level {tilesetNames[tilesetId]} of size: {x}x{y}");
                GenerateTestLevel(x, y, tilesetId);
            }
        }
    }

    /// <summary>
    /// Changes the identifier of the tileset used in the current level.
    /// </summary>
    /// <param name="tilesetId">The identifier of the new tileset.</param>
    public void ChangeWorldTileSetId(int tilesetId) {
        // Redraws only when the id actually changes. It does nothing before any world is assigned.
        if (World != null && World.TilesetId != tilesetId) {
            World.TilesetId = tilesetId;
            ReloadWorld();
        }
    }

    /// <summary>
    /// Loads last successfully played level to restart it.
    /// </summary>
    public virtual void ReloadLevel() {
        // LevelData is the last XML that loaded successfully, or the world snapshot taken by
        // ReloadWorld or GenerateTestLevel.
        LoadLevelFromXml(LevelData);
    }

    public void GenerateTestLevel(int x, int y, int tileSetId) {
        World = World.GenerateRectangularWorld(x, y, tileSetId);
        LevelData = World.ToXml();

        ResetWorld();
        DrawWorld();
    }

    /// <summary>
    /// World must already be assigned, since game logic is re-initialized with it after every
    /// tracked object is destroyed and the maps are cleared.
    /// </summary>
    private void ResetWorld() {
        if (Robot != null) Destroy(Robot.gameObject);

        // TileGoMap entries may be null or already destroyed, so they are checked.
        foreach (var tileGo in GameData.TileGoMap) {
            if (tileGo.Value != null) Destroy(tileGo.Value.gameObject);
        }
        foreach (var floorTileGo in GameData.FloorTileMap) {
            Destroy(floorTileGo.Value.gameObject);
        }
        foreach (var propTileGo in GameData.PropTileMap) {
            Destroy(propTileGo.Value.gameObject);
        }
        GameData.FloorTileMap.Clear();
        GameData.TileGoMap.Clear();
        GameData.PropTileMap.Clear();

        GameLogicManager.Instance.Initialize(World);
    }

    protected virtual void DrawWorld() {
        // The tile set is switched first, so the factories below create objects with the current
        // sprites.
        SpritesProvider.ChangeTileSet(World.TilesetId);

        DrawFloor();
        DrawTiles();

        DrawProps();

        WorldReady = true;
    }

    protected virtual void DrawFloor() {
        for (int i = 0; i < World.Width; i++) {
            for (int j = 0; j < World.Height; j++) {
                var tileGo = StaticTileFactory.CreateFloorGameObject(World.FloorTiles[i, j]);
                tileGo.transform.SetParent(FloorsContainer);
                tileGo.transform.position = new Vector3(i, j);

                // Add rejects duplicate keys, so the maps must be cleared by ResetWorld before
                // drawing again.
                GameData.FloorTileMap.Add(World.FloorTiles[i, j], tileGo);

                // Checkerboard tint. Cells whose i and j have equal parity, e.g. (0,0) and (1,1),
                // are greyed, while (0,1) keeps its base colour.
                if ((i % 2 == 0 && j % 2 == 0) || (i % 2 != 0 && j % 2 != 0)) {
                    tileGo.GetComponent<SpriteRenderer>()
                        .color = new Color(0.933f, 0.933f, 0.933f);
                }
            }
        }
    }

    protected virtual void DrawProps() {
        foreach (var propTile in World.PropsTiles) {
            if (propTile != null) {
                var tileGo = StaticTileFactory.CreatePropGameObject(propTile);
                if (tileGo != null) {
                    tileGo.transform.SetParent(PropsContainer);
                    tileGo.transform.position = new Vector3(propTile.X, propTile.Y, 0);

                    GameData.PropTileMap.Add(World.PropsTiles[propTile.X, propTile.Y], tileGo);
                }
            }
        }
    }

    protected virtual void DrawTiles() {
        foreach (var tile in World.Tiles) {
            if (tile == null) continue;

            DrawTile(tile);
        }

        // The exit is drawn separately. If ExitTile also appeared in Tiles, the map would receive
        // the same key twice.
        DrawTile(World.ExitTile);
    }

    protected virtual void DrawTile(Tile tile) {
        var tileBehaviour = TileFactory.CreateTileBehaviour(tile, World);
        // Robot is reassigned only for Player tiles. FloatingPlayer tiles go to OtherObjects and
        // leave Robot unchanged.
        if (tile.Type == TileType.Player) {
            tileBehaviour.transform.SetParent(OtherObjects);
            Robot = tileBehaviour as RobotBehaviour;
        }
        else if (tile.Type == TileType.Wall) {
            tileBehaviour.transform.SetParent(WallsContainer);
        }
        else {
            tileBehaviour.transform.SetParent(OtherObjects);
        }
        GameData.TileGoMap.Add(tile, tileBehaviour);
    }

    /// <summary>
    /// Returns the tile located at the specified world position.
    /// Returns a new <see cref="EmptyTile"/> instance if the coordinates match
    /// a tile location where no tile instance currently exists.
    /// Returns null, if the position is out of bounds.
    /// </summary>
    /// <param name="coord">Desired position.</param>
    /// <returns>The instance of <see cref="Tile"/> at a desired position.</returns>
    public Tile GetTileAtWorldCoord(IntegralVector2 coord) {
        int x = coord.X;
        int y = coord.Y;
        // GetUpperBound returns the last valid index, so the checks use >. For example, a width of
        // 8 gives an upper bound of 7.
        if (x < 0 || y < 0 || x > World.Tiles.GetUpperBound(0) || y > World.Tiles.GetUpperBound(1)) return null;

        // A fresh empty tile is created on each call, so two calls for the same empty cell never
        // return the same instance.
        return World.Tiles[x, y] ??
                     Tile.Empty(x, y, World);
    }

    /// <summary>
    /// Checks whether the specified cooridnates are within the world bounds.
    /// </summary>
    /// <param name="x">The X coordinate.</param>
    /// <param name="y">The Y coordinate.</param>
    public bool IsOnWorldPosition(int x, int y) {
        // Returns false until a world has been assigned.
        if (World == null) return false;
        if (x < 0 || y < 0 || x > World.Tiles.GetUpperBound(0) || y > World.Tiles.GetUpperBound(1)) return false;

        return true;
    }

    public bool LoadLevelFromXml(string xmlData) {
        // WorldReady stays false if deserialization fails. LevelData is updated only after a
        // successful parse, so ReloadLevel keeps the previous level.
        WorldReady = false;
        var xmlSerializer = new XmlSerializer(typeof(World));

        try {
            TextReader reader = new StringReader(xmlData);
            World = (World)xmlSerializer.Deserialize(reader);
            LevelData = xmlData;
            reader.Close();

            ResetWorld();
            DrawWorld();
            return true;
        }
        catch (XmlException e) {
            Debug.LogError(string.Format("Error loading level, xml data: {0}; error: {1}", xmlData, e));
            return false;
        }
        catch (InvalidOperationException e) {
            Debug.LogError(string.Format("Error loading level, xml data: {0}; error: {1}", xmlData, e));
            return false;
        }
    }

    public void ReloadWorld() {
        // The current world, e.g. after a tileset change, is serialized, so a later ReloadLevel
        // restores this state.
        LevelData = World.ToXml();

        ResetWorld();
        DrawWorld();
    }

    /// <summary>
    /// Events can only be invoked inside their declaring class, so derived classes raise
    /// RestartCompleted through this method.
    /// </summary>
    protected void RiseRestartCompletedEvent() {
        if (RestartCompleted != null) RestartCompleted();
    }
}
