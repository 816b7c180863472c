/*
 * Defines the "Scheduled in 2 Weeks" review page, which shows undeleted Scheduled actions dated
 * after now and within the next fourteen days.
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
    internal sealed class ReviewUpcomingScheduled:ReviewActions
    {
        public ReviewUpcomingScheduled()
        {
            Title = "Scheduled in 2 Weeks";
            Subtitle = "Check if the Scheduled Actions due in the next 2 weeks need refiling";
        }

        protected override bool FilterActions(IItemBase wa, string filterString)
        {
            var action = wa as IAction;

            // Both bounds use the current time. At 09:00, an action at 08:00 today is out, and one
            // exactly 14 days later at 09:00 is in. Done is not checked.
            return (action != null && action.State == ActionStateType.Scheduled && action.ScheduledFor > DateTime.Now && action.ScheduledFor <= DateTime.Now.AddDays(14) && !action.IsDeleted);
        }
   }
}
