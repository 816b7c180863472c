/*
 * Hosts the weekly review as a two-level tree with three category nodes, each holding ReviewItem
 * leaves that wrap a review page. Selecting a leaf swaps its page into the window's grid.
 * Selecting a category header bounces the selection back to the previous leaf. Next and Back first
 * let the current page move within its own list, then move to the neighbouring leaf, crossing into
 * the adjacent category when needed. Every page gets the communicator during construction and is
 * disposed when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Obvevan.Client.Controls;
using Obvevan.Client.Resources;
using Obvevan.Addins;
using Obvevan.Addins.Sdk;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
	/// <summary>
	/// Interaction logic for WeeklyReviewWindow.xaml.
	/// </summary>
	internal partial class WeeklyReviewWindow : BaseWindow
	{
        /// <summary>
        /// InitializeComponent must run first because adorner, treeView1 and grid come from the
        /// XAML. The selection handler is attached before the default selection, so "Collect
        /// Papers" is already in the grid when UpdateReference reaches the pages.
        /// </summary>
        internal WeeklyReviewWindow(IObvevanCommunicator communicator)
        {
            this.InitializeComponent();

            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                // The enum's integer value is read as a percentage, so a value of 125 scales the
                // layout by 1.25 on both axes.
                double ratio = ((int)ManagerCore.Settings.DisplayScaling) / 100.0;
                adorner.LayoutTransform = new ScaleTransform(ratio, ratio);
            }

            TreeViewItem leftSide = new TreeViewItem() {Header = "Get Clear"};
            treeView1.Items.Add(leftSide);
            ReviewItem get_papers = new ReviewItem(new ReviewCollectPapers()) {Title = "Collect Papers"};
            leftSide.Items.Add(get_papers);
           ReviewItem thoughts = new ReviewItem(new ReviewThoughts()) {Title = "Thoughts"};
            leftSide.Items.Add(thoughts);
            ReviewItem clear_head = new ReviewItem(new ReviewClearHead()) { Title = "Clear Head" };
            leftSide.Items.Add(clear_head);

            TreeViewItem rightSide = new TreeViewItem() {Header = "Get Current"};
            treeView1.Items.Add(rightSide);
            ReviewItem next_actions = new ReviewItem(new ReviewNextActions()) {Title = "Next Actions"};
            rightSide.Items.Add(next_actions);
            ReviewItem done_actions = new ReviewItem(new ReviewDoneActions()) { Title = "Done Actions" };
            rightSide.Items.Add(done_actions);
            ReviewItem past_items = new ReviewItem(new ReviewPastScheduled()) { Title = "Past Items" };
            rightSide.Items.Add(past_items);
            ReviewItem upcoming_items = new ReviewItem(new ReviewUpcomingScheduled()) { Title = "Upcoming Items" };
            rightSide.Items.Add(upcoming_items);
            ReviewItem delegated = new ReviewItem(new ReviewDelegated()) { Title = "Delegated" };
            rightSide.Items.Add(delegated);
            // "Waiting For", "FYI" and "Creative" each get their own ReviewProjects instance, so
            // each leaf keeps separate page state.
            ReviewItem waitingfor = new ReviewItem(new ReviewProjects()) {Title = "Waiting For"};
            rightSide.Items.Add(waitingfor);
            ReviewItem fyi = new ReviewItem(new ReviewProjects()) { Title = "FYI" };
            rightSide.Items.Add(fyi);

            TreeViewItem bottom = new TreeViewItem() {Header = "Get Creative"};
            treeView1.Items.Add(bottom);
            ReviewItem someday_actions = new ReviewItem(new ReviewSomedayActions()) {Title = "Someday Actions"};
            bottom.Items.Add(someday_actions);
            ReviewItem creative = new ReviewItem(new ReviewProjects()) { Title = "Creative" };
            bottom.Items.Add(creative);

            
            // listen for changes
            this.treeView1.SelectedItemChanged += TreeView1SelectedItemChanged;

            // default selection
            get_papers.IsSelected = true;

            // update children for each of them
            foreach (TreeViewItem category in treeView1.Items)
            {
                // Casts every child to ReviewItem, so a category must hold only ReviewItem leaves;
                // the same holds in OnClosed.
                foreach (ReviewItem iact in category.Items)
                {
                    iact.Page.UpdateReference(communicator);
                }                
            }
        }

        private void TreeView1SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A category header was chosen. Reselecting the previous leaf re-enters this handler
            // with a ReviewItem, so the displayed page always belongs to a leaf.
            if (!(e.NewValue is ReviewItem))
            {
                ReviewItem reviewItem = e.OldValue as ReviewItem;
                if (reviewItem != null)
                {
                    reviewItem.IsSelected = true;
                    return;
                }
                return;
            }

            ReviewItem old = e.OldValue as ReviewItem;
            ReviewItem newer = e.NewValue as ReviewItem;

            // delete old loaded element
            foreach (UIElement el in grid.Children)
            {
                // Only one page is hosted at a time. The break is required, since continuing the
                // foreach after removing from Children would throw.
                if (el is ReviewActions || el is ReviewProjects)
                {
                    grid.Children.Remove(el);
                    break;
                }
            }

            if (old != null)
            {
                old.Page.IsCurrentlyDisplayed = false;
            }

            // add new
            if (newer != null)
            {
                // The page fills column 1 across four columns, leaving column 0 for the navigation
                // tree.
                grid.Children.Add(newer.Page);
                Grid.SetColumn(newer.Page, 1);
                Grid.SetColumnSpan(newer.Page, 4);
                newer.Page.IsCurrentlyDisplayed = true;
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Every page is disposed, including those never displayed, since each received the
            // communicator in the constructor.
            base.OnClosed(e);

            foreach (TreeViewItem category in treeView1.Items)
            {
                foreach (ReviewItem iact in category.Items)
                {
                    iact.Page.Dispose();
                }
            }
        }

        private void ButtonDoneClick(object sender, RoutedEventArgs e)
		{
            Close();
		}

        private void ButtonNextClick(object sender, RoutedEventArgs e)
        {
            ItemsControl current = (ItemsControl) treeView1.SelectedItem;

            // Returns false when the current leaf is last in its category. The step then repeats
            // from the category. From "Clear Head" it lands on "Next Actions", the first leaf of
            // "Get Current". From the last leaf of the last category nothing changes.
            if (!SelectNextItem(current))
            {
                current = (ItemsControl) current.Parent;
                SelectNextItem(current);
            }
        }

        private void ButtonBackClick(object sender, RoutedEventArgs e)
        {
            ItemsControl current = (ItemsControl)treeView1.SelectedItem;

            // Mirror of Next. From "Next Actions" the step fails inside "Get Current", then moves
            // to "Get Clear" and selects its last leaf, "Clear Head".
            if (!SelectLastItem(current))
            {
                current = (ItemsControl)current.Parent;
                SelectLastItem(current);
            }
        }

        /// <summary>
        /// The leaf's page gets the first chance to advance within itself. Otherwise the next
        /// sibling is selected, or its first child when it has children, which is how a category
        /// step lands on a leaf. Returns false when there is no next sibling.
        /// </summary>
        private static bool SelectNextItem(FrameworkElement item)
        {
            ReviewItem wa = item as ReviewItem;
            if (wa != null)
            {
                if (wa.Page.SelectNextItem())
                {
                    return true;
                }
            }

            // For a category this parent is treeView1, so the same index logic steps between
            // categories.
            ItemsControl parent = (ItemsControl)item.Parent;

            int index = parent.Items.IndexOf(item) + 1;

            if (index < parent.Items.Count)
            {
                ItemsControl nextParent = (ItemsControl) parent.Items[index];
                if (nextParent.Items.Count > 0)
                {
                    ((TreeViewItem)nextParent.Items[0]).IsSelected = true;
                }
                else
                {
                    ((TreeViewItem) (nextParent)).IsSelected = true;
                }

                return true;
            }

            return false;
        }

        private static bool SelectLastItem(FrameworkElement item)
        {
            ReviewItem wa = item as ReviewItem;
            if (wa != null)
            {
                if (wa.Page.SelectLastItem())
                {
                    return true;
                }
            }

            ItemsControl parent = (ItemsControl)item.Parent;

            // For index 0 this becomes -1, which reports failure so the caller can retry one level
            // up.
            int index = parent.Items.IndexOf(item) - 1;

            if (index >= 0)
            {
                ItemsControl nextParent = (ItemsControl)parent.Items[index];
                // A category with leaves yields its last leaf, so stepping back across categories
                // lands at the end of the previous one.
                if (nextParent.Items.Count > 0)
                {
                    ((TreeViewItem)nextParent.Items[nextParent.Items.Count - 1]).IsSelected = true;
                }
                else
                {
                    ((TreeViewItem)(nextParent)).IsSelected = true;
                }

                return true;
            }

            return false;
        }
	}
}
