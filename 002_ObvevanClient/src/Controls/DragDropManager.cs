using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Lets the entries of a list be dragged: pressing the left button on an entry and moving the
    /// mouse past the system's drag distance starts a move of that entry. The drop targets (the
    /// list itself to reorder, the filter tree to assign) read the data as TItem, or as the
    /// entry's own type.
    /// </summary>
    internal class DragDropManager<TItemsControl, TItem>
        where TItemsControl : ItemsControl
        where TItem : class
    {
        private readonly TItemsControl itemsControl;
        private TItem dragItem;
        private Point dragStart;

        internal DragDropManager(TItemsControl itemsControl)
        {
            this.itemsControl = itemsControl;
            itemsControl.PreviewMouseLeftButtonDown += this.OnPreviewMouseLeftButtonDown;
            itemsControl.PreviewMouseMove += this.OnPreviewMouseMove;
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.dragItem = this.FindItem(e.OriginalSource as DependencyObject);
            this.dragStart = e.GetPosition(this.itemsControl);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (this.dragItem == null || e.LeftButton != MouseButtonState.Pressed)
            {
                this.dragItem = null;
                return;
            }

            if (!Calendar.Utilities.IsMovementBigEnough(this.dragStart, e.GetPosition(this.itemsControl)))
            {
                return;
            }

            TItem item = this.dragItem;
            this.dragItem = null;
            DataObject data = new DataObject(typeof(TItem), item);
            data.SetData(item.GetType(), item);
            DragDrop.DoDragDrop(this.itemsControl, data, DragDropEffects.Move);
        }

        /// <summary>
        /// The entry that holds the element the mouse was pressed on; null outside any entry.
        /// </summary>
        private TItem FindItem(DependencyObject element)
        {
            while (element != null && !(element is TItem) && element != this.itemsControl)
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }

            return element as TItem;
        }
    }
}
