/*
 * The player tile, which also tracks the hand's path. Tiles the hand was redirected through are
 * kept as nodes. While any exist, moves and distance queries ignore the direction they are given
 * and use the first node's grab direction instead: reversed for ordinary pushes, either way for
 * the ParallelToArm variants.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Enumerators;
using Assets.Scripts.Extensions;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;

public class TilePlayer : Tile
{
    /// <summary>
    /// While set, Type reports FloatingPlayer; TileMagneticBox excludes both player types from its
    /// blocks.
    /// </summary>
    public bool IsFloating;
    /// <summary>
    /// Nodes in the order they were added; the first one decides every redirected direction.
    /// </summary>
    private List<Tile> _handMovementNodes = new List<Tile>(2);

    public event Action<Tile> HandMovementNodeAdded;

    public TilePlayer()
    {
    }

    public override TileType Type
    {
        get
        {
            return this.IsFloating ? TileType.FloatingPlayer : TileType.Player;
        }
    }

    public bool HasNodes
    {
        get { return _handMovementNodes != null && _handMovementNodes.Count > 0; }
    }

    public List<Tile> Nodes { get { return _handMovementNodes; } }

    /// <summary>
    /// Recreates the list if it is null, then tells subscribers about the new node.
    /// </summary>
    public void AddHandMovementNode(Tile tileNode)
    {
        if (_handMovementNodes == null)
            _handMovementNodes = new List<Tile>(2);
        _handMovementNodes.Add(tileNode);

        if (HandMovementNodeAdded != null)
            HandMovementNodeAdded(tileNode);
    }

    /// <summary>
    /// Deactivates every node, which makes hand breakers grabbable again, then forgets them all.
    /// </summary>
    public void HandReleased()
    {
        if (_handMovementNodes == null)
            return;

        for (var i = 0; i < _handMovementNodes.Count; i++)
            _handMovementNodes[i].IsActivated = false;

        _handMovementNodes.Clear();
    }

    public override bool PushToDirection(Direction direction)
    {
        if (HasNodes)
        {
            var node = _handMovementNodes.First();
            // Example: if the first node was grabbed Right, a push asked for Up moves the player
            // Left.
            direction = node.GrabbedDirection.Opposite;
        }

        return base.PushToDirection(direction);
    }

    public override void PushToDirection(Direction direction, int distance, Tile blockLeader = null)
    {
        if (HasNodes)
        {
            var node = _handMovementNodes.First();
            direction = node.GrabbedDirection.Opposite;
        }

        base.PushToDirection(direction, distance);
    }

    public bool PushParallelToArm(Direction direction, bool extending)
    {
        if (HasNodes)
        {
            var node = _handMovementNodes.First();
            // extending true follows the node's grab direction; false reverses it.
            direction = extending ? node.GrabbedDirection : node.GrabbedDirection.Opposite;
        }

        return base.PushToDirection(direction);
    }

    public void PushParallelToArm(Direction direction, int distance, bool extending)
    {
        if (HasNodes)
        {
            var node = _handMovementNodes.First();
            direction = extending ? node.GrabbedDirection : node.GrabbedDirection.Opposite;
        }

        base.PushToDirection(direction, distance);
    }

    /// <summary>
    /// Measures along the same replaced direction a push would use, so distance and move agree.
    /// </summary>
    public override int DistanceToCollision(Direction direction, bool ignoreBoxes = false)
    {
        if (HasNodes)
        {
            var node = _handMovementNodes.First();
            direction = node.GrabbedDirection.Opposite;
        }

        return base.DistanceToCollision(direction, ignoreBoxes);
    }

    public int DistanceToCollisionParallelToArm(Direction direction, bool extending, bool ignoreBoxes = false)
    {
        if (HasNodes)
        {
            var node = _handMovementNodes.First();
            direction = extending ? node.GrabbedDirection : node.GrabbedDirection.Opposite;
        }

        return base.DistanceToCollision(direction, ignoreBoxes);
    }

    /// <summary>
    /// Drops the nodes without touching their IsActivated, unlike HandReleased.
    /// </summary>
    public override void Reset()
    {
        if (_handMovementNodes != null)
            _handMovementNodes.Clear();

        IsFloating = false;
        base.Reset();
    }

    public override bool IsGrabbable(Direction direction, Tile targetTile)
    {
        return false;
    }

}
