/*
 * A grabbed wall moves the player rather than itself. With Game.InstantAction the grab pushes the
 * player in the action direction at once; otherwise the following move is handled after the grab.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;

public class TileWall : Tile
{
    public TileWall()
    {
    }
    public override TileType Type { get { return TileType.Wall; } }

    protected override bool InternalGrab(Assets.Scripts.Models.Game game, Direction actionDirection)
    {
        if (Assets.Scripts.Models.Game.InstantAction)
        {
            return World.PlayerTile.PushToDirection(actionDirection);
        }
        return base.InternalGrab(game, actionDirection);
    }


    protected override bool InternalPostGrab(Assets.Scripts.Models.Game game, Direction actionDirection)
    {
        bool actionResult = false;
        // Moving opposite to the grabbed direction pushes the player that way and releases. Moving
        // toward it just releases and counts as success. Any other direction returns false and
        // keeps the grab.
        if (ReferenceEquals(actionDirection, GrabbedDirection.Opposite))
        {
            actionResult = World.PlayerTile.PushToDirection(actionDirection);
            game.ReleaseTile(true);
        }
        else if (ReferenceEquals(actionDirection, GrabbedDirection))
        {
            game.ReleaseTile(true);
            actionResult = true;
        }

        return actionResult;
    }

}
