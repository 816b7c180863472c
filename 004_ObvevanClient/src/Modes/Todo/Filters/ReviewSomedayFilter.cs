/*
 * Keeps the someday list: MatchesAction picks actions in the Someday state that are neither done
 * nor deleted, and Assign moves an action into that state. AssignmentPossible accepts only actions
 * that are not done, so an assigned action passes MatchesAction.
 */
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Todo.Filters
{
    internal sealed class ReviewSomedayFilter : ActionFilter
    {
        public ReviewSomedayFilter() {}
        public override string GetImageUrl()
        {
            return "/Resources/Filter.Someday.png";
        }

        public override string GetTitle()
        {
            return Resources2.LocalizedText116();
        }

        public override string GetToolTip()
        {
            return Resources2.LocalizedText117();
        }

        protected override bool MatchesAction(IAction action, bool includeDone)
        {
            // The includeDone argument is ignored, so a done someday action never matches, even
            // when done actions are requested.
            return action.State == ActionStateType.Someday && !action.Done && !action.IsDeleted;
        }

        public override bool AssignmentPossible(IItemBase item)
        {
            var action = item as IAction;
            return action != null && !action.Done;
        }

        public override void Assign(IItemBase item)
        {
            var action = item as IAction;
            // Items that are not actions are left unchanged.
            if (action != null)
            {
                action.State = ActionStateType.Someday;
                // Clearing the project and DoToday and undeleting leaves the action only in the
                // someday list.
                action.Project = null;
                action.DoToday = false;
                action.IsDeleted = false;
            }
        }
    }
}
