using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the deleted actions, done or not; assigning deletes an action, which stays in the
    /// store until it is pruned.
    /// </summary>
    internal sealed class ReviewDeletedFilter : ActionFilter
    {
        public override string GetImageUrl()
        {
            return "/Resources/Filter.Deleted.png";
        }

        public override string GetTitle()
        {
            return "FILTER_DELETED".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_DELETED_DESCRIPTION".Localize();
        }

        protected override bool MatchesAction(IAction action, bool includeDone)
        {
            return action.IsDeleted;
        }

        public override bool AssignmentPossible(IItemBase item)
        {
            return item is IAction;
        }

        public override void Assign(IItemBase item)
        {
            var action = item as IAction;
            if (action != null)
            {
                action.IsDeleted = true;
            }
        }
    }
}
