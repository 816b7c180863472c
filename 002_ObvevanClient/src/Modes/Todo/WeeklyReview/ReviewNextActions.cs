/*
 * Defines the "Next Actions" review page, which shows only actions in the DoAsap state that are
 * not done and not deleted.
 */
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client;
using Obvevan.Client.Modes;
using Obvevan.Client.Modes.Todo;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    internal sealed class ReviewNextActions:ReviewActions
    {
        public ReviewNextActions()
        {
            Title = "Next Actions";
            Subtitle = "Create/Update Projects, check if all Actions still belong and Next Actions are correctly identified";
        }

        protected override bool FilterActions(IItemBase wa, string filterString)
        {
            var action = wa as IAction;

            // Items that are not IAction are excluded and the filter string plays no part.
            return (action != null && action.State == ActionStateType.DoAsap && !action.Done && !action.IsDeleted);
        }
    }
}
