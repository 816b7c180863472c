using System.Collections.Generic;
using System.Collections.Specialized;

namespace Obvevan.Core
{
    /// <summary>
    /// Represents the interface of an observable list
    /// </summary>
    
    public interface IObservableListEx<T> : IList<T>, INotifyCollectionChanged
    {
        /// <summary>
        /// suspends all collection events
        /// </summary>
        void SuspendEvents();

        /// <summary>
        /// resumes all collection events; does not fire events which occur while suspended
        /// </summary>
        void ResumeEvents();

    }
}
