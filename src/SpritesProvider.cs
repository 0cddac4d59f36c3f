using System;
using System.Collections.Generic;
using Assets.Scripts.Enumerators;
using Assets.Scripts.Models;
using UnityEngine;

/// <summary>
/// The art of the current tile set, loaded from Resources: Tilesets/&lt;Tileset&gt;/Floors, Props and
/// Walls (Wall_&lt;mask&gt;, the mask adding 1, 2, 4, 8 for a wall above, right, below, left),
/// Tilesets/Shared/Props, and the animated prop prefabs under Prefabs/AnimatedProps/&lt;Tileset&gt;
/// and Prefabs/AnimatedProps/Shared.
/// </summary>
public static class SpritesProvider
{
    private static bool _loaded;

    public static event Action<int> TileSetChanged;

    public static int TileSetId { get; private set; }

    public static Dictionary<string, Sprite> FloorSprites { get; private set; }
    public static Dictionary<string, Sprite> PropsSprites { get; private set; }
    public static Dictionary<string, Sprite> SharedProps { get; private set; }
    public static Dictionary<string, GameObject> AnimatedObjects { get; private set; }
    public static Dictionary<string, GameObject> SharedaAnimatedObjects { get; private set; }
    public static Material FloorMaterial { get; private set; }

    private static Dictionary<string, Sprite> _wallSprites;

    /// <summary>
    /// Loads the tile set's art; returns false when that set is already loaded.
    /// </summary>
    public static bool ChangeTileSet(int tileSetId)
    {
        if (_loaded && tileSetId == TileSetId)
            return false;

        string tileSet = ((TilesetType)tileSetId).ToString();
        TileSetId = tileSetId;
        FloorSprites = LoadSprites("Tilesets/" + tileSet + "/Floors");
        PropsSprites = LoadSprites("Tilesets/" + tileSet + "/Props");
        _wallSprites = LoadSprites("Tilesets/" + tileSet + "/Walls");
        SharedProps = LoadSprites("Tilesets/Shared/Props");
        AnimatedObjects = LoadPrefabs("Prefabs/AnimatedProps/" + tileSet);
        SharedaAnimatedObjects = LoadPrefabs("Prefabs/AnimatedProps/Shared");
        FloorMaterial = new Material(Shader.Find("Sprites/Default")) { name = tileSet + " Floor" };
        _loaded = true;

        if (TileSetChanged != null)
            TileSetChanged(tileSetId);
        return true;
    }

    public static Sprite GetSpriteForFloor(StaticTile tile)
    {
        Sprite sprite;
        return tile != null && tile.SpriteName != null && FloorSprites.TryGetValue(tile.SpriteName, out sprite) ? sprite : null;
    }

    /// <summary>
    /// The wall sprite that joins the wall to its wall neighbours.
    /// </summary>
    public static Sprite GetSpriteForWall(Tile tile, World world)
    {
        int mask = 0;
        if (IsWall(world, tile.X, tile.Y + 1)) mask += 1;
        if (IsWall(world, tile.X + 1, tile.Y)) mask += 2;
        if (IsWall(world, tile.X, tile.Y - 1)) mask += 4;
        if (IsWall(world, tile.X - 1, tile.Y)) mask += 8;

        Sprite sprite;
        return _wallSprites.TryGetValue("Wall_" + mask, out sprite) ? sprite : null;
    }

    /// <summary>
    /// A new object for the prop: its animated prefab, else its sprite; null for an unknown name.
    /// </summary>
    public static GameObject GetPropGameObject(StaticTile tile)
    {
        GameObject prefab;
        if (AnimatedObjects.TryGetValue(tile.SpriteName, out prefab) || SharedaAnimatedObjects.TryGetValue(tile.SpriteName, out prefab))
            return UnityEngine.Object.Instantiate(prefab);

        Sprite sprite;
        if (!PropsSprites.TryGetValue(tile.SpriteName, out sprite) && !SharedProps.TryGetValue(tile.SpriteName, out sprite))
            return null;

        var propGameObject = new GameObject(tile.SpriteName, typeof(SpriteRenderer));
        propGameObject.GetComponent<SpriteRenderer>().sprite = sprite;
        return propGameObject;
    }

    private static bool IsWall(World world, int x, int y)
    {
        return x >= 0 && y >= 0 && x < world.Width && y < world.Height && world.Tiles[x, y] != null &&
               world.Tiles[x, y].Type == TileType.Wall;
    }

    private static Dictionary<string, Sprite> LoadSprites(string path)
    {
        var sprites = new Dictionary<string, Sprite>();
        foreach (var sprite in Resources.LoadAll<Sprite>(path))
            sprites[sprite.name] = sprite;
        return sprites;
    }

    private static Dictionary<string, GameObject> LoadPrefabs(string path)
    {
        var prefabs = new Dictionary<string, GameObject>();
        foreach (var prefab in Resources.LoadAll<GameObject>(path))
            prefabs[prefab.name] = prefab;
        return prefabs;
    }
}
