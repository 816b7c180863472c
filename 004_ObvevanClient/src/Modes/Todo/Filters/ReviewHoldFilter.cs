using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the actions put on hold; assigning puts an action on hold.
    /// </summary>
    internal sealed class ReviewHoldFilter : ActionFilter
    {
        public override string GetImageUrl()
        {
            return "/Resources/Filter.Hold.png";
        }

        public override string GetTitle()
        {
            return "FILTER_HOLD".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_HOLD_DESCRIPTION".Localize();
        }

        protected override bool MatchesSomedayAction(IAction action, bool includeDone)
        {
            return action.State == ActionStateType.Hold && !action.IsDeleted && (includeDone || !action.Done);
        }

        public override void Assign(IItemBase item)
        {
            var action = item as IAction;
            if (action != null)
            {
                action.State = ActionStateType.Hold;
                action.IsDeleted = false;
            }
        }
    }
}
