using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Todo.Sorter
{
    /// <summary>
    /// The list in the user's own order, the one dragging an action in the list changes.
    /// </summary>
    internal sealed class ActionListSorter : IViewSorter
    {
        public string GetTitle()
        {
            return "SORTER_LIST".Localize();
        }

        public IEnumerable<IItemBase> Sort(IEnumerable<IItemBase> items)
        {
            return items.OrderBy(item => ((IAction)item).CustomSortId);
        }
    }
}
