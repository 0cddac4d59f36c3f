using System;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.Models;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a level the way the level editor does: a walled rectangle, then each tile placed.
/// Rows run top to bottom: # wall, P player, E exit, B box, O one-way box (horizontal), o one-way
/// box (vertical), X taxi box, T tank box (horizontal), t tank box (vertical), M magnetic box,
/// H hand breaker box, . empty.
/// </summary>
public static class TestLevel
{
    public static World Build(params string[] rows)
    {
        int width = rows[0].Length, height = rows.Length;
        var world = World.GenerateRectangularWorld(width, height, 0);
        // The player and the exit go first: moving them clears the cells they start on.
        foreach (bool playerOrExit in new[] { true, false })
        for (int row = 0; row < height; row++)
            for (int x = 0; x < width; x++)
            {
                int y = height - 1 - row;
                char c = rows[row][x];
                if (c == '.' || (c == 'P' || c == 'E') != playerOrExit || (c == '#' && (x == 0 || y == 0 || x == width - 1 || y == height - 1)))
                    continue;
                var tile = Tile.CreateTile(TypeOf(c), world, x, y);
                if (c == 'o' || c == 't')
                    tile.Orientation = Orientation.Vertical;
                world.PlaceTile(tile);
            }
        return world;
    }

    private static TileType TypeOf(char c)
    {
        switch (c)
        {
            case '#': return TileType.Wall;
            case 'P': return TileType.Player;
            case 'E': return TileType.Exit;
            case 'B': return TileType.Box;
            case 'O': case 'o': return TileType.OneWayBox;
            case 'X': return TileType.TaxiBox;
            case 'T': case 't': return TileType.TankBox;
            case 'M': return TileType.MagneticBox;
            case 'H': return TileType.HandBreakerBox;
            default: throw new ArgumentException("Unknown tile " + c);
        }
    }

    public static Vector2 At(Tile tile)
    {
        return new Vector2(tile.X, tile.Y);
    }

    /// <summary>A fresh folder for the profile and PlayerPrefs of one test.</summary>
    public static void UseFreshDataFolder()
    {
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// A new profile of two stations (Airlock_1, Airlock_2; Engineering_1), saved in a fresh data
    /// folder and made the game's current profile.
    /// </summary>
    public static ProfileData UseNewProfile()
    {
        UseFreshDataFolder();
        var profile = new ProfileData(new[] { new[] { "Airlock_1", "Airlock_2" }, new[] { "Engineering_1" } });
        profile.SaveToFile();
        GameData.ProfileData = profile;
        return profile;
    }
}
