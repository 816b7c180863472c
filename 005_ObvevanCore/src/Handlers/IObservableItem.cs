/*
 * Declares an item with changing and changed property events, each passing an ItemChangeArgs, plus
 * a settable IsChangeEventsEnabled flag.
 */
using Obvevan.Addins.Sdk;

namespace Obvevan.Core.Handlers
{
    
    public interface IObservableItem
    {
        event NotifyEventHandler<object, ItemChangeArgs> PropertyChanging;

        event NotifyEventHandler<object, ItemChangeArgs> PropertyChanged;

        bool IsChangeEventsEnabled{get;set;}
    }
}
