using System;
using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Todo.Sorter
{
    /// <summary>
    /// The month calendar: actions in the order of their date and start time, undated ones last.
    /// </summary>
    internal sealed class ActionCalendarSorter : IViewSorter
    {
        public string GetTitle()
        {
            return "SORTER_CALENDAR".Localize();
        }

        public IEnumerable<IItemBase> Sort(IEnumerable<IItemBase> items)
        {
            return items.OrderBy(item => ((IAction)item).ScheduledFor ?? DateTime.MaxValue)
                        .ThenBy(item => ((IAction)item).StartTime ?? TimeSpan.Zero);
        }
    }
}
