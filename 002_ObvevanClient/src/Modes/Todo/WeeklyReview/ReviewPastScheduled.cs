/*
 * Defines the "Scheduled in Past" review page, which shows undeleted Scheduled actions whose date
 * falls in roughly the last two weeks before today.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client;
using Obvevan.Client.Modes;
using Obvevan.Client.Modes.Todo;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    internal sealed class ReviewPastScheduled:ReviewActions
    {
        public ReviewPastScheduled()
        {
            Title = "Scheduled in Past";
            Subtitle = "Look at the Scheduled Actions, and identified what wasn't done";
        }

        protected override bool FilterActions(IItemBase wa, string filterString)
        {
            var action = wa as IAction;

            // The upper bound is midnight today, so anything scheduled today is out. The lower
            // bound keeps the current time: at 15:00, an action set 14 days earlier at 10:00 is
            // out, one at 16:00 is in. Done is not checked.
            return (action != null && action.State == ActionStateType.Scheduled && action.ScheduledFor < DateTime.Today && action.ScheduledFor >= DateTime.Now.AddDays(-14) && !action.IsDeleted);
        }
 }
}
