using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;

namespace Obvevan.Client.Modes.Todo.Sorter
{
    /// <summary>
    /// The templates in the order of their titles.
    /// </summary>
    internal sealed class TemplatesSorter : IViewSorter
    {
        public string GetTitle()
        {
            return "SORTER_LIST".Localize();
        }

        public IEnumerable<IItemBase> Sort(IEnumerable<IItemBase> items)
        {
            return items.OrderBy(item => ((IActionTemplate)item).Title);
        }
    }
}
