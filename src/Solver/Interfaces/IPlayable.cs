using Assets.Scripts.GameStateScripts;
using Solver.Datatypes;

namespace Solver.Interfaces
{
    /// <summary>
    /// A caller advances one step per DoSolverAction. GetSnapshot and SetGameState let it return to
    /// a stored state after trying a direction, and ResetToBeggining restores the start.
    /// </summary>
    public interface IPlayable
    {
        /// <summary>
        /// Calls to the game state logic to calculate one step state transition.
        /// Returns a new ActionResult class instance describing the resulting action and a new game state.
        /// </summary>
        /// <param name="direction">Direction of the action.</param>
        ActionResult DoSolverAction(Direction direction);

        /// <summary>
        /// Returns a snapshot of the current game state possible to store in the generator.
        /// </summary>
        WorldSnapshot GetSnapshot();

        /// <summary>
        /// Stores a previously stored snapshot in the game object.
        /// </summary>
        /// <param name="snapshot">Game state snapshot.</param>
        void SetGameState(WorldSnapshot snapshot);

        /// <summary>
        /// Resets current game state to the original one.
        /// </summary>
        void ResetToBeggining();
    }
}
