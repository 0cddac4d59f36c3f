/*
 * Box that answers the second phase of a grab. Repeating the grabbed direction slides the box that
 * way, and the opposite direction slides the player instead. Any other direction does nothing and
 * leaves the tile held.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;

public class TileBox : Tile
{
    public TileBox()
    {
    }

    public override TileType Type
    {
        get { return TileType.Box; }
    }


    protected override bool InternalPostGrab(Game game, Direction actionDirection)
    {
        var success = false;

        if (actionDirection == GrabbedDirection.Opposite)
        {
            // TilePlayer.PushToDirection may replace this direction with one taken from the
            // player's first hand node.
            success = World.PlayerTile.PushToDirection(actionDirection);
            if (success)
            SpecialFeatureUsed = SpecialFeatureType.PulledTo;
            game.ReleaseTile();
        }

        else
            if (actionDirection == GrabbedDirection)
            {
                success = PushToDirection(actionDirection);
                if (success)
                    SpecialFeatureUsed = SpecialFeatureType.PulledByPlayer;

                game.ReleaseTile();
            }

        return success;
    }
}
