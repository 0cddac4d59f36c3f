/*
 * Tank box that slides only along its orientation, and only when it was grabbed along that axis;
 * after a perpendicular grab, the opposite action pulls the player instead. Example: a Horizontal
 * tank grabbed Right moves Left on a Left action, while one grabbed Up pulls the player Down and
 * ignores Left.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;

public class TileTankBox : Tile
{

    public TileTankBox()
    {

    }

    public override TileType Type
    {
        get { return TileType.TankBox; }
    }

    protected override bool InternalPostGrab(Game game, Direction actionDirection)
    {
        var success = false;
        if (Orientation == actionDirection.Orientation && GrabbedDirection.Orientation == Orientation)
        {
            game.ReleaseTile();

            success = PushToDirection(actionDirection);
            if (success)
            SpecialFeatureUsed = SpecialFeatureType.TankMoved;
        }
        else
        {
            if (actionDirection == GrabbedDirection.Opposite)
            {
                success = World.PlayerTile.PushToDirection(actionDirection);
                game.ReleaseTile();
                if (success)
                SpecialFeatureUsed = SpecialFeatureType.PulledTo;
            }
        }
        return success;
    }
}
