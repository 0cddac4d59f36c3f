/*
 * A box that carries the player with it. Grabbing sets the player floating, and clicking clears
 * that state. The move that follows pushes box and player together by the same distance. That push
 * goes through PushPlayerWithTaxiThroughNodes when the player has nodes and through
 * PushPlayerWithTaxi otherwise. When Game.ReleaseTaxiAfterMove is set, every move also ends
 * floating and releases the grab.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using System.Linq;
using UnityEngine;

public class TileTaxiBox : Tile
{
    public TileTaxiBox()
    {
    }

    public override TileType Type  { get { return TileType.TaxiBox; } }
    

    protected override bool InternalGrab(Assets.Scripts.Models.Game game, Direction actionDirection)
    {
        PlayerTile.IsFloating = true;
        return base.InternalGrab(game, actionDirection);
    }

    protected override bool InternalPostGrab(Assets.Scripts.Models.Game game, Direction actionDirection)
    {
        var actionResult = PlayerTile.HasNodes ?
            PushPlayerWithTaxiThroughNodes(actionDirection) :
            PushPlayerWithTaxi(actionDirection);

        if (Assets.Scripts.Models.Game.ReleaseTaxiAfterMove)
        {
            PlayerTile.IsFloating = false;
            game.ReleaseTile(true);
        }

        return actionResult;
    }

    protected override bool InternalClick(Assets.Scripts.Models.Game game)
    {
        PlayerTile.IsFloating = false;
        return base.InternalClick(game);
    }
    

    private bool PushPlayerWithTaxi(Direction direction)
    {
        var taxiCollision = FindCollision(direction, false) ?? EdgeCollision(direction);
        var playerCollision = PlayerTile.FindCollision(direction, false) ?? PlayerTile.EdgeCollision(direction);
        int taxiCollisionDistance = DistanceToTile(taxiCollision);
        int playerCollisionDistance = PlayerTile.DistanceToTile(playerCollision);
        bool actionResult = false;
        // Upper bound for the distance search. The parallel branch always overwrites it, and the
        // perpendicular one keeps the smallest distance below it.
        int minDistance = 100;

        // Along the grab axis the two move in one line. If the taxi's first collision is the
        // player, the player's distance limits the move, and the reverse also holds. Otherwise the
        // nearer obstacle wins, with ties going to the player: a taxi distance of 3 and a player
        // distance of 2 give 2.
        if (direction.Orientation == GrabbedDirection.Orientation)
        {

            if (FindCollision(direction, false) != null && FindCollision(direction, false) == PlayerTile)
            {
                minDistance = playerCollisionDistance;
                PlayerTile.CollisionTile = playerCollision;
            }
            else if (PlayerTile.FindCollision(direction, false) != null && PlayerTile.FindCollision(direction, false) == this)
            {
                CollisionTile = taxiCollision;
                minDistance = taxiCollisionDistance;
            }
            else
            {

                if (playerCollisionDistance > taxiCollisionDistance)
                {
                    minDistance = taxiCollisionDistance;
                    CollisionTile = taxiCollision;
                }
                else
                {
                    minDistance = playerCollisionDistance;
                    PlayerTile.CollisionTile = playerCollision;
                }
            }

        }
        else
        {
            // Across the axis every cell from taxi to player slides sideways, so any other tile
            // between them ends the action with false. The move is the smallest free distance
            // among those cells, so 3, 1 and 2 give 1. The last occupied cell that lowered the
            // minimum records its collision tile.
            int tileDistance;
            Tile tile = null;
            foreach (Tile tileInPlayerDirection in TaxiPlayerTileLine())
            {
                if (Tiles[tileInPlayerDirection.X, tileInPlayerDirection.Y] != this &&
                    Tiles[tileInPlayerDirection.X, tileInPlayerDirection.Y] != PlayerTile &&
                    Tiles[tileInPlayerDirection.X, tileInPlayerDirection.Y] != null)
                    return actionResult;

                tileDistance = tileInPlayerDirection.DistanceToCollision(direction, false);

                if (tileDistance < minDistance)
                {
                    if (Tiles[tileInPlayerDirection.X, tileInPlayerDirection.Y] != null)
                        tile = Tiles[tileInPlayerDirection.X, tileInPlayerDirection.Y];
                    minDistance = tileDistance;
                }
            }

            if (tile != null)
            {
                tile.CollisionTile = tile.FindCollision(direction, false);
            }
        }

        // A distance of 0 means a blocked side, and nothing moves.
        actionResult = minDistance > 0;

        if (actionResult)
        {
            // Both cells are cleared before either push so the player and taxi do not collide with
            // each other.
            PlayerTile.ClearOwnTile();
            ClearOwnTile();
            PlayerTile.PushToDirection(direction, minDistance, null);
            PushToDirection(direction, minDistance, null);
            SpecialFeatureUsed = SpecialFeatureType.MovedWithPlayer;
        }

        return actionResult;
    }

    /// <summary>
    /// Moves only along the grab axis. isGrabbedDirection tells, by reference, whether the move
    /// goes the grabbed way or the opposite way. Both advance by the smaller of their free
    /// distances, and the player moves parallel to its arm.
    /// </summary>
    private bool PushPlayerWithTaxiThroughNodes(Direction direction)
    {
        bool actionResult = false;

        if (direction.Orientation != GrabbedDirection.Orientation)
            return actionResult;

        bool isGrabbedDirection = ReferenceEquals(direction, GrabbedDirection); // this tile's direction, or the opposite one
        int taxiDistance = DistanceToCollision(direction, false);
        int playerDistance = PlayerTile.DistanceToCollisionParallelToArm(direction, isGrabbedDirection, false);

        playerDistance = PlayerTile.DistanceToCollisionParallelToArm(direction, isGrabbedDirection, false);


        int minDistance = Mathf.Min(taxiDistance, playerDistance);

        if (minDistance > 0)
        {
            PlayerTile.ClearOwnTile();
            ClearOwnTile();
            PushToDirection(direction, minDistance, null);
            PlayerTile.PushParallelToArm(direction, minDistance, isGrabbedDirection);
            actionResult = true;
            SpecialFeatureUsed = SpecialFeatureType.MovedWithPlayer;
        }

        return actionResult;
    }

    /// <summary>
    /// Lists the taxi cell, the player cell, then every cell strictly between them, as Tile.Empty
    /// placeholders; the caller looks occupancy up in Tiles. For example, taxi (3,5) and player
    /// (3,2) give (3,5), (3,2), (3,3), (3,4). Returns null when they share neither row nor column.
    /// </summary>
    private Tile[] TaxiPlayerTileLine()
    {
        System.Collections.Generic.List<Tile> tileList = new System.Collections.Generic.List<Tile>();

        tileList.Add(Tile.Empty(X, Y, World));
        tileList.Add(Tile.Empty(PlayerTile.X, PlayerTile.Y, World));

        if (X == PlayerTile.X)
        {
            if (Y > PlayerTile.Y)
                for (int i = PlayerTile.Y + 1; i < Y; i++)
                    tileList.Add(Tile.Empty(X, i, World));
            else
                for (int i = PlayerTile.Y - 1; i > Y; i--)
                    tileList.Add(Tile.Empty(X, i, World));
            return tileList.ToArray();
        }
        if (Y == PlayerTile.Y)
        {
            if (X > PlayerTile.X)
                for (int i = PlayerTile.X + 1; i < X; i++)
                    tileList.Add(Tile.Empty(i, Y, World));
            else
                for (int i = PlayerTile.X - 1; i > X; i--)
                    tileList.Add(Tile.Empty(i, Y, World));
            return tileList.ToArray();
        }
        return null;
    }
}
