/*
 * Shows a weekly-review panel that lists review items and lets the user file the selected one with
 * action-filter buttons or a project menu. OnCommunicatorChanged wires everything: it attaches to
 * the communicator, subscribes to action events, fills the list, and builds the buttons and the
 * menu. Subclasses choose which items appear through FilterActions and may add an extra control.
 * Every list rebuild goes through RefreshThoughts, which runs on action events and on selection
 * changes. Dispose reverses the list items and the event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Client.Modes.Todo.Windows;
using Obvevan.Core;
using Obvevan.Core.Handlers;

namespace Obvevan.Client.Modes.Todo.WeeklyReview
{
    /// <summary>
    /// Interaction logic for ReviewActions.xaml
    /// </summary>
    public abstract partial class ReviewActions : CommunicatorHost
    {
        private ContextMenu contextMenu;

        /// <summary>
        /// Used as the predicate in RefreshThoughts, which always passes an empty text filter, so
        /// subclasses decide inclusion from the item alone.
        /// </summary>
        protected abstract bool FilterActions(IItemBase item, string textFilter);

        protected ReviewActions()
        {
            InitializeComponent();
        }
        protected string Title
        {
            set { labelTitle.Text = value; }
        }
        protected string Subtitle
        {
            set { labelSubtitle.Text = value; }
        }
        /// <summary>
        /// Each menu item carries its filter as Header so MenuClick can recover it, with a 16 by 16
        /// icon loaded from the filter's image URL.
        /// </summary>
        private void AddMenuItem(ItemsControl menu, ViewFilter filter)
        {
            MenuItem menuItem = new MenuItem { Header = filter };
            BitmapSource image = ExtensionHelper.LoadBitmap( filter.GetImageUrl() );
            Image i = new Image();
            i.Source = image;
            i.Width = 16;
            i.Height = 16;
            menuItem.Icon = i;
            menuItem.Click += MenuClick;
            menu.Items.Add(menuItem);
        }
        /// <summary>
        /// The filter itself becomes the button content, so MenuClick can read it back from
        /// Content.
        /// </summary>
        private void AddButton(ActionFilter filter, RoutedEventHandler click)
        {
            BaseButton button = new BaseButton();
            button.Content = filter;
            button.Width = 70;
            button.Measure(new Size(0,0));
            button.Click += click;
            stackButtons.Children.Add(button);
        }
   
        /// <summary>
        /// Buttons and menu items share this handler, and the filter is taken from whichever sender
        /// type arrived. Nothing happens unless both a filter and a selected list item exist.
        /// </summary>
        private void MenuClick(object sender, RoutedEventArgs e)
        {
            ActionFilter filter = null;
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                filter = (ActionFilter)(menuItem.Header);
            }
            Button b = sender as Button;
            if (b != null)
                filter = (ActionFilter)b.Content;

            ThoughtItem vm = listThoughts.SelectedItem as ThoughtItem;
            if (vm != null && filter != null)
            {
                filter.Assign(vm.Item);
            }
        }
        /// <summary>
        /// Each call attaches again, subscribes the handlers again and appends another full set of
        /// buttons, so this should run once per communicator.
        /// </summary>
        public virtual void OnCommunicatorChanged()
        {
            base.AttachCommunicator();
            GetCommunicator().ActionAdded += CommunicatorActionAdded;
            GetCommunicator().ActionChanged += CommunicatorActionChanged;

            RefreshThoughts();

            // The add button uses its own handler because it opens a dialog instead of applying a
            // filter.
            BaseButton button = new BaseButton();
            button.Content = WindowTitles.ActionAdd();
            button.Width = 70;
            button.Measure(new Size(0, 0));
            button.Click += AddActionClick;
            stackButtons.Children.Add(button);

            DoNextFilter doNext = new DoNextFilter { Communicator = GetCommunicator() };
            AddButton(doNext, MenuClick);
            DoTodayFilter doToday = new DoTodayFilter { Communicator = GetCommunicator() };
            AddButton(doToday, MenuClick);
            ReviewDelegatedFilter delegated = new ReviewDelegatedFilter { Communicator = GetCommunicator() };
            AddButton(delegated, MenuClick);
            ReviewScheduledFilter scheduled = new ReviewScheduledFilter { Communicator = GetCommunicator() };
            AddButton(scheduled, MenuClick);
            ReviewSomedayFilter someday = new ReviewSomedayFilter { Communicator = GetCommunicator() };
            AddButton(someday, MenuClick);
            ReviewDeletedFilter delete = new ReviewDeletedFilter { Communicator = GetCommunicator() };
            AddButton(delete, MenuClick);

            // The context menu is anchored to the project button so it opens there; it holds one
            // item per project that exists at this moment.
            contextMenu = new ContextMenu();
            button = new BaseButton();
            button.Content = Strings.Project;
            button.Width = 70;
            button.Measure(new Size(0, 0));
            button.Click += ProjectMenuClick;
            stackButtons.Children.Add(button);

            contextMenu.PlacementTarget = button;
            foreach (var p in GetCommunicator().TorlaLin.GetProjects())
            {
                AddMenuItem(contextMenu, new ReviewProjectFilter(p));
            }

            // A null return collapses the border so it takes no space.
            var additionalControl = GetAdditionalControl();
            if (additionalControl != null)
            {
                borderAdditional.Child = additionalControl;
            }
            else
            {
                borderAdditional.Visibility = Visibility.Collapsed;
            }
        }
        private void AddActionClick(object sender, RoutedEventArgs e)
        {
            AddActionWindow addActionControl = new AddActionWindow(GetCommunicator(),string.Empty);
            // The action is stored only when the dialog returns true. A false or null result
            // discards the input.
            if (addActionControl.ShowDialog().GetValueOrDefault())
            {
                GetCommunicator().TorlaLin.AddAction(addActionControl.ActionTitle, addActionControl.Description, addActionControl.Tags, addActionControl.References);
            }
        }

        private void ProjectMenuClick(object sender, RoutedEventArgs e)
        {
            contextMenu.IsOpen = true;
        }
 
        private void CommunicatorActionChanged(IAction action, string fieldname)
        {
            RefreshThoughts();
        }
        private void CommunicatorActionAdded(IAction action)
        {
            RefreshThoughts();
        }

        /// <summary>
        /// Rebuilds the list from scratch. The old items are disposed before the clear because the
        /// list owns them.
        /// </summary>
        private void RefreshThoughts()
        {
            foreach (ThoughtItem vm in listThoughts.Items)
            {
                vm.Dispose();
            }
            listThoughts.Items.Clear();
            // When not logged in, or with no communicator, the list stays empty after the clear.
            if (LoggedIn() && GetCommunicator() != null)
            {
                // The null sorter leaves ordering to the call. FilterActions decides which items
                // are kept.
                IEnumerable<IItemBase> thoughtsAndActions = GetCommunicator().TorlaLin.GetFilteredItems(FilterActions, String.Empty, (IViewSorter)null);
                foreach (var ia in thoughtsAndActions)
                {
                    ThoughtItem i = new ThoughtItem(GetCommunicator(), ia, GetCommunicator().TorlaLin.GetUsers());
                    listThoughts.Items.Add(i);
                }
                // The first item is selected so the filter buttons have a target right away. With
                // items A, B and C, A becomes selected.
                if (listThoughts.Items.Count > 0)
                {
                    ThoughtItem i = (ThoughtItem)listThoughts.Items[0];
                    i.IsSelected = true;
                }
            }
        }
        protected virtual UIElement GetAdditionalControl()
        {
            return null;
        }
        public virtual void OnSelected()
        {
            RefreshThoughts();
        }
        public virtual void OnDeselected()
        {
            RefreshThoughts();
        }
        /// <summary>
        /// Disposes the owned list items and removes the two handlers added in
        /// OnCommunicatorChanged, which needs GetCommunicator to still return the communicator.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (ThoughtItem vm in listThoughts.Items)
            {
                vm.Dispose();
            }
            listThoughts.Items.Clear();
            GetCommunicator().ActionAdded -= CommunicatorActionAdded;
            GetCommunicator().ActionChanged -= CommunicatorActionChanged;
        }
    }
}
