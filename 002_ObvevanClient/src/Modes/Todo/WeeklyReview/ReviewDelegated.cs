/*
 * Defines the "Delegated Actions" review page, which shows only actions in the Delegated state
 * that are not done and not deleted, so finished delegations drop out.
 */
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client;
using Obvevan.Client.Modes;
using Obvevan.Client.Modes.Todo;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    internal sealed class ReviewDelegated:ReviewActions
    {
       public ReviewDelegated()
        {
            Title = "Delegated Actions";
            Subtitle = "Update all Delegated Actions when necessary (Set/Refresh Due Date, add a comment to a waiting action, ...)";
        }

        protected override bool FilterActions(IItemBase wa, string filterString)
        {
            var action = wa as IAction;

            // Items that are not IAction fail the cast and are excluded; the filter string is
            // unused.
            return (action != null && action.State == ActionStateType.Delegated && !action.Done && !action.IsDeleted);
        }
   }
}
