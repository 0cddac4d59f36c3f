/*
 * Searches for puzzle solutions depth-first over a fixed-size State array. Index 0 holds the
 * starting snapshot, and each deeper index takes the next unused move from its parent. Moves at
 * each depth come from a shared MovesFinder. A branch is pruned when its snapshot repeats one on
 * the current path. The three public searches differ only in what they do on a winning move:
 * collect every solution, shrink the depth limit to find shorter ones, or stop at the first.
 */
using System.Collections.Generic;
using Solver.Datatypes;
using Solver.Interfaces;

namespace Solver.Components
{
    public class Solver
    {
        private IPlayable _game;
        private MovesFinder _movesFinder;
        /// <summary>
        /// Replaced on each search call. After a search it holds the last path explored, with
        /// States[0] as the starting position.
        /// </summary>
        public State[] States = null;

        public Solver(IPlayable game)
        {
            _game = game;
            // The finder drives the same game instance and resets it for each replay, so after a
            // search the game is left in whatever state the last replay produced.
            _movesFinder = new MovesFinder(_game);
        }

        /// <summary>
        /// numberOfSteps is the array size, so a solution has at most numberOfSteps - 1 moves. The
        /// value must be at least 1 because States[0] is always written.
        /// </summary>
        public Solution[] GetAllSolutions(int numberOfSteps)
        {
            var solutions = new List<Solution>();

            States = new State[numberOfSteps];
            for (var i = 0; i < States.Length; i++)
            {
                States[i] = new State();
            }

            var gameSnapshot = _game.GetSnapshot();
            States[0].SetState(gameSnapshot);
            States[0].SetMoves(_movesFinder.FindPossibleMoves(States[0].StateSnapshot));

            var n = 1;
            while (n > 0)
            {
                // With numberOfSteps 3, depths 1 and 2 are explored, and reaching n = 3 or running
                // out of moves in the parent sends the search back one level.
                if (n > numberOfSteps - 1 || !States[n - 1].NextMoveIsAvailable)
                {
                    n--; //backtrack
                }
                else //trying new state
                {
                    // This takes the parent's next move and advances the parent's index, so a
                    // later return to this depth tries the next sibling.
                    States[n].SetState(States[n - 1]);

                    // continue leaves n unchanged, so the next pass takes the parent's next
                    // sibling in place of this repeated state.
                    if (IsInLoop(States, n))
                        continue;

                    // A winning state is recorded but not expanded further. The next pass moves on
                    // to its siblings.
                    if (States[n].CurrentMove.IsWinning)
                    {
                        var solutionStates = new List<SolutionState>();
                        for (var i = 0; i <= n; i++)
                        {
                            solutionStates.Add(States[i].GetSolutionState());
                        }
                        // The States[0] entry has a null CurrentMove, because only its snapshot
                        // was ever set.
                        solutions.Add(new Solution(solutionStates));
                    }
                    else
                    {
                        States[n].SetMoves(_movesFinder.FindPossibleMoves(States[n].StateSnapshot));
                        n++;
                    }
                }
            }
            return solutions.ToArray();
        }

        /// <summary>
        /// This returns the solution with the fewest moves (depth), not the fewest direction steps.
        /// It returns null when no win fits within numberOfSteps - 1 moves.
        /// </summary>
        public Solution GetShortestSolution(int numberOfSteps)
        {
            var moveCounterLimit = numberOfSteps;
            Solution shortestSolution = null;

            States = new State[numberOfSteps];
            for (var i = 0; i < States.Length; i++)
            {
                States[i] = new State();
            }

            var gameSnapshot = _game.GetSnapshot();
            States[0].SetState(gameSnapshot);
            States[0].SetMoves(_movesFinder.FindPossibleMoves(States[0].StateSnapshot));

            var n = 1;
            while (n > 0)
            {
                if (n > moveCounterLimit - 1 || !States[n - 1].NextMoveIsAvailable)
                {
                    n--; //backtrack
                }
                else //trying new state
                {
                    States[n].SetState(States[n - 1]);

                    if (IsInLoop(States, n))
                        continue;

                    if (States[n].CurrentMove.IsWinning)
                    {
                        var solutionStates = new List<SolutionState>();
                        for (var i = 0; i <= n; i++)
                        {
                            solutionStates.Add(States[i].GetSolutionState());
                        }
                        shortestSolution = new Solution(solutionStates);
                        // With a win at n = 4, the limit becomes 4 and depth 4 can no longer be
                        // entered, so only strictly shorter solutions can replace this one.
                        moveCounterLimit = n;
                        // Siblings of the winning move at this depth are skipped, since they could
                        // only tie its length.
                        n--; // backtrack and search for other smaller solutions
                    }
                    else
                    {
                        States[n].SetMoves(_movesFinder.FindPossibleMoves(States[n].StateSnapshot));
                        n++;
                    }
                }
            }
            return shortestSolution;
        }

        /// <summary>
        /// Returns the first win in depth-first order. Moves at each level are tried shortest
        /// sequence first, but the result is not guaranteed to be the shortest solution. It returns
        /// null if there is none.
        /// </summary>
        public Solution GetFirstSolution(int numberOfSteps)
        {
            Solution solution = null;

            States = new State[numberOfSteps];
            for (var i = 0; i < States.Length; i++)
            {
                States[i] = new State();
            }

            var gameSnapshot = _game.GetSnapshot();
            States[0].SetState(gameSnapshot);
            States[0].SetMoves(_movesFinder.FindPossibleMoves(States[0].StateSnapshot));

            var n = 1;
            while (n > 0)
            {
                if (n > numberOfSteps - 1 || !States[n - 1].NextMoveIsAvailable)
                {
                    n--; //backtrack
                }
                else //trying new state
                {
                    States[n].SetState(States[n - 1]);

                    if (IsInLoop(States, n))
                        continue;

                    if (States[n].CurrentMove.IsWinning)
                    {
                        var solutionStates = new List<SolutionState>();
                        for (var i = 0; i <= n; i++)
                        {
                            solutionStates.Add(States[i].GetSolutionState());
                        }
                        solution = new Solution(solutionStates);
                        // The break keeps the winning path in States.
                        break;
                    }

                    States[n].SetMoves(_movesFinder.FindPossibleMoves(States[n].StateSnapshot));
                    n++;
                }
            }
            return solution;
        }

        /// <summary>
        /// Compares only against ancestors on the current path, indices comparedStateIndex-1 down
        /// to 0, so the same snapshot reached through another branch is still explored.
        /// </summary>
        private bool IsInLoop(State[] states, int comparedStateIndex)
        {
            for (var i = comparedStateIndex - 1; i >= 0; i--)
            {
                if (states[comparedStateIndex].StateSnapshot.Compare(states[i].StateSnapshot))
                    return true;
            }
            return false;
        }
    }
}
