/*
 * Finds every move reachable in one step from a world snapshot by searching sequences of
 * directions depth-first. Position k of a counter array picks an entry of Direction.All for step
 * k. Each candidate sequence is replayed on the game from the snapshot. A Grab result makes the
 * sequence longer, while Move and WinningMove results are recorded and then the last direction is
 * advanced. The moves found are sorted by sequence length, and moves that end in the same snapshot
 * are reduced to one.
 */
using System.Collections.Generic;
using Assets.Scripts.Extensions;
using Assets.Scripts.GameStateScripts;
using Solver.Datatypes;
using Solver.Interfaces;

namespace Solver.Components
{
    public class MovesFinder
    {
        /// <summary>
        /// This caps the length of an action sequence and sets the size of the counter array.
        /// </summary>
        public int ActionsLimit;
        public List<Move> Moves;
        public WorldSnapshot Snapshot;

        private IPlayable _game;

        public MovesFinder(IPlayable game, int actionsLimit = 100)
        {
            _game = game;
            ActionsLimit = actionsLimit;
        }

        public Move[] FindPossibleMoves(WorldSnapshot snapshot)
        {
            // At most 1000 replays are done per call. After that the search stops early and
            // returns only the moves found so far.
            var defenceCounter = 0;
            var defenceLimit = 1000;
            var directionsNumber = Direction.All.Length;
            Snapshot = snapshot;
            Moves = new List<Move>();
            // actions[k] is the index into Direction.All for step k, and i is the deepest step
            // tried now. The search ends when i drops below 0.
            var actions = new int[ActionsLimit];
            ActionResult actionResult = null;
            var i = 0;

            while (i >= 0)
            {
                // The sequence is at its length limit, so step back one level and try that level's
                // next direction.
                if (i >= ActionsLimit)
                {
                    i--;
                    if (i >= 0)
                        actions[i]++;
                }
                else if (actions[i] >= directionsNumber)
                {
                    // Every direction at this depth has been tried. Reset the counter so the next
                    // visit starts at the first direction again, then advance the parent.
                    actions[i] = 0;
                    i--;
                    if (i >= 0)
                        actions[i]++;
                }
                else
                {
                    // The game is reset and the whole prefix 0..i is replayed each time, because
                    // earlier actions change game state. actionResult ends up holding only the
                    // result of the last action.
                    _game.SetGameState(snapshot);
                    for (var j = 0; j <= i; j++)
                    {
                        actionResult = _game.DoSolverAction(Direction.All[actions[j]]);
                    }

                    switch (actionResult.ActionResultType)
                    {
                        case Enumerations.ActionResultType.NoAction:
                            actions[i]++;
                            break;

                        case Enumerations.ActionResultType.Grab:
                            i++;
                            break;

                        case Enumerations.ActionResultType.Move:
                            Moves.Add(new Move(actionResult.MoveResult, Direction.All.GetArrayByIndexes(actions.GetRange(0, i + 1))));
                            actions[i]++;
                            break;

                        case Enumerations.ActionResultType.WinningMove:
                            Moves.Add(new Move(actionResult.MoveResult, Direction.All.GetArrayByIndexes(actions.GetRange(0, i + 1)), true));
                            actions[i]++;
                            break;
                    }

                    defenceCounter++;
                    if (defenceCounter > defenceLimit)
                    {
                        UnityEngine.Debug.Log("MoveFinder gots defense limit.");
                        break;
                    }
                }
            }

            // Sorts by action count, shortest first, so the deduplication pass below compares
            // moves in that order.
            Moves.Sort(delegate (Move a, Move b) { return a.ActionSequence.Length - b.ActionSequence.Length; });

            RemoveDuplicateMoves(Moves);

            return Moves.ToArray();
        }

        /// <summary>
        /// Moves with equal resulting snapshots are treated as duplicates. When the earlier entry
        /// has more direction changes, Swap(a, b) is applied, and then the entry at b is removed. b
        /// is decremented so the element that shifted into b is checked too.
        /// </summary>
        private void RemoveDuplicateMoves(List<Move> moves)
        {
            for (var a = 0; a < moves.Count; a++)
            {
                for (var b = a + 1; b < moves.Count; b++)
                {
                    if (moves[a].MoveSnapshot.Compare(moves[b].MoveSnapshot))
                    {
                        if (GetDirectionChangesNumber(moves[a].ActionSequence) > GetDirectionChangesNumber(moves[b].ActionSequence))
                        {
                            moves.Swap(a, b);
                        }
                        moves.Remove(moves[b]);
                        b--;
                    }
                }
            }
        }

        /// <summary>
        /// Counts neighbouring steps whose directions differ. For example, [Up, Up, Left, Up] gives
        /// 2. Sequences of length 0 or 1 give 0.
        /// </summary>
        private int GetDirectionChangesNumber(Direction[] actionSequence)
        {
            var directionChanges = 0;

            for (var i = 0; i < actionSequence.Length - 1; i++)
            {
                if (actionSequence[i] != actionSequence[i + 1])
                    directionChanges++;
            }

            return directionChanges;
        }
    }
}
