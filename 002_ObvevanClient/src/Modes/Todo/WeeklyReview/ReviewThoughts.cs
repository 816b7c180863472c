/*
 * Defines the "Think, Think and Think Some More" review page. It uses the same Inbox filter as the
 * collect pages: Inbox state, not deleted, not done.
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
    internal sealed class ReviewThoughts:ReviewActions
    {
        public ReviewThoughts()
        {
            Title = "Think, Think and Think Some More";
            Subtitle = "This is your chance to create new and innovative ideas, and also to add some clarity to your life.";
        }

        protected override bool FilterActions(IItemBase wa, string filterString)
        {
            var action = wa as IAction;

            // Non-IAction items fail the cast and are excluded; the filter string has no effect on
            // the result.
            return (action != null && action.State == ActionStateType.Inbox && !action.IsDeleted && !action.Done);
        }

    }
}
