using System.Collections.Generic;
using System.Linq;
using Obvevan.Addins.Sdk;
using Obvevan.Core;

internal sealed class ContactViewSorter : IViewSorter
{
    public string GetTitle() => "Top Closing";

    /// <summary>
    /// Every item must be an IContact or the cast throws; required contacts sort first, then higher
    /// ratings.
    /// </summary>
    public IEnumerable<IItemBase> Sort(IEnumerable<IItemBase> items) => 
        items.OrderByDescending(item => ((IContact)item).ContactRequired).ThenByDescending(item => ((IContact)item).ContactRating);
}
