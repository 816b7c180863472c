/*
 * Holds back CollectionChanged notifications between SuspendEvents and ResumeEvents. If anything
 * changed in between, ResumeEvents raises a single Reset, so listeners see a bulk edit as one
 * refresh.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Obvevan.Core;

namespace Obvevan.Client.Controls
{
    public class ObservableCollectionEx<T> : ObservableCollection<T>, IObservableListEx<T>
    {
        private bool eventOccuredDuringSuspenssion;
        private bool eventsSuspended;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (eventsSuspended)
            {
                eventOccuredDuringSuspenssion = true;
                return;
            }
            base.OnCollectionChanged(e);
        }

        public void SuspendEvents()
        {
            eventsSuspended = true;
        }

        public void ResumeEvents()
        {
            // The flag is cleared first so that the Reset below passes through the override to
            // listeners. Suspension is not counted, so one call here ends any number of
            // SuspendEvents calls.
            eventsSuspended = false;
            if (eventOccuredDuringSuspenssion)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                eventOccuredDuringSuspenssion = false;
            }
        }
    }
}
