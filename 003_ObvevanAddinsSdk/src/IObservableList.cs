/*
 * An IList<T> that declares events for items being added, added, removed, changing and changed, a
 * switch for change events, and AddRange; ItemAdding returns a bool.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Obvevan.Addins.Sdk
{
    public interface IObservableList<T> : IList<T>
    {
        bool IsChangeEventsEnabled { get; set; }
        event CancelEventHandler<T> ItemAdding;
        event NotifyEventHandler<T> ItemAdded;
        event NotifyEventHandler<T> ItemRemoved;
        event NotifyEventHandler<T,ItemChangeArgs> ItemChanging;
        event NotifyEventHandler<T, ItemChangeArgs> ItemChanged;
        void AddRange(IEnumerable<T> items);
    }
}
