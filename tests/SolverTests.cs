/*
 * Runs the solver on a Game made in solver mode over a level's world, and checks its solutions by
 * replaying them on a fresh game. The search plays moves on that same world, so ResetToBeggining
 * is called after each search to restore the board. The hint test writes the found directions back
 * into the world through SetSolution and the two end indexes.
 */
using System.Linq;
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.Models;
using Solver.Enumerations;
using Xunit;

/// <summary>
/// The solver plays a solver game on the level's own world, as the level editor runs it.
/// </summary>
public class SolverTests
{
    private static World Level()
    {
        return TestLevel.Build(
            "#######",
            "#....E#",
            "#.B...#",
            "#P....#",
            "#######");
    }

    /// <summary>
    /// Replays the directions on a new game of Level and reports whether the last action won. An
    /// empty list stays at NoAction and gives false.
    /// </summary>
    private static bool Wins(Direction[] directions)
    {
        var game = new Game(Level());
        var result = ActionResultType.NoAction;
        foreach (var direction in directions)
            result = game.DoAction(direction);
        return result == ActionResultType.WinningMove;
    }

    [Fact]
    public void ShortestSolutionIsNoLongerThanTheFirstAndBothWin()
    {
        var world = Level();
        var game = new Game(world, isSolverGame: true);
        var solver = new Solver.Components.Solver(game);

        var first = solver.GetFirstSolution(10);
        game.ResetToBeggining();
        var shortest = solver.GetShortestSolution(10);
        game.ResetToBeggining();

        Assert.NotNull(first);
        Assert.NotNull(shortest);
        // States includes the starting state, so comparing the counts compares the number of
        // moves.
        Assert.True(shortest.States.Count <= first.States.Count);
        Assert.True(Wins(first.GetActionSequence()));
        Assert.True(Wins(shortest.GetActionSequence()));
        // The robot is back at X 1 after the resets, so the searches left the world at its start.
        Assert.Equal(1, world.PlayerTile.X);
    }

    [Fact]
    public void UnsolvableLevelHasNoSolution()
    {
        // The wall beside P in the middle row cuts the robot off from the exit.
        var world = TestLevel.Build(
            "#######",
            "#P#.E.#",
            "#######");
        var solver = new Solver.Components.Solver(new Game(world, isSolverGame: true));

        Assert.Null(solver.GetFirstSolution(6));
    }

    [Fact]
    public void HintsRevealTheSolutionUpToTheirEndIndexes()
    {
        var world = Level();
        var solver = new Solver.Components.Solver(new Game(world, isSolverGame: true));
        var solution = solver.GetShortestSolution(10);
        var directions = solution.GetActionSequence();
        world.SetSolution(directions);
        world.FirstHintEndIndex = 0;
        world.SecondHintEndIndex = 1;

        // End index 0 gives the small hint one direction, and end index 1 gives the medium hint
        // two.
        Assert.Equal(directions.Take(1), world.GetHintDirections(UserActionType.SmallHint));
        Assert.Equal(directions.Take(2), world.GetHintDirections(UserActionType.MediumHint));
        Assert.Equal(directions, world.GetHintDirections(UserActionType.FullHint));

        int moves = solution.States.Count - 1;
        var steps = solution.GetHintSteps();
        // For example, with 6 moves, 6 × 0.33 = 1.98 rounds to 2 and 6 × 0.66 = 3.96 rounds to 4.
        Assert.Equal(UnityEngine.Mathf.RoundToInt(moves * 0.33f), steps[0]);
        Assert.Equal(UnityEngine.Mathf.RoundToInt(moves * 0.66f), steps[1]);
    }
}
