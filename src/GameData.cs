using System;
using System.Collections.Generic;
using Assets.Scripts.GameState.Persistance;
using UnityEngine;

public static class GameData
{
    public static Dictionary<Tile, TileBehaviourBase> TileGoMap;
    public static Dictionary<StaticTile, GameObject> FloorTileMap;
    public static Dictionary<StaticTile, GameObject> PropTileMap;
    public static ProfileData ProfileData;

    /// <summary>
    /// Runs on first access to any GameData member and loads the profile from disk at that moment.
    /// </summary>
    static GameData()
    {
        TileGoMap = new Dictionary<Tile, TileBehaviourBase>();
        FloorTileMap = new Dictionary<StaticTile, GameObject>();
        PropTileMap = new Dictionary<StaticTile, GameObject>();
        ProfileData = ProfileData.LoadFromFileOrDefault();
    }
    
    /// <summary>
    /// Looked up by name on every access, not cached.
    /// </summary>
    public static LevelData CurrentLevelData { get { return ProfileData.LevelsDataManager.GetLevelData(CurrentLevelName); } }

    private static string _currentLevelName;

    public static string CurrentLevelName
    {
        get { return _currentLevelName; }
        set
        {
            _currentLevelName = value;
            // The name must be assigned first, because CurrentLevelData reads it to fill
            // LastLevelData.
            LastLevelData = CurrentLevelData;
        }
    }

    /// <summary>
    /// The user's last played level data.
    /// </summary>
    public static LevelData LastLevelData;

    /// <summary>
    /// The index of the last played level in the LevelDatasManager.
    /// </summary>
    public static int LastLevelDataIndex
    {
        get
        {
            if (LastLevelData == null)
            {
                return -1;
            }
            // Returns the found index plus one; -1 when no level has been played.
            return ProfileData.LevelsDataManager.GetLevelDataIndex(LastLevelData) + 1;

        }
    }


    /// <summary>
    /// The index of the segment in the last played level.
    /// </summary>
    public static int LastLevelDataSegmentIndex
    {
        get
        {
            return -1;
        }
    }

    /// <summary>
    /// Current player's energy data.
    /// </summary>
    public static EnergyData EnergyData
    {
        get { return ProfileData.EnergyData; }
    }

    /// <summary>
    /// Returns the TileBehaviour - that is, data field storing predefinded particular tiles properties for
    /// this tile
    /// </summary>
    /// <returns>Tile's behaviour.</returns>
    public static TileBehaviourBase GetTileBehaviour(Tile tile)
    {
        // Returns null for tiles that have no behaviour registered.
        return TileGoMap.ContainsKey(tile) ? TileGoMap[tile] : null;
    }

    /// <summary>
    /// Returns TileBehaviour instance for each Tile in passed in array of tiles.
    /// </summary>
    /// <param name="tiles">Array of tiles.</param>
    /// <returns>Array of TileBehaviour instances for each given Tile.</returns>
    public static TileBehaviourBase[] GetTilesBehaviours(Tile[] tiles)
    {
        // Output order matches the input; unmapped tiles leave null entries.
        var result = new TileBehaviourBase[tiles.Length];

        for (int i = 0; i < result.Length; i++)
        {
            result[i] = GetTileBehaviour(tiles[i]);
        }

        return result;
    }

    public static LevelData GetNextLevelData()
    {
        return GetNextLevelData(CurrentLevelData);
    }

    public static LevelData GetNextLevelData(LevelData curruentLevelData)
    {
        var currentIndex = ProfileData.LevelsDataManager.GetLevelDataIndex(curruentLevelData);
        LevelData nextLevel = null;
        // Returns null when the current level is the last in LevelsData.
        if (currentIndex < ProfileData.LevelsDataManager.LevelsData.Length - 1)
        {
            nextLevel = ProfileData.LevelsDataManager.LevelsData[currentIndex + 1];
        }

        return nextLevel;
    }
}
