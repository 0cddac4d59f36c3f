/*
 * Box that lets the player or an active hand breaker pass through it, but only along its own
 * orientation.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.Extensions;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using UnityEngine;

public class TileOneWayBox : TileBox
{
    private static readonly TileType[] _traversableTileTypes = { TileType.Player, TileType.HandBreakerActiveBox };

    private bool _handPutThrough;

    public TileOneWayBox()
    {
    }

    public override TileType Type
    {
        get { return TileType.OneWayBox; }
    }

    public override bool IsTraversable(Direction direction, Tile targetTile, bool isHandShooting = false)
    {
        // Example: a Horizontal box lets the player through when moving Left or Right and blocks
        // it Up or Down; any other mover is always blocked. This check also runs inside distance
        // scans.
        var traversable = (_traversableTileTypes.IndexOf(targetTile.Type) > -1) && (Orientation == direction.Orientation);
        // A hand shot through the box marks it; a later body move through it records MovedThrough.
        if (traversable && !isHandShooting && _handPutThrough)
            SpecialFeatureUsed = SpecialFeatureType.MovedThrough;
        else if (traversable && isHandShooting)
            _handPutThrough = true;

        return traversable;
    }

    public override void Reset()
    {
        _handPutThrough = false;
        base.Reset();
    }
}
