/*
 * Defines the "Done Actions" review page, which shows every done, undeleted action whatever its
 * state.
 */
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client;
using Obvevan.Client.Modes;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    internal sealed class ReviewDoneActions:ReviewActions
    {
        public ReviewDoneActions()
        {
            Title = "Done Actions";
            Subtitle = "Archive Done Actions (old archived actions will remain part of Obvevan, but will be found in the House Of Records mode meant for archived items)";
         }

        protected override bool FilterActions(IItemBase wa, string filterString)
        {
            var action = wa as IAction;

            // State is not checked, so done Inbox, Scheduled and Delegated actions all appear
            // here; the filter string is unused.
            return (action != null && action.Done &&!action.IsDeleted);
        }
   }
}
