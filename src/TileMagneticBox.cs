/*
 * Magnetic box that moves every tile connected to it as one rigid block. On grab, it floods
 * through occupied neighbours to collect the block, skipping walls and the player. It then picks
 * the effective grab direction: that of the first player hand node inside the block, or its own
 * otherwise. A follow-up in that direction slides the whole block by the smallest free gap; the
 * opposite direction pulls the player.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using UnityEngine;

public class TileMagneticBox : Tile
{
    /// <summary>
    /// Block collected at the last grab, this tile included.
    /// </summary>
    public Tile[] MagnetizedTiles;
    /// <summary>
    /// Effective grab direction chosen by SetAnchor; the post-grab compares actions against it
    /// instead of GrabbedDirection.
    /// </summary>
    private Direction _hackedGrabbedDirection;

    public TileMagneticBox()
    {

    }

    public override TileType Type
    {
        get { return TileType.MagneticBox; }
    }

    protected override bool InternalGrab(Game game, Direction actionDirection)
    {
        // The block must be gathered first, because SetAnchor searches it.
        MagnetizedTiles = GetTileBlock();
        SetAnchor();
        return base.InternalGrab(game, actionDirection);
    }

    protected override bool InternalPostGrab(Game game, Direction actionDirection)
    {
        var success = false;

        if (actionDirection == _hackedGrabbedDirection)
        {
            success = PushBlockToDirection(MagnetizedTiles, actionDirection);
            game.ReleaseTile();
        }
        else
        {
            if (actionDirection == _hackedGrabbedDirection.Opposite)
            {
                success = World.PlayerTile.PushToDirection(actionDirection);
                if (success)
                    World.PlayerTile.SpecialFeatureUsed = SpecialFeatureType.PulledTo;
                game.ReleaseTile();
            }
        }

        return success;
    }

    private void SetAnchor()
    {
        // The first node in list order that belongs to the block wins.
        if (PlayerTile.HasNodes)
            for (var i = 0; i < PlayerTile.Nodes.Count; i++)
                if (IsMagnetized(PlayerTile.Nodes[i]))
                {
                    _hackedGrabbedDirection = PlayerTile.Nodes[i].GrabbedDirection;
                    return;
                }

        _hackedGrabbedDirection = GrabbedDirection;
    }

    private bool IsMagnetized(Tile tile)
    {
        for (int i = 0; i < MagnetizedTiles.Length; i++)
            if (MagnetizedTiles[i] == tile)
                return true;

        return false;
    }

    public Tile[] GetTileBlock()
    {
        var visited = new Dictionary<Tile, bool>();
        visited.Add(this, false);

        // Each pass expands the first unvisited entry and then breaks out of the foreach, because
        // adding keys during enumeration makes the dictionary's enumerator throw.
        while (visited.ContainsValue(false))
        {
            foreach (var tileVisited in visited)
            {
                if (!tileVisited.Value)
                {
                    foreach (Tile t in tileVisited.Key.GetNeighbourTiles())
                        if (!visited.ContainsKey(t) && t.Type != TileType.Wall && t.Type != TileType.Player && t.Type != TileType.FloatingPlayer)
                            visited.Add(t, false);

                    visited[tileVisited.Key] = true;
                    break;
                }
            }
        }

        return visited.Keys.ToArray();
    }

    public bool PushBlockToDirection(Tile[] block, Direction dir)
    {
        var minCollusionDistance = 0;
        var maxAllowedDistance = 100;
        var minCollusionCorrelationTable = new Dictionary<Tile, Tile>();

        foreach (Tile tile in block)
        {
            // Only tiles whose next square is empty or off the grid limit the move. A neighbour
            // inside the block moves along with it, and one outside it pins the whole block.
            var tempTile = tile.GetNeighbourTile(dir);
            if (tempTile == null)
            {
                var finalCollision = tile.FindCollision(dir) ?? tile.EdgeCollision(dir);
                // Example: block at x 3 and 4 moving Left, wall at x 0. The tile at 3 measures a
                // gap of 2, the tile at 4 is skipped, and both move 2. A tile on the edge measures
                // 0 and stops the block.
                minCollusionDistance = tile.DistanceToTile(finalCollision);
                if (minCollusionDistance < maxAllowedDistance)
                {
                    maxAllowedDistance = minCollusionDistance;
                    minCollusionCorrelationTable.Clear();
                    minCollusionCorrelationTable.Add(tile, finalCollision);
                }
                else if (minCollusionDistance == maxAllowedDistance)
                    minCollusionCorrelationTable.Add(tile, finalCollision);

                minCollusionDistance = 0;
            }
            else if (!block.Contains(tempTile))
            {
                maxAllowedDistance = 0;
                break;
            }
        }

        var hasMoved = maxAllowedDistance > 0;
        if (hasMoved)
        {
            foreach (var col in minCollusionCorrelationTable)
                col.Key.CollisionTile = col.Value;

            // Every cell is cleared before any member moves, so no member is erased after another
            // has landed in its old square.
            foreach (Tile t in block)
                t.ClearOwnTile();

            foreach (Tile t in block)
            {
                t.PushToDirection(dir, maxAllowedDistance, this);
                t.SpecialFeatureUsed = SpecialFeatureType.PulledByMagnes;
            }

            if (MagnetizedTiles.Length > 1)
                SpecialFeatureUsed = SpecialFeatureType.PulledOthers;

            else
                SpecialFeatureUsed = SpecialFeatureType.PulledByPlayer;
        }

        return hasMoved;
    }
}
