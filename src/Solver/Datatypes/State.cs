/*
 * A search node holding its snapshot, the move that produced it, and a cursor over its possible
 * moves. Children are made by pulling the next move through SetState(State).
 */
namespace Solver.Datatypes
{
    /// <summary>
    /// Solver state. Contains new WorldSnapshot and move that was causing this state.
    /// </summary>
    public class State
    {
        private Move[] _possibleMoves;
        private int _currentPossibleMovesIndex;

        public State() { }

        public WorldSnapshot StateSnapshot { get; private set; }
        public Move CurrentMove { get; private set; }

        /// <summary>
        /// _possibleMoves stays null until SetMoves is called, so SetMoves must come before this
        /// check.
        /// </summary>
        public bool NextMoveIsAvailable => _currentPossibleMovesIndex < _possibleMoves.Length;

        public void SetState(WorldSnapshot snapshot)
        {
            StateSnapshot = snapshot;
        }

        /// <summary>
        /// When the parent has no moves left, both the snapshot and the move are cleared to null.
        /// </summary>
        public void SetState(State state)
        {
            if (state.NextMoveIsAvailable)
            {
                CurrentMove = state.GetNextMove();
                StateSnapshot = CurrentMove.MoveSnapshot;
            }
            else
            {
                StateSnapshot = null;
                CurrentMove = null;
            }
        }

        /// <summary>
        /// Setting moves also resets the cursor, so a reused depth starts again from its first
        /// move.
        /// </summary>
        public void SetMoves(Move[] moves)
        {
            _currentPossibleMovesIndex = 0;
            _possibleMoves = moves;
        }

        /// <summary>
        /// Returns null once every move has been handed out, and advances the cursor otherwise.
        /// </summary>
        public Move GetNextMove()
        {
            Move move = null;
            if (_currentPossibleMovesIndex < _possibleMoves.Length)
            {
                move = _possibleMoves[_currentPossibleMovesIndex];
                _currentPossibleMovesIndex++;
            }
            return move;
        }

        public SolutionState GetSolutionState()
        {
            return new SolutionState(StateSnapshot, CurrentMove);
        }
    }
}
