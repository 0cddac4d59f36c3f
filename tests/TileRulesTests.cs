/*
 * Checks the move rules of each tile type by building small grids with TestLevel.Build, wrapping
 * each grid in a Game and feeding Game.DoAction a sequence of directions, the way swipes reach it.
 * In most tests the first direction toward a tile sends out the arm, and the second moves either
 * the grabbed tile or the robot. The tests assert the returned ActionResultType and the cells the
 * tiles end in. Coordinates are (x, y) with y = 0 on the last string, so Direction.Down lowers y,
 * and each test owns its own World and Game.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using Solver.Enumerations;
using UnityEngine;
using Xunit;

/// <summary>
/// Moving and grabbing with each tile type, through the game model as GameController drives it.
/// </summary>
public class TileRulesTests
{
    /// <summary>
    /// Reads World.Tiles directly, indexed [x, y]; an empty cell reads as null, as the first test
    /// shows for the cell the box left.
    /// </summary>
    private static Tile TileAt(World world, int x, int y)
    {
        return world.Tiles[x, y];
    }

    [Fact]
    public void BoxIsPulledToThePlayerAlongItsGrabbedSide()
    {
        var world = TestLevel.Build(
            "#######",
            "#P..B.#",
            "#######");
        var game = new Game(world);
        // The box starts at (4, 1) with the robot at (1, 1); after the grab, a Left swipe should
        // land it at (2, 1), the cell next to the robot, two cells from where it began.
        var box = TileAt(world, 4, 1);

        Assert.Equal(ActionResultType.Grab, game.DoAction(Direction.Right));
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Left));

        Assert.Equal(new Vector2(2, 1), TestLevel.At(box));
        Assert.Equal(new Vector2(1, 1), TestLevel.At(world.PlayerTile));
        // The Tiles grid must follow the tile's own X and Y: the same object sits at the new cell,
        // and its old cell is null.
        Assert.Same(box, TileAt(world, 2, 1));
        Assert.Null(TileAt(world, 4, 1));
    }

    [Fact]
    public void PlayerPullsItselfToAGrabbedBoxOrWall()
    {
        var world = TestLevel.Build(
            "#######",
            "#P..B.#",
            "#.....#",
            "#######");
        var game = new Game(world);

        // The first Right grabs the box at (4, 2); the second moves the robot, not the box, from
        // (1, 2) to (3, 2), the cell beside it.
        game.DoAction(Direction.Right);
        game.DoAction(Direction.Right);

        Assert.Equal(new Vector2(3, 2), TestLevel.At(world.PlayerTile));
        Assert.Equal(new Vector2(4, 2), TestLevel.At(TileAt(world, 4, 2)));

        // Nothing above but the border wall: the arm takes the wall and the robot pulls itself up
        // to it.
        Assert.Equal(ActionResultType.Grab, game.DoAction(Direction.Down));
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Down));
        Assert.Equal(new Vector2(3, 1), TestLevel.At(world.PlayerTile));
    }

    [Fact]
    public void ASwipeAcrossAHeldBoxMovesNothing()
    {
        var world = TestLevel.Build(
            "#######",
            "#.....#",
            "#P..B.#",
            "#######");
        var game = new Game(world);
        var box = TileAt(world, 4, 1);

        game.DoAction(Direction.Right);
        // After the grab to the right, Up crosses the arm's line, so the result is NoAction and
        // both tiles keep their cells.
        Assert.Equal(ActionResultType.NoAction, game.DoAction(Direction.Up));
        Assert.Equal(new Vector2(4, 1), TestLevel.At(box));
        Assert.Equal(new Vector2(1, 1), TestLevel.At(world.PlayerTile));
    }

    [Fact]
    public void OneWayBoxLetsTheRobotThroughOnlyAlongItsOrientation()
    {
        var world = TestLevel.Build(
            "#######",
            "#P.O..#",
            "#..o..#",
            "#######");
        var game = new Game(world);

        // The robot at (1, 2) passes the horizontal one-way box at (3, 2) and stops at (5, 2),
        // next to the right border wall.
        game.DoAction(Direction.Right);
        game.DoAction(Direction.Right);
        Assert.Equal(new Vector2(5, 2), TestLevel.At(world.PlayerTile));

        // Across its orientation the one-way box stops the arm and is grabbed like a box.
        var vertical = TileAt(world, 3, 1);
        game.DoAction(Direction.Down);
        game.DoAction(Direction.Down);
        Assert.Equal(new Vector2(5, 1), TestLevel.At(world.PlayerTile));
        Assert.Equal(ActionResultType.Grab, game.DoAction(Direction.Left));
        game.DoAction(Direction.Left);
        // The second Left pulls the robot to (4, 1), beside the vertical box, which stays at (3,
        // 1).
        Assert.Equal(new Vector2(4, 1), TestLevel.At(world.PlayerTile));
        Assert.Equal(new Vector2(3, 1), TestLevel.At(vertical));
    }

    [Fact]
    public void AHandShotDownThroughAOneWayBoxCountsTheRobotsPassage()
    {
        var world = TestLevel.Build(
            "#####",
            "#P..#",
            "#o..#",
            "#...#",
            "#####");
        var game = new Game(world);
        var oneWay = TileAt(world, 1, 2);

        // The robot at (1, 3) sends its arm down past the vertical one-way box at (1, 2); the move
        // takes it through that box's cell to (1, 1), and the box records the passage.
        Assert.Equal(ActionResultType.Grab, game.DoAction(Direction.Down));
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Down));
        Assert.Equal(new Vector2(1, 1), TestLevel.At(world.PlayerTile));
        Assert.Equal(SpecialFeatureType.MovedThrough, oneWay.SpecialFeatureUsed);
    }

    [Fact]
    public void TankDrivesItselfAlongItsAxisButOnlyPullsTheRobotAcrossIt()
    {
        var world = TestLevel.Build(
            "#######",
            "#P.T..#",
            "#..t..#",
            "#######");
        var game = new Game(world);
        var tank = TileAt(world, 3, 2);

        // After the grab, a second Right moves the horizontal tank two cells along its axis to (5,
        // 2), and the robot stays at (1, 2).
        game.DoAction(Direction.Right);
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Right));
        Assert.Equal(new Vector2(5, 2), TestLevel.At(tank));
        Assert.Equal(new Vector2(1, 2), TestLevel.At(world.PlayerTile));

        var verticalTank = TileAt(world, 3, 1);
        // Down, Down takes the robot to (1, 1); the Right pair then grabs the vertical tank at (3,
        // 1) and, crossing its axis, pulls the robot to (2, 1) instead.
        game.DoAction(Direction.Down);
        game.DoAction(Direction.Down);
        game.DoAction(Direction.Right);
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Right));
        Assert.Equal(new Vector2(2, 1), TestLevel.At(world.PlayerTile));
        Assert.Equal(new Vector2(3, 1), TestLevel.At(verticalTank));
    }

    [Fact]
    public void TaxiCarriesTheRobotWithIt()
    {
        var world = TestLevel.Build(
            "#######",
            "#.....#",
            "#.....#",
            "#P.X..#",
            "#######");
        var game = new Game(world);
        var taxi = TileAt(world, 3, 1);

        game.DoAction(Direction.Right);
        // Up, across the grab direction, still returns Move: the taxi rises from (3, 1) to (3, 3)
        // under the top wall, and the robot rises to the same row and keeps its grip.
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Up));

        Assert.Equal(new Vector2(3, 3), TestLevel.At(taxi));
        Assert.Equal(new Vector2(1, 3), TestLevel.At(world.PlayerTile));
        Assert.True(game.TileIsGrabbed);
    }

    [Fact]
    public void MagneticBoxMovesTheBoxesStuckToIt()
    {
        var world = TestLevel.Build(
            "#######",
            "#...B.#",
            "#P..M.#",
            "#######");
        var game = new Game(world);
        var magnet = TileAt(world, 4, 1);
        var box = TileAt(world, 4, 2);

        // Pulling Left moves the magnetic box two cells, from (4, 1) to (2, 1), and the box stuck
        // on top of it moves the same two cells, to (2, 2).
        game.DoAction(Direction.Right);
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Left));

        Assert.Equal(new Vector2(2, 1), TestLevel.At(magnet));
        Assert.Equal(new Vector2(2, 2), TestLevel.At(box));
    }

    [Fact]
    public void AFloatingRobotIsNotPulledAlongWithAMagneticGroup()
    {
        var world = TestLevel.Build(
            "#######",
            "#.BBB.#",
            "#.P.M.#",
            "#######");
        var game = new Game(world);
        // Set before any action, so the robot at (2, 1), under the box at (2, 2), is floating for
        // the whole test.
        world.PlayerTile.IsFloating = true;

        game.DoAction(Direction.Right);
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Left));
        // The magnet stops at (3, 1), next to the robot, and the robot keeps its cell.
        Assert.Equal(new Vector2(2, 1), TestLevel.At(world.PlayerTile));
        Assert.Equal(TileType.MagneticBox, TileAt(world, 3, 1).Type);
        Assert.Same(world.PlayerTile, TileAt(world, 2, 1));
    }

    [Fact]
    public void TilesMoveUpToAnOpenEdgeOfTheGrid()
    {
        var world = TestLevel.Build(
            "#######",
            "#.....B",
            "#......",
            "#.....P",
            "#######");
        // Build leaves the walled rectangle's border wall at (6, 2) in place despite the '.', so
        // it is removed here, opening the column between the box at (6, 3) and the robot at (6,
        // 1).
        world.RemoveTile(TileAt(world, 6, 2));
        var game = new Game(world);
        var box = TileAt(world, 6, 3);

        // Into the last column: the box is pulled down beside the robot.
        game.DoAction(Direction.Up);
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Down));
        Assert.Same(box, TileAt(world, 6, 2));

        // At the open edge, nothing lies beyond: the robot stays where it is.
        Assert.False(world.PlayerTile.PushToDirection(Direction.Right));
        Assert.Same(world.PlayerTile, TileAt(world, 6, 1));

        // The taxi carries the robot up to the open top row.
        world = TestLevel.Build(
            "#######",
            "#.....#",
            "#P.X..#",
            "#######");
        // Removes the top border wall over x = 1 to 3, so the taxi and the robot can rise into y =
        // 3, the grid's last row.
        for (var x = 1; x <= 3; x++) world.RemoveTile(TileAt(world, x, 3));
        game = new Game(world);
        game.DoAction(Direction.Right);
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Up));
        Assert.Equal(new Vector2(1, 3), TestLevel.At(world.PlayerTile));
        Assert.Equal(TileType.TaxiBox, TileAt(world, 3, 3).Type);

        // A magnetic group open to the edge on one side is pulled as far as the robot allows.
        world = TestLevel.Build("#######", "#...B.#", "#P..M.#", "#######");
        // Opens the left border at (0, 2); the magnet still stops at (2, 1), because the robot at
        // (1, 1) is in its way.
        world.RemoveTile(TileAt(world, 0, 2));
        game = new Game(world);
        game.DoAction(Direction.Right);
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Left));
        Assert.Equal(TileType.MagneticBox, TileAt(world, 2, 1).Type);
    }

    [Fact]
    public void HandBreakerRelaysTheArmInANewDirection()
    {
        var world = TestLevel.Build(
            "#######",
            "#...B.#",
            "#.....#",
            "#P..H.#",
            "#######");
        var game = new Game(world);
        var box = TileAt(world, 4, 3);

        // The first Right reaches the hand breaker at (4, 1); Up then relays the arm from it to
        // the box at (4, 3) and reports Grab.
        game.DoAction(Direction.Right);
        Assert.Equal(ActionResultType.Grab, game.DoAction(Direction.Up));
        // Down pulls the box one cell to (4, 2), against the hand breaker, while the robot stays
        // at (1, 1).
        Assert.Equal(ActionResultType.Move, game.DoAction(Direction.Down));

        Assert.Equal(new Vector2(4, 2), TestLevel.At(box));
        Assert.Equal(new Vector2(1, 1), TestLevel.At(world.PlayerTile));
    }

    [Fact]
    public void ReachingTheExitWinsTheLevel()
    {
        // The '#' at (4, 1) is inside the border, so Build places it, leaving a wall behind the
        // exit at (3, 1).
        var world = TestLevel.Build(
            "######",
            "#P.E##",
            "######");
        var game = new Game(world);
        var finished = false;
        // The flag is read right after the winning DoAction, so GameFinished has to be raised
        // during that call.
        game.GameFinished += () => finished = true;

        game.DoAction(Direction.Right);
        Assert.Equal(ActionResultType.WinningMove, game.DoAction(Direction.Right));
        Assert.True(finished);
    }
}
