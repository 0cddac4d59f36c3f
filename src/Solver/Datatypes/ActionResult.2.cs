using Solver.Enumerations;

namespace Solver.Datatypes
{
    public class ActionResult
    {
        public GameState ResultState;
        public ActionResultType Type;

        /// <summary>
        /// ResultState stays null unless it is set after construction. The type defaults to
        /// NoAction.
        /// </summary>
        public ActionResult(ActionResultType resultType = ActionResultType.NoAction)
        {
            Type = resultType;
        }
    }
}
