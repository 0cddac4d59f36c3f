/*
 * Creates tile behaviour objects from prefabs found by the tile's type name. The prefabs are
 * loaded from Resources/Prefabs/Tiles by the static constructor when the class is first used. Each
 * instance is placed at the tile's grid X and Y with z 0 and initialized with the tile and world
 * before it is returned.
 */
using System.Collections.Generic;
using Assets.Scripts.Enumerators;
using Assets.Scripts.Models;
using UnityEngine;

public static class TileFactory {
    /// <summary>
    /// Keyed by prefab asset name. That name must equal a TileType name, optionally followed by
    /// "_Vertical".
    /// </summary>
    private static readonly Dictionary<string, TileBehaviourBase> _prefabsDictionary;

    static TileFactory() {
        _prefabsDictionary = new Dictionary<string, TileBehaviourBase>();
        var prefabList = Resources.LoadAll<TileBehaviourBase>("Prefabs/Tiles/");
        foreach (TileBehaviourBase prefab in prefabList) {
            // Writing through the indexer means a later prefab with the same name replaces the
            // earlier one instead of throwing.
            _prefabsDictionary[prefab.name] = prefab;
        }
    }

    public static TileBehaviourBase CreateTileBehaviour(Tile tile,World world)
    {
        switch (tile.Type)
        {
            case TileType.Wall:
                return CreateWallBehaviour(tile, world);
            default:
                return CreateOtherBehaviour(tile, world);
        }
    }

    /// <summary>
    /// The prefab is looked up by type name alone. A name with no loaded prefab throws
    /// KeyNotFoundException.
    /// </summary>
    private static TileBehaviourBase CreateWallBehaviour(Tile wallTile,World world) {
        var tileBehaviour = Object.Instantiate(_prefabsDictionary[wallTile.Type.ToString()],
            new Vector3(wallTile.X, wallTile.Y, 0), Quaternion.identity);

        tileBehaviour.Initialize(wallTile,world);

        return tileBehaviour;
    }

    private static TileBehaviourBase CreateOtherBehaviour(Tile tile, World world) {
        TileBehaviourBase tileBehaviour;

        // For a vertical tile of type T, the prefab "T_Vertical" is used if it was loaded,
        // otherwise "T". Horizontal tiles always use "T".
        if (tile.Orientation == Orientation.Vertical) {
            if (_prefabsDictionary.ContainsKey(tile.Type.ToString() + "_Vertical")) {
                tileBehaviour = Object.Instantiate(_prefabsDictionary[tile.Type.ToString()+"_Vertical"],
                    new Vector3(tile.X, tile.Y), Quaternion.identity);
            } else {
                tileBehaviour = Object.Instantiate(_prefabsDictionary[tile.Type.ToString()],
                    new Vector3(tile.X, tile.Y), Quaternion.identity);
            }
        } else {
            tileBehaviour = Object.Instantiate(_prefabsDictionary[tile.Type.ToString()],
                new Vector3(tile.X, tile.Y), Quaternion.identity);
        }
        tileBehaviour.Initialize(tile,world);
        return tileBehaviour;
    }
}
