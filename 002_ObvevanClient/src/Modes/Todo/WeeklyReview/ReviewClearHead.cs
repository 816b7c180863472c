/*
 * Builds the "Clear Your Head" review page: it lists undone, undeleted Inbox actions and adds a
 * scrollable checklist tree built from the nested entries in
 * ManagerCore.Settings.ClearHeadEntries. Each tree item has an "x" button that removes that item,
 * with its subtree, from whatever control holds it. After the tree is built and after each
 * removal, the first branch is expanded down to its leaf, so the topmost prompt stays open.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes;
using Obvevan.Client.Modes.Todo;
using Obvevan.Addins.Sdk;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    internal sealed class ReviewClearHead:ReviewActions
    {
        public ReviewClearHead()
        {
            Title = "Clear Your Head";
        }

        public override void OnCommunicatorChanged()
        {
            UpdateSubtitle();
            base.OnCommunicatorChanged();
        }

        /// <summary>
        /// The filter string is ignored; items that are not IAction fail the cast and are excluded.
        /// </summary>
        protected override bool FilterActions(IItemBase wa, string filterString)
        {
            var action = wa as IAction;

            return (action != null && action.State == ActionStateType.Inbox && !action.IsDeleted && !action.Done);
        }

        private void UpdateSubtitle()
        {
            Subtitle = "Collect every \"thing\" that has your attention and empty it out";
        }

        /// <summary>
        /// Created by GetAdditionalControl; SelectFirstUntilLast reads it, so it must not run
        /// before that method.
        /// </summary>
        private TreeView _entryTree;

        protected override UIElement GetAdditionalControl()
        {
            _entryTree = new TreeView();
            _entryTree.MaxHeight = 200;

            TreeViewItem ti;
            foreach (Node<string> entry in ManagerCore.Settings.ClearHeadEntries)
            {
                ti = CreateItem(entry);
                _entryTree.Items.Add(ti);
                AddChildren(ti, entry);
            }

            SelectFirstUntilLast();

            return _entryTree;
        }

        private TreeViewItem CreateItem(Node<string> entry)
        {
            var item = new TreeViewItem();
            var grid = new StackPanel();
            grid.Orientation = Orientation.Horizontal;

            // The button's Tag holds its own tree item, so RemoveEntry can find what to remove
            // without searching the tree.
            var deleteBtn = new BaseButton() {Content = "x", Tag = item};
            deleteBtn.Click += RemoveEntry;
            grid.Children.Add(deleteBtn);

            grid.Children.Add(new TextBlock() {Text = entry.Value});

            item.Header = grid;
            return item;
        }

        private void RemoveEntry(object sender, RoutedEventArgs e)
        {
            var item = (TreeViewItem) ((Button) sender).Tag;
            // Parent is the TreeView for a top-level entry and a TreeViewItem for a nested one;
            // both are ItemsControl, so one removal path serves both.
            var parent = (ItemsControl) item.Parent;
            parent.Items.Remove(item);
            SelectFirstUntilLast();
        }

        /// <summary>
        /// Follows first children to the bottom. For A &gt; A1 &gt; A1a it expands A, A1 and A1a.
        /// An empty tree is left alone.
        /// </summary>
        private void SelectFirstUntilLast()
        {
            if (_entryTree.Items.Count > 0)
            {
                var first = (TreeViewItem) _entryTree.Items[0];
                while (first.Items.Count > 0)
                {
                    first.IsExpanded = true;
                    first = (TreeViewItem) first.Items[0];
                }
                first.IsExpanded = true;
            }
        }

        private void AddChildren(ItemsControl parent, Node<string> entry)
        {
            // A null ChildNodes is treated as a leaf; recursion depth follows the nesting in the
            // settings.
            if (entry.ChildNodes != null)
                foreach (Node<string> childEntry in entry.ChildNodes)
                {
                    var childItem = CreateItem(childEntry);
                    parent.Items.Add(childItem);
                    AddChildren(childItem, childEntry);
                }
        }
    }
}
