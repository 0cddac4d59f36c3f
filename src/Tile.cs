/*
 * Defines the grid behaviour shared by every puzzle tile: creation by type, sliding along a row or
 * column until blocked, distance measurement, neighbour lookup, grab and click handling, and XML
 * attributes. A tile's position lives in two places that must agree: X and Y on the tile, and its
 * cell in World.Tiles. SetTilePosition and ClearOwnTile are the only members here that write that
 * grid. Player input reaches a tile through GrabAction, then PostGrabAction or ClickAction. These
 * call protected Internal hooks that subclasses override, and raise the matching events only when
 * the hook reports success.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using UnityEngine;

public abstract class Tile : IXmlSerializable
{
    /// <summary>
    /// The action events fire only after the matching Internal hook returns true, so listeners
    /// never see a failed grab or click.
    /// </summary>
    public event Action<Tile> TileRotated;
    public event Action<Tile, Direction> TileGrabbed;
    public event Action<Tile> TileClicked;
    public event Action<Tile, Direction> TilePostGrabbed;
    public event Action<Tile, Direction> TileNotGrabbable;
    public event Action TileReset;

    public Orientation Orientation;
    /// <summary>
    /// Stored by GrabAction before InternalGrab runs, so hooks can compare later actions against
    /// it; Reset sets it to null.
    /// </summary>
    public Direction GrabbedDirection;
    /// <summary>
    /// TileHandBreaker refuses grabs while this is set, and TilePlayer.HandReleased clears it on
    /// every hand node.
    /// </summary>
    public bool IsActivated;
    /// <summary>
    /// Blocker met by the last slide: set by the single-step PushToDirection even when the tile did
    /// not move, or assigned by a magnetic block push to the members with the smallest gap.
    /// </summary>
    public Tile CollisionTile;
    /// <summary>
    /// Magnetic box that moved this tile as part of its block; a single slide sets it to null.
    /// </summary>
    public Tile BlockLeaderTile;

    public SpecialFeatureType SpecialFeatureUsed;

    /// <summary>
    /// Every grid access goes through this; the factory methods assign it.
    /// </summary>
    protected World World;

    protected TilePlayer PlayerTile
    {
        get { return World.PlayerTile; }
    }

    protected Tile[,] Tiles
    {
        get { return World.Tiles; }
    }

    /// <summary>
    /// Column and row; Right increases X and Up increases Y, as the scans in FindCollision show.
    /// </summary>
    public int X { get; protected set; }
    public int Y { get; protected set; }

    public abstract TileType Type { get; }

    protected Tile()
    {
    }

    /// <summary>
    /// Returns a tile with World set but no position and not placed in the grid; an unknown type
    /// logs an error and yields null.
    /// </summary>
    public static Tile CreateTile(TileType type, World world)
    {
        switch (type)
        {
            case TileType.Box:
                return new TileBox { World = world };
            case TileType.Wall:
                return new TileWall { World = world };
            case TileType.Player:
                return new TilePlayer { World = world };
            case TileType.OneWayBox:
                return new TileOneWayBox { World = world };
            case TileType.TaxiBox:
                return new TileTaxiBox { World = world };
            case TileType.TankBox:
                return new TileTankBox { World = world };
            case TileType.MagneticBox:
                return new TileMagneticBox { World = world };
            case TileType.HandBreakerBox:
                return new TileHandBreaker { World = world };
            case TileType.Exit:
                return new TileExit { World = world };

            default:
                Debug.LogError("There's no " + type + " tile implemented yet");
                return null;
        }
    }

    /// <summary>
    /// Sets coordinates only; writing the tile into World.Tiles is left to SetTilePosition.
    /// </summary>
    public static Tile CreateTile(TileType type, World world, int x, int y)
    {
        var tile = CreateTile(type, world);
        tile.X = x;
        tile.Y = y;
        return tile;
    }

    /// <summary>
    /// Builds an Empty marker with a position but leaves the grid untouched, so it can stand for
    /// squares off the grid.
    /// </summary>
    public static Tile Empty(int x, int y, World world)
    {
        return new TileEmpty { X = x, Y = y, World = world };
    }

    /// <summary>
    /// Slides the tile until just before the first tile that blocks it or the grid edge, and
    /// returns whether its position changed.
    /// </summary>
    public virtual bool PushToDirection(Direction direction)
    {
        BlockLeaderTile = null;

        // The off-grid edge marker stands in when the scan yields null.
        var collision = FindCollision(direction) ?? EdgeCollision(direction);

        // Walks back from the collision over the taken squares up to this tile, so the tile stops
        // in the free square before them and never lands on a tile it could pass through.
        var trueCollisionTile = collision.GetNeighbourTile(direction.Opposite);
        while (trueCollisionTile != null && trueCollisionTile != this)
        {
            collision = trueCollisionTile;
            trueCollisionTile = collision.GetNeighbourTile(direction.Opposite);
        }

        // Example: tile at x 5 sliding Left, wall at x 1, traversable tile at x 2; the walk back
        // stops at x 2, so the target is x 3.
        var tempX = collision.X;
        var tempY = collision.Y;

        if (direction == Direction.Left) tempX++;

        if (direction == Direction.Right) tempX--;

        if (direction == Direction.Up) tempY--;

        if (direction == Direction.Down) tempY++;

        // Recorded even when the tile cannot move, so callers can see what stopped it.
        CollisionTile = collision;

        var isMoved = tempX != X || tempY != Y;
        // The old cell is nulled before MoveTileToNewLocation writes the new one; if the target is
        // the current square, nothing is touched.
        if (isMoved)
        {
            ClearOwnTile();
            MoveTileToNewLocation(tempX, tempY);
        }

        return isMoved;
    }

    /// <summary>
    /// Moves exactly distance squares with no collision check and without clearing the old cell, so
    /// the caller must measure the gap and clear the cell first; PushBlockToDirection does both for
    /// a whole block.
    /// </summary>
    public virtual void PushToDirection(Direction direction, int distance, Tile blockLeader = null)
    {
        BlockLeaderTile = blockLeader;

        // Zero distance still records the leader, but moves nothing and raises no moved event.
        if (distance == 0)
            return;

        var tempX = 0;
        var tempY = 0;

        if (direction == Direction.Left)
        {
            tempX = X - distance;
            tempY = Y;
        }

        if (direction == Direction.Right)
        {
            tempX = X + distance;
            tempY = Y;
        }

        if (direction == Direction.Up)
        {
            tempX = X;
            tempY = Y + distance;
        }

        if (direction == Direction.Down)
        {
            tempX = X;
            tempY = Y - distance;
        }

        MoveTileToNewLocation(tempX, tempY);
    }

    /// <summary>
    /// Scans outward from the adjacent square to the grid edge and returns the first tile that does
    /// not let this tile through. isHandShooting reaches IsTraversable, where TileOneWayBox records
    /// state, so a scan can change tiles.
    /// </summary>
    public virtual Tile FindCollision(Direction direction, bool isHandShooting = false)
    {
        Tile collisionTile = null;
        if (direction == Direction.Left)
        {
            for (var tempX = X - 1; tempX >= 0; tempX--)
            {
                collisionTile = Tiles[tempX, Y];
                if (CheckCollision(collisionTile, direction, isHandShooting)) return collisionTile;
            }
        }

        if (direction == Direction.Right)
        {
            for (var tempX = X + 1; tempX < World.Width; tempX++)
            {
                collisionTile = Tiles[tempX, Y];
                if (CheckCollision(collisionTile, direction, isHandShooting)) return collisionTile;
            }
        }

        if (direction == Direction.Up)
        {
            for (var tempY = Y + 1; tempY < World.Height; tempY++)
            {
                collisionTile = Tiles[X, tempY];
                if (CheckCollision(collisionTile, direction, isHandShooting)) return collisionTile;
            }
        }

        if (direction == Direction.Down)
        {
            for (var tempY = Y - 1; tempY >= 0; tempY--)
            {
                collisionTile = Tiles[X, tempY];
                if (CheckCollision(collisionTile, direction, isHandShooting)) return collisionTile;
            }
        }

        // With no blocker, collisionTile holds the last scanned cell: null when that cell is
        // empty, or when the tile sits on the edge and nothing was scanned.
        Debug.Log("No collision tile found on direction: " + direction);
        return collisionTile;
    }

    /// <summary>
    /// Empty cells are null and never block; an occupied cell blocks unless it reports itself
    /// traversable for this mover.
    /// </summary>
    private bool CheckCollision(Tile collisionTile, Direction colisionDirection, bool isHandShooting = false)
    {
        return collisionTile != null && !collisionTile.IsTraversable(colisionDirection, this, isHandShooting);
    }

    /// <summary>
    /// Returns the adjacent cell's content, or null both for an empty cell and for a square off the
    /// grid.
    /// </summary>
    public Tile GetNeighbourTile(Direction dir)
    {
        if (dir == Direction.Up && Y + 1 < World.Height)
            return Tiles[X, Y + 1];
        if (dir == Direction.Down && Y - 1 >= 0)
            return Tiles[X, Y - 1];
        if (dir == Direction.Left && X - 1 >= 0)
            return Tiles[X - 1, Y];
        if (dir == Direction.Right && X + 1 < World.Width)
            return Tiles[X + 1, Y];

        return null;
    }

    /// <summary>
    /// Collects occupied neighbours in the order Left, Right, Up, Down, skipping empty and off-grid
    /// squares.
    /// </summary>
    public List<Tile> GetNeighbourTiles()
    {
        var neighbourTiles = new List<Tile>();
        if (GetNeighbourTile(Direction.Left) != null)
            neighbourTiles.Add(GetNeighbourTile(Direction.Left));

        if (GetNeighbourTile(Direction.Right) != null)
            neighbourTiles.Add(GetNeighbourTile(Direction.Right));

        if (GetNeighbourTile(Direction.Up) != null)
            neighbourTiles.Add(GetNeighbourTile(Direction.Up));

        if (GetNeighbourTile(Direction.Down) != null)
            neighbourTiles.Add(GetNeighbourTile(Direction.Down));

        return neighbourTiles;
    }

    /// <summary>
    /// The square just past the grid's edge in the direction: the collision when nothing blocks.
    /// </summary>
    public Tile EdgeCollision(Direction direction)
    {
        // Example on a 10 by 8 grid, tile at (4, 2): Left gives (-1, 2) and Up gives (4, 8).
        return Empty(direction == Direction.Left ? -1 : direction == Direction.Right ? World.Width : X,
            direction == Direction.Down ? -1 : direction == Direction.Up ? World.Height : Y, World);
    }

    /// <summary>
    /// With ignoreBoxes, keeps jumping past every blocker until a wall; with nothing left to hit,
    /// the distance runs to the grid's edge.
    /// </summary>
    public virtual int DistanceToCollision(Direction direction, bool ignoreBoxes = false)
    {
        var distance = 0;
        // Each jump restarts the scan from the blocker, so traversability is judged for that tile,
        // not for this one.
        var collision = FindCollision(direction);
        if (ignoreBoxes)
        {
            while (collision != null && collision.Type != TileType.Wall)
                collision = collision.FindCollision(direction);
        }
        collision = collision ?? EdgeCollision(direction);

        // Counts the free squares in between. A tile at x 5 with a wall at x 1 gives 3; a tile at
        // x 2 with only the edge at -1 gives 2.
        if (direction.Orientation == Orientation.Horizontal)
            distance = Mathf.Abs(collision.X - X) - 1;
        else
            distance = Mathf.Abs(collision.Y - Y) - 1;

        return distance;
    }

    /// <summary>
    /// Counts the squares strictly between two tiles in the same column or row. Adjacent tiles give
    /// 0, and tiles sharing neither give 0 too. The column test runs first, so the same square
    /// gives -1.
    /// </summary>
    public int DistanceToTile(Tile otherTile)
    {
        var distance = 0;
        if (X == otherTile.X)
            distance = Mathf.Abs(Y - otherTile.Y) - 1;
        else if (Y == otherTile.Y)
            distance = Mathf.Abs(X - otherTile.X) - 1;

        return distance;
    }

    /// <summary>
    /// Only nulls the grid cell; X and Y keep their values until the tile is placed again.
    /// </summary>
    public void ClearOwnTile()
    {
        Tiles[X, Y] = null;
    }

    /// <summary>
    /// Places the tile on an in-range square and raises World's moved event. An out-of-range target
    /// only logs, writing no cell and leaving X and Y unchanged.
    /// </summary>
    public void MoveTileToNewLocation(int x, int y)
    {
        // GetUpperBound is the last valid index; width 10 allows x 0 to 9.
        if (x < 0 || x > Tiles.GetUpperBound(0) || y < 0 || y > Tiles.GetUpperBound(1))
        {
            Debug.LogError(string.Format("Error moving tile: {0}; to target position x: {1}, y: {2}; out of bounds: x: {3}, y: {4})", this, x, y, Tiles.GetUpperBound(0), Tiles.GetUpperBound(1)));
            return;
        }

        SetTilePosition(x, y);
        World.RiseTileMovedEvent(this);
    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    /// <summary>
    /// Restores only Orientation; the X, Y and Type attributes written by WriteXml are not read
    /// here. Enum.Parse throws when the attribute is missing or is not an Orientation name.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        Orientation = (Orientation)Enum.Parse(typeof(Orientation), reader.GetAttribute("Orientation"));
    }

    /// <summary>
    /// Writes attributes on the element that the serializer opened for this tile.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        writer.WriteAttributeString("X", X.ToString());
        writer.WriteAttributeString("Y", Y.ToString());
        writer.WriteAttributeString("Type", Type.ToString());
        writer.WriteAttributeString("Orientation", Orientation.ToString());
    }

    public void GrabAction(Game game, Direction actionDirection)
    {
        GrabbedDirection = actionDirection;
        var success = InternalGrab(game, actionDirection);

        if (success && TileGrabbed != null)
            TileGrabbed(this, actionDirection);
    }

    /// <summary>
    /// Second phase of a grab: the hook decides whether this tile, the player or nothing moves, and
    /// the result is passed back to the caller.
    /// </summary>
    public bool PostGrabAction(Game game, Direction actionDirection)
    {
        var success = InternalPostGrab(game, actionDirection);

        if (success)
        {
            if (TilePostGrabbed != null)
                TilePostGrabbed(this, actionDirection);
        }

        return success;
    }

    /// <summary>
    /// By default, InternalClick releases the held tile.
    /// </summary>
    public void ClickAction(Game game)
    {
        var success = InternalClick(game);

        if (success && TileClicked != null)
            TileClicked(this);
    }

    public void RiseTileNotGrabbableEvent(Tile sourceTile, Direction direction)
    {
        if (TileNotGrabbable != null)
            TileNotGrabbable(sourceTile, GrabbedDirection);
    }

    /// <summary>
    /// Tells the game a tile was grabbed and reports success; the TileHandBreaker and
    /// TileMagneticBox overrides call it after their own setup.
    /// </summary>
    protected virtual bool InternalGrab(Game game, Direction actionDirection)
    {
        game.RiseGrabbedTileEvent();
        return true;
    }

    /// <summary>
    /// Moves nothing but reports success.
    /// </summary>
    protected virtual bool InternalPostGrab(Game game, Direction actionDirection)
    {
        return true;
    }

    /// <summary>
    /// Releases the held tile, passing true to ReleaseTile.
    /// </summary>
    protected virtual bool InternalClick(Game game)
    {
        game.ReleaseTile(true);
        return true;
    }

    /// <summary>
    /// Every tile blocks movement unless a subclass overrides this, as TileOneWayBox does.
    /// </summary>
    public virtual bool IsTraversable(Direction direction, Tile targetTile, bool isHandShooting = false)
    {
        return false;
    }

    /// <summary>
    /// TilePlayer and an activated TileHandBreaker refuse grabs; all others accept by default.
    /// </summary>
    public virtual bool IsGrabbable(Direction direction, Tile targetTile)
    {
        return true;
    }

    public override string ToString()
    {
        return string.Format("Tile type: {0}, X: {1}, Y: {2}, orientation: {3}, grabbed direction: {4}", Type, X, Y, Orientation, GrabbedDirection);
    }

    /// <summary>
    /// Horizontal becomes Vertical, and anything else becomes Horizontal.
    /// </summary>
    public void RotateTile()
    {
        Orientation = (Orientation == Orientation.Horizontal ? Orientation.Vertical : Orientation.Horizontal);

        if (TileRotated != null)
            TileRotated(this);
    }

    /// <summary>
    /// Writes the new cell but never clears the old one; pass addToWorldTiles false to change only
    /// the coordinates.
    /// </summary>
    public void SetTilePosition(int x, int y, bool addToWorldTiles = true)
    {
        X = x;
        Y = y;

        if (addToWorldTiles)
            World.Tiles[x, y] = this;
    }

    /// <summary>
    /// Clears per-move state and keeps Orientation, position and SpecialFeatureUsed; overrides
    /// reset their own fields first and then call this.
    /// </summary>
    public virtual void Reset()
    {
        GrabbedDirection = null;
        IsActivated = false;
        CollisionTile = null;
        BlockLeaderTile = null;

        if (TileReset != null)
            TileReset();
    }
}
