/*
 * Shows a tree of filter items whose counts, tooltips and contents follow a shared communicator
 * object, and lets dragged items be dropped onto a filter. When a communicator is attached, the
 * control subscribes to its lock, unlock and view-mode events, and both lock and unlock rebuild
 * the tree through the overridable BuildFilterList before handing the communicator to every item's
 * filter. Selection changes go to SelectedFilterChanged, and right-clicks select an item and call
 * ShowContextMenu. Drag over and drop hit-test the pointer to find the target filter, which checks
 * or performs the assignment. Subclasses supply the tree contents, the drop data type and these
 * reactions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Obvevan.Addins.Sdk;
using Obvevan.Core;

namespace Obvevan.Client.Controls
{
    /// <summary>
    /// Interaction logic for ViewFilterList.xaml
    /// </summary>
    internal partial class ViewFilterList
    {
        /// <summary>
        /// The most recently selected filter item. If the user selects an item that is not a
        /// filter, selection is moved back to this one.
        /// </summary>
        private ViewTreeViewItem lastItem;

        public ViewFilterList()
        {
            InitializeComponent();
        }

        protected void UpdateCounts()
        {
            foreach (TreeViewItem childItem in treeView1.Items) 
                UpdateCounts(childItem);

        }

        /// <summary>
        /// Works children first, then the item itself. A selected filter item shows its count
        /// together with its max count, and any other filter item shows only the max count. With no
        /// communicator, both counts are 0 and the tooltip is cleared.
        /// </summary>
        private void UpdateCounts(ItemsControl parentItem)
        {
            foreach (TreeViewItem childItem in parentItem.Items)
                UpdateCounts(childItem);

            ViewTreeViewItem viewTreeViewItem = parentItem as ViewTreeViewItem;
            if (viewTreeViewItem != null && viewTreeViewItem.Filter != null)
            {
                var maxCount = Communicator != null ? viewTreeViewItem.Filter.GetMaxCount(Communicator.Core.Items) : 0;
                if (viewTreeViewItem.IsSelected)
                {
                    var count = Communicator != null ? viewTreeViewItem.Filter.GetCount(Communicator.Core.Items) : 0;
                    viewTreeViewItem.SetCount(count, maxCount);
                }
                else 
                    viewTreeViewItem.SetCount(maxCount);

                viewTreeViewItem.ToolTip = Communicator != null ? viewTreeViewItem.Filter.GetToolTip(Communicator.Core.Items) : null;
            }
        }

        /// <summary>
        /// Detaches the handlers while the old communicator is still set, so it stops calling into
        /// this control once it is replaced.
        /// </summary>
        protected internal override void OnCommunicatorChanging()
        {
            base.OnCommunicatorChanging();
            if (Communicator != null)
            {
                Communicator.Locked -= OnUnLocked;
                Communicator.Unlocked -= OnUnLocked;
                Communicator.SelectedTodoViewModeChanged -= OnSelectedTodoViewModeChanged;
            }
        }

        protected internal override void OnCommunicatorChanged()
        {
            base.OnCommunicatorChanged();
            if (Communicator != null)
            {
                Communicator.Locked += OnUnLocked;
                Communicator.Unlocked += OnUnLocked;
                Communicator.SelectedTodoViewModeChanged += OnSelectedTodoViewModeChanged;
            }
            // Runs even when the new communicator is null, so the tree is still rebuilt and its
            // filters receive the null communicator.
            OnUnLocked();
        }

        internal void OnSelectedTodoViewModeChanged()
        {
            UpdateCounts();

        }

        /// <summary>
        /// Clearing first keeps a rebuild from duplicating items. The communicator is passed down
        /// only after BuildFilterList, because the items exist only from that point. Counts are not
        /// refreshed here.
        /// </summary>
        private void OnUnLocked()
        {
            treeView1.Items.Clear();
            
            BuildFilterList();
            
            foreach (TreeViewItem treeViewItem in treeView1.Items)
                UpdateCommunicator(treeViewItem);
        }

        protected virtual void BuildFilterList()
        {
            
        }

        /// <summary>
        /// Walks the whole subtree depth-first, setting the communicator on each filter item at any
        /// level.
        /// </summary>
        private void UpdateCommunicator(ItemsControl parent)
        {
            ViewTreeViewItem viewTreeViewItem = parent as ViewTreeViewItem;
            if (viewTreeViewItem != null)
                viewTreeViewItem.Filter.Communicator = Communicator;

            foreach (TreeViewItem treeViewItem in parent.Items)
                UpdateCommunicator(treeViewItem);
        }

        /// <summary>
        /// If a filter item is newly selected, it is reported and remembered. If a non-filter item
        /// is selected, selection returns to the last filter item, or is dropped when there has
        /// been none yet.
        /// </summary>
        protected virtual void TreeView1SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ViewTreeViewItem viewTreeViewItem = e.NewValue as ViewTreeViewItem;
            if (viewTreeViewItem != null)
            {
                SelectedFilterChanged(viewTreeViewItem.Filter);
                lastItem = viewTreeViewItem;
            }
            else if (lastItem != null)
                lastItem.IsSelected = true;
            else
            {
                TreeViewItem treeViewItem = e.NewValue as TreeViewItem;
                if (treeViewItem != null)
                    treeViewItem.IsSelected = false;
            }
        }

        protected virtual void SelectedFilterChanged(ViewFilter viewFilter)
        {
            
        }

        /// <summary>
        /// The data format key the drag handlers read. Whatever comes back for it must still cast
        /// to ExpandableItem, or the drag is ignored.
        /// </summary>
        protected virtual Type GetDropType()
        {
            return typeof (ExpandableItem);
        }

        /// <summary>
        /// Right-clicking an item selects it before its menu opens. Right-clicking empty space
        /// deselects the current item.
        /// </summary>
        private void TreeView1MouseRightButtonUp(object sender, MouseButtonEventArgs args)
        {
            TreeViewItem treeViewItem = GetTreeViewItem(args.Source as FrameworkElement);
            if (treeViewItem != null)
            {
                treeViewItem.IsSelected = true;
                ShowContextMenu(treeViewItem);
            }
            else
            {
                treeViewItem = treeView1.SelectedItem as TreeViewItem;
                if (treeViewItem != null)
                    treeViewItem.IsSelected = false;
            }
        }

        protected virtual void ShowContextMenu(TreeViewItem treeViewItem)
        {
        }



        /// <summary>
        /// Checks the element itself first, then climbs the logical Parent chain. It returns null
        /// if it reaches an element with no FrameworkElement parent before finding an item.
        /// </summary>
        private static TreeViewItem GetTreeViewItem(FrameworkElement element)
        {
            TreeViewItem treeViewItem = null;
            while (element != null)
            {
                treeViewItem = element as TreeViewItem;
                if (treeViewItem != null)
                    break;

                element = element.Parent as FrameworkElement;
            }
            return treeViewItem;
        }

        private void TreeView1DragOver(object sender, DragEventArgs e)
        {
            // The effect starts as None, so Move is shown only when the filter under the pointer
            // accepts the dragged item.
            e.Handled = true;
            e.Effects = DragDropEffects.None;
            ExpandableItem draggedItem = e.Data.GetData(GetDropType()) as ExpandableItem;
            if (draggedItem != null)
            {
                ViewTreeViewItem viewTreeViewItem = GetItemAtLocation(e.GetPosition(treeView1)) as ViewTreeViewItem;
                if (viewTreeViewItem != null && viewTreeViewItem.Filter != null && viewTreeViewItem.Filter.AssignmentPossible(draggedItem.Item))
                    e.Effects = DragDropEffects.Move;
            }
        }

        private void TreeView1Drop(object sender, DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.None;
            // The same data lookup and hit test as in drag over are repeated here, and the drop is
            // passed to the target filter's Assign.
            ExpandableItem draggedItem = e.Data.GetData(GetDropType()) as ExpandableItem;
            if (draggedItem != null)
            {
                ViewTreeViewItem viewTreeViewItem = GetItemAtLocation(e.GetPosition(treeView1)) as ViewTreeViewItem;
                if (viewTreeViewItem != null && viewTreeViewItem.Filter != null)
                    viewTreeViewItem.Filter.Assign(draggedItem.Item);
            }
        }

        private TreeViewItem GetItemAtLocation(Point location)
        {

            // VisualHit is the deepest visual under the point, such as the text inside an item, so
            // GetTreeViewItem climbs from it to the owning item.
            var result = System.Windows.Media.VisualTreeHelper.HitTest(treeView1, location);
            FrameworkElement frameworkElement = result.VisualHit as FrameworkElement;
            if (frameworkElement != null)
                return GetTreeViewItem(frameworkElement);

            return null;
        }

        private void TreeView1DragEnter(object sender, DragEventArgs e)
        {
            // Starts every drag entering the tree with no allowed effect, until drag over decides
            // otherwise.
            e.Effects = DragDropEffects.None;
        }
    }
}
