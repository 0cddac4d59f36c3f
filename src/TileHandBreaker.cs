/*
 * Box that redirects the player's hand. Once grabbed, it is activated and refuses further grabs. A
 * follow-up in the grabbed direction slides it like a box and deactivates it. Any other direction
 * releases it without ending the hand action, registers it as a hand node and replays the action
 * from this box in the new direction.
 */
using System;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using Solver.Enumerations;

public class TileHandBreaker : TileBox
{
    private Direction _exitDirection;

    /// <summary>
    /// Reported by Type; Reset restores the inactive value.
    /// </summary>
    private TileType _currentTileType = TileType.HandBreakerBox;

    public TileHandBreaker()
    {
    }

    public override TileType Type
    {
        get { return _currentTileType; }
    }

    protected override bool InternalGrab(Game game, Direction actionDirection)
    {
        if (!IsActivated)
            SpecialFeatureUsed = SpecialFeatureType.TransmissionBoxUsed;

        IsActivated = true;

        return base.InternalGrab(game, actionDirection);
    }

    protected override bool InternalPostGrab(Game game, Direction actionDirection)
    {
        _exitDirection = actionDirection;

        bool success;
        if (_exitDirection == GrabbedDirection)
        {
            success = PushToDirection(_exitDirection);
            if (success)
                SpecialFeatureUsed = SpecialFeatureType.TransmissionBoxMoved;

            game.ReleaseTile();
            IsActivated = false;
        }
        else
        {
            game.ReleaseTile(false);
            // The switch holds only while DoAction runs, so tiles queried during the replay, such
            // as TileOneWayBox, see the active type.
            _currentTileType = TileType.HandBreakerActiveBox;
            game.PlayerTile.AddHandMovementNode(this);
            var result = game.DoAction(_exitDirection, this);
            success = (result != ActionResultType.NoAction);
            _currentTileType = TileType.HandBreakerBox;
            // A replay that did nothing removes the node again; a successful replay leaves its
            // result on the game.
            if (success)
                game.HandBreakerResultHack = result;
            else
                game.PlayerTile.Nodes.Remove(this);
        }
        return success;
    }

    protected override bool InternalClick(Game game)
    {
        IsActivated = false;
        return base.InternalClick(game);
    }

    public override bool IsGrabbable(Direction direction, Tile targetTile)
    {
        return !IsActivated;
    }

    public override void Reset()
    {
        _currentTileType = TileType.HandBreakerBox;
        base.Reset();
    }
}
