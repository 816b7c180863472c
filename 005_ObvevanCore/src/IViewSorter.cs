#region

using System.Collections.Generic;
using Obvevan.Addins.Sdk;

#endregion

namespace Obvevan.Core
{
    /// <summary>
    /// Interface to sort items in the view filter.
    /// </summary>
    
    public interface IViewSorter
    {
        string GetTitle();

        /// <summary>
        /// Returns the items in this sorter's order; GetTitle gives the name shown for it.
        /// </summary>
        IEnumerable<IItemBase> Sort(IEnumerable<IItemBase> items);

    }
}
