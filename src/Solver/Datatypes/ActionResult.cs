using Solver.Enumerations;

namespace Solver.Datatypes
{
    /// <summary>
    /// Outcome of one solver action; MoveResult is null unless a move happened. ResultState, the
    /// game state after the action, stays null unless it is set after construction. The type
    /// defaults to NoAction.
    /// </summary>
    public class ActionResult
    {
        public MoveResult MoveResult;
        public WorldSnapshot ResultState;

        public ActionResult(ActionResultType actionResultType = ActionResultType.NoAction, MoveResult moveResult = null)
        {
            ActionResultType = actionResultType;
            MoveResult = moveResult;
        }

        public ActionResultType ActionResultType;

        public ActionResultType Type
        {
            get { return ActionResultType; }
            set { ActionResultType = value; }
        }
    }
}
