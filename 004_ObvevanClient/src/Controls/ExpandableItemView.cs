/*
 * A WPF user control that holds one item and wraps each change of it in overridable hooks. Dispose
 * runs the overridable Dispose(true) and then clears the item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Controls
{
    public class ExpandableItemView : UserControl, IDisposable{
        IItemBase item;

        public ExpandableItemView()
        {
        }

        ~ExpandableItemView()
        {
            // Only Dispose(false) runs here, so Item is not cleared and the change hooks do not
            // fire.
            Dispose(false);
        }

        internal virtual void SetTimerTick(int value)
        {
        }

        public IItemBase Item {
            get { return item; }
            set {
                // The hook runs before assignment, so overrides still see the old item.
                OnItemChanging();
                item = value;
                OnItemChanged();
            }
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            this.Dispose(true);
            // Clearing Item fires both change hooks after Dispose(true) has already run.
            this.Item = null;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        protected virtual void OnItemChanged()
        {
        }

        protected virtual void OnItemChanging()
        {
        }
    }
}
