/*
 * Plays a small level in a Game, then walks back with UndoMove and ResetGame, checking tile
 * positions and the undo event. SnapshotCountChanged passes a flag on each change to the snapshot
 * stack, and undoEmpty records the flags in order.
 */
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using UnityEngine;
using Xunit;

/// <summary>
/// Undo and reset go back through the snapshots the game takes after each move.
/// </summary>
public class SnapshotTests
{
    [Fact]
    public void UndoStepsBackOneMoveAndResetGoesBackToTheStart()
    {
        var world = TestLevel.Build(
            "#######",
            "#.....#",
            "#P..B.#",
            "#######");
        var game = new Game(world);
        var box = world.Tiles[4, 1];
        var undoEmpty = new System.Collections.Generic.List<bool>();
        // Two moves and two undos record false, false, false, true, with true once nothing is left
        // to undo. The third undo adds no value.
        game.SnapshotManager.SnapshotCountChanged += undoEmpty.Add;

        game.DoAction(Direction.Right);
        game.DoAction(Direction.Left);   // box to (2,1)
        game.DoAction(Direction.Up);
        game.DoAction(Direction.Up);     // robot up to (1,2)
        // The four actions count as two steps.
        Assert.Equal(2, game.StepsCount());

        game.UndoMove();
        Assert.Equal(new Vector2(1, 1), TestLevel.At(world.PlayerTile));
        Assert.Equal(new Vector2(2, 1), TestLevel.At(box));
        Assert.Same(world.PlayerTile, world.Tiles[1, 1]);
        // Undo also empties (1,2), the cell the robot had moved to, instead of leaving a second
        // robot tile there.
        Assert.Null(world.Tiles[1, 2]);

        game.UndoMove();
        Assert.Equal(new Vector2(4, 1), TestLevel.At(box));
        Assert.Same(box, world.Tiles[4, 1]);
        Assert.Equal(new[] { false, false, false, true }, undoEmpty.ToArray());

        // With nothing left to undo, undo changes nothing.
        game.UndoMove();
        Assert.Equal(new Vector2(4, 1), TestLevel.At(box));

        game.DoAction(Direction.Right);
        game.DoAction(Direction.Right);  // robot to (3,1)
        game.ResetGame();
        Assert.Equal(new Vector2(1, 1), TestLevel.At(world.PlayerTile));
        Assert.Equal(0, game.StepsCount());
        Assert.False(game.TileIsGrabbed);
    }
}
