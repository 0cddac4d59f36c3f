/*
 * An immutable pair: a snapshot and the move that produced it.
 */
using Assets.Scripts.GameState;

namespace Solver.Datatypes
{
    public class SolutionState
    {
        public SolutionState(WorldSnapshot stateSnapshot, Move currentMove)
        {
            StateSnapshot = stateSnapshot;
            CurrentMove = currentMove;
        }

        public readonly WorldSnapshot StateSnapshot;
        public readonly Move CurrentMove;
    }
}
