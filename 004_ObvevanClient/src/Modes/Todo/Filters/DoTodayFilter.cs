using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the actions marked for today, whatever their list; assigning marks an action for today.
    /// </summary>
    internal sealed class DoTodayFilter : ActionFilter
    {
        public override string GetImageUrl()
        {
            return "/Resources/Filter.DoToday.png";
        }

        public override string GetTitle()
        {
            return "FILTER_DO_TODAY".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_DO_TODAY_DESCRIPTION".Localize();
        }

        protected override bool MatchesAction(IAction action, bool includeDone)
        {
            return action.IsMarkedAsDoToday && !action.IsDeleted && (includeDone || !action.Done);
        }

        public override void Assign(IItemBase item)
        {
            var action = item as IAction;
            if (action != null)
            {
                action.DoToday = true;
                action.IsDeleted = false;
            }
        }
    }
}
