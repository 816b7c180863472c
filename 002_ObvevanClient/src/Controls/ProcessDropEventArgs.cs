/*
 * Carries the details of one drop within an observable collection: the collection, the dragged
 * item, its old and new index, and the effects the drag allows. Every value is fixed at
 * construction except Effects. A handler can set Effects to report the outcome; until then it
 * stays None.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// TItemType is limited to reference types, and the constructor does not check dataItem, so
    /// DataItem can be null.
    /// </summary>
    internal class ProcessDropEventArgs<TItemType> : EventArgs where TItemType : class
    {
        private readonly DragDropEffects allowedEffects;
        private readonly TItemType dataItem;
        private readonly ObservableCollection<TItemType> itemsSource;
        private readonly int newIndex;
        private readonly int oldIndex;
        private DragDropEffects effects;

        internal ProcessDropEventArgs(ObservableCollection<TItemType> itemsSource, TItemType dataItem, int oldIndex,
            int newIndex,
            DragDropEffects allowedEffects)
        {
            this.itemsSource = itemsSource;
            this.dataItem = dataItem;
            this.oldIndex = oldIndex;
            this.newIndex = newIndex;
            this.allowedEffects = allowedEffects;
        }

        internal ObservableCollection<TItemType> ItemsSource
        {
            get { return itemsSource; }
        }

        internal TItemType DataItem
        {
            get { return dataItem; }
        }

        internal int OldIndex
        {
            get { return oldIndex; }
        }

        internal int NewIndex
        {
            get { return newIndex; }
        }

        internal DragDropEffects AllowedEffects
        {
            get { return allowedEffects; }
        }

        internal DragDropEffects Effects
        {
            get { return effects; }
            set { effects = value; }
        }
    }
}
