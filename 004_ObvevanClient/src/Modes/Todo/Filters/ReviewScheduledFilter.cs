using System.Collections.Generic;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Sorter;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Todo.Filters
{
    /// <summary>
    /// Lists the actions planned for a date, as a list or as a month calendar; assigning plans an
    /// action.
    /// </summary>
    internal sealed class ReviewScheduledFilter : StateFilter
    {
        public ReviewScheduledFilter()
            : base(ActionStateType.Scheduled)
        {
        }

        public override string GetImageUrl()
        {
            return "/Resources/Filter.Scheduled.png";
        }

        public override string GetTitle()
        {
            return "FILTER_SCHEDULED".Localize();
        }

        public override string GetToolTip()
        {
            return "FILTER_SCHEDULED_DESCRIPTION".Localize();
        }

        public override List<IViewSorter> InitAvailableSorters()
        {
            List<IViewSorter> sorters = base.InitAvailableSorters();
            sorters.Add(new ActionCalendarSorter());
            return sorters;
        }
    }
}
