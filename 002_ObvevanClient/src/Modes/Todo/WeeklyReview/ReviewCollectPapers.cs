/*
 * Defines the "Collect Papers" review page with fixed title and subtitle, showing only actions in
 * the Inbox state that are neither done nor deleted.
 */
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client;
using Obvevan.Client.Modes;
using Obvevan.Client.Modes.Todo;
using Obvevan.Addins.Sdk;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    internal sealed class ReviewCollectPapers:ReviewActions
    {
        public ReviewCollectPapers()
        {
            Title = "Collect Papers";
            Subtitle = "Collect every paper related to your goals (Identified backlog, ...)";
        }

        protected override bool FilterActions(IItemBase wa, string filterString)
        {
            var action = wa as IAction;

            // The filter string is ignored, and items that are not IAction are excluded.
            return (action != null && action.State == ActionStateType.Inbox && !action.IsDeleted && !action.Done);
        }
   }
}
