using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the actions handed to someone else; assigning marks an action delegated.
    /// </summary>
    internal sealed class ReviewDelegatedFilter : ActionFilter
    {
        public override string GetImageUrl()
        {
            return "/Resources/Filter.Delegated.png";
        }

        public override string GetTitle()
        {
            return "FILTER_DELEGATED".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_DELEGATED_DESCRIPTION".Localize();
        }

        protected override bool MatchesSomedayAction(IAction action, bool includeDone)
        {
            return action.State == ActionStateType.Delegated && !action.IsDeleted && (includeDone || !action.Done);
        }

        public override void Assign(IItemBase item)
        {
            var action = item as IAction;
            if (action != null)
            {
                action.State = ActionStateType.Delegated;
                action.IsDeleted = false;
            }
        }
    }
}
