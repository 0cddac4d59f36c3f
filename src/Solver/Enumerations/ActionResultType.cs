/*
 * Solver action outcomes: none, grab, move, winning move or undetermined.
 */
namespace Solver.Enumerations
{
    public enum ActionResultType
    {
        NoAction,
        Grab,
        Move,
        WinningMove,
        Undetermined
    }
}
