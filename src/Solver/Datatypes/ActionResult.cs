using Solver.Enumerations;

namespace Solver.Datatypes
{
    /// <summary>
    /// Outcome of one solver action; MoveResult is null unless a move happened.
    /// </summary>
    public class ActionResult
    {
        public MoveResult MoveResult;

        public ActionResult(ActionResultType actionResultType, MoveResult moveResult = null)
        {
            ActionResultType = actionResultType;
            MoveResult = moveResult;
        }

        public ActionResultType ActionResultType;
    }
}
