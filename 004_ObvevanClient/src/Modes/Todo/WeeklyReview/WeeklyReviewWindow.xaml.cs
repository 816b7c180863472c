/*
 * Builds a step-by-step weekly review: a tree of three groups, each holding page nodes whose page
 * controls are shown one at a time in the grid. The constructor builds the tree, hooks the
 * selection handler, selects the first page and then passes the communicator to every page node.
 * Selecting a node swaps the displayed page, calling Update(false) on the old page and
 * Update(true) on the new one. Group headers send the selection back to the last page. Next and
 * Back first let the current page step internally, then move through the tree, crossing group
 * boundaries through the parent. Closing the window disposes every page control.
 */
namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Obvevan.Core;
    using Obvevan.Core.Poco;

    #region

    using System;

    #endregion

    internal partial class WeeklyReviewWindow
    {
        internal WeeklyReviewWindow(ClientCommunicator communicator)
        {
            this.InitializeComponent();
            // Scaling is applied only when the setting differs from 100%. The enum's integer value
            // is read as a percentage, so a value of 125 gives a 1.25 transform on both axes.
            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                double scale = (int) ManagerCore.Settings.DisplayScaling / 100d;
                adorner.LayoutTransform = new ScaleTransform(scale, scale);
            }

            // Each group is a plain TreeViewItem. The Init and Dispose loops cast every group
            // child to ReviewPageNode, so a group must hold nothing but page nodes.
            var collect = new TreeViewItem();
            collect.Header = Resource.ReviewSetCollect;
            treeView1.Items.Add(collect);
            var papers = new ReviewPageNode(new ReviewCollectPapers())
                             {
                                 Title = Resource.CollectPapers,
                             };
            collect.Items.Add(papers);
            var thoughts = new ReviewPageNode(new ReviewThoughts())
                             {
                                 Title = Resource.ReviewThoughts
                             };
            collect.Items.Add(thoughts);
            var clearHead = new ReviewPageNode(new ReviewClearHead())
            {
                Title = Resource.ClearPersonalHead
            };
            collect.Items.Add(clearHead);
            var reviewAll = new TreeViewItem();
            reviewAll.Header = Resource.ReviewSetReview;
            treeView1.Items.Add(reviewAll);
            var next = new ReviewPageNode(new ReviewNextActions())
                             {
                                 Title = Resource.CheckTheNextActions
                             };
            reviewAll.Items.Add(next);
            var done = new ReviewPageNode(new ReviewDoneActions())
                             {
                                 Title = Resource.CheckTheDoneActions
                             };
            reviewAll.Items.Add(done);
            var past = new ReviewPageNode(new ReviewPastScheduled())
                             {
                                 Title = Resource.CheckThePastEventsActions
                             };
            reviewAll.Items.Add(past);
            var future = new ReviewPageNode(new ReviewUpcomingScheduled())
                             {
                                 Title = Resource.ReviewUpcomingScheduledEventsAndNext
                             };
            reviewAll.Items.Add(future);
            var delegates = new ReviewPageNode(new ReviewDelegated())
                             {
                                 Title = Resource.ReviewDeligatedItems
                             };
            reviewAll.Items.Add(delegates);
            // The calendar, tickler and goals nodes show a PlaceholderPage, which is the element
            // type the selection handler looks for and removes from the grid.
            var calendar = new ReviewPageNode(new PlaceholderPage())
            {
                Title = Resource.ReviewAndUpdateCalendarEvents
            };
            reviewAll.Items.Add(calendar);

            var tickler = new ReviewPageNode(new PlaceholderPage())
            {
                Title = Resource.ReviewTicklerFile
            };
            reviewAll.Items.Add(tickler);

            var look = new TreeViewItem();
            look.Header = Resource.ReviewSetLook;
            treeView1.Items.Add(look);
            var somedays = new ReviewPageNode(new ReviewSomedayActions())
                                {
                                    Title = Resource.CheckTheSomedayMaybe
                                };
            look.Items.Add(somedays);
            var goals = new ReviewPageNode(new PlaceholderPage())
            {
                Title = Resource.CheckTheGoals
            };
            look.Items.Add(goals);

            // The handler is attached before the first page is selected, so selecting it puts its
            // control into the grid through the same path as a user click.
            treeView1.SelectedItemChanged += this.TreeView1SelectedItemChanged;
            papers.IsSelected = true;

            // Every page node in every group receives the communicator; this runs after the
            // initial selection above.
            foreach (TreeViewItem group in treeView1.Items)
            {
                foreach (ReviewPageNode item in group.Items)
                {
                    item.Init(communicator);
                }
            }
        }

        private void TreeView1SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A group header, or nothing, was selected. Selection is pushed back to the previously
            // shown page, so headers act only as labels.
            if (!(e.NewValue is ReviewPageNode))
            {
                if (e.OldValue is ReviewPageNode)
                {
                    ((ReviewPageNode) e.OldValue).IsSelected = true;
                }
            }
            else
            {
                var old = e.OldValue as ReviewPageNode;
                var @new = (ReviewPageNode) e.NewValue;
                // Only the first PlaceholderPage found is removed. The loop must break right after
                // Remove, because changing Children while enumerating it throws.
                foreach (UIElement element in grid.Children)
                {
                    if (element is PlaceholderPage)
                    {
                        grid.Children.Remove(element);
                        break;
                    }
                }

                // old is null when the previous selection was a group header or nothing at all.
                if (old != null)
                {
                    old.PageControl.Update(false);
                }

                if (@new != null)
                {
                    grid.Children.Add(@new.PageControl);
                    Grid.SetColumn(@new.PageControl, 1);
                    Grid.SetColumnSpan(@new.PageControl, 4);
                    @new.PageControl.Update(true);
                }
            }
        }

        /// <summary>
        /// Runs after base.OnClosed. The page control of every node in every group is disposed,
        /// including pages that were never shown.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            foreach (TreeViewItem group in treeView1.Items)
            {
                foreach (ReviewPageNode item in group.Items)
                {
                    item.PageControl.Dispose();
                }
            }
        }

        private void ButtonDoneClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Next is tried at the selected node first. When it has no internal step and no later
        /// sibling, the search moves up to its group, whose next sibling group is entered at its
        /// first page. On the last page of the last group both calls return false and nothing
        /// changes.
        /// </summary>
        private void ButtonNextClick(object sender, RoutedEventArgs e)
        {
            var item = (ItemsControl) this.treeView1.SelectedItem;
            if (!SelectNextItem(item))
            {
                item = (ItemsControl) item.Parent;
                SelectNextItem(item);
            }
        }

        /// <summary>
        /// Mirrors ButtonNextClick, entering the previous group at its last page.
        /// </summary>
        private void ButtonBackClick(object sender, RoutedEventArgs e)
        {
            var item = (ItemsControl) this.treeView1.SelectedItem;
            if (!SelectLastItem(item))
            {
                item = (ItemsControl) item.Parent;
                SelectLastItem(item);
            }
        }

        /// <summary>
        /// Returns true when it advanced, either inside the page through Next() when the page
        /// reports IsNextEnabled, or to the next sibling, selecting that sibling's first child if
        /// it has children, else the sibling itself. Example: on the third page of the Collect
        /// group with no internal step left, index 2+1 equals the count 3, so false is returned and
        /// the caller retries from the group.
        /// </summary>
        private static bool SelectNextItem(FrameworkElement item)
        {
            var page = item as ReviewPageNode;
            if (page != null)
            {
                if (page.PageControl.IsNextEnabled())
                {
                    page.PageControl.Next();
                    return true;
                }
            }

            // For a page the parent is its group; for a group it is the tree view, whose Items are
            // the three groups.
            var parent = (ItemsControl) item.Parent;
            int newIndex = parent.Items.IndexOf(item) + 1;
            if (newIndex < parent.Items.Count)
            {
                var newContainer = (ItemsControl) parent.Items[newIndex];
                if (newContainer.Items.Count > 0)
                {
                    ((TreeViewItem) newContainer.Items[0]).IsSelected = true;
                }
                else
                {
                    ((TreeViewItem) newContainer).IsSelected = true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as SelectNextItem, but it steps to index − 1 and enters a group at its last child.
        /// From the first page of the first group, index −1 fails at both levels.
        /// </summary>
        private static bool SelectLastItem(FrameworkElement item)
        {
            var page = item as ReviewPageNode;
            if (page != null)
            {
                if (page.PageControl.IsBackEnabled())
                {
                    page.PageControl.Back();
                    return true;
                }
            }

            var parent = (ItemsControl) item.Parent;
            int newIndex = parent.Items.IndexOf(item) - 1;
            if (newIndex >= 0)
            {
                var newContainer = (ItemsControl) parent.Items[newIndex];
                if (newContainer.Items.Count > 0)
                {
                    ((TreeViewItem) newContainer.Items[newContainer.Items.Count - 1]).IsSelected = true;
                }
                else
                {
                    ((TreeViewItem) newContainer).IsSelected = true;
                }
                return true;
            }
            return false;
        }
    }
}
