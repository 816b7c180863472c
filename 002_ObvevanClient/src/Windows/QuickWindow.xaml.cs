/*
 * Shows up to eight actions that pass the current view filter, taken from the items of the
 * attached communicator. The window title shows the filter's name, plus a lock marker when the
 * communicator is missing or locked. Assigning Communicator unhooks the window from the old
 * communicator's events and gives the new one to the filter. It then rebuilds the title and list,
 * and subscribes to lock, unlock and sync events so the view keeps up. A context menu switches
 * among the do-today filter, the do-next filter and one review filter per project. Pin, refresh,
 * close and title-drag handlers run the window itself.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Core;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Windows
{
	/// <summary>
    /// Interaction logic for QuickWindow.xaml.cs
    /// </summary>
    public partial class QuickWindow : Window
    {
        /// <summary>
        /// The active view filter starts as DoTodayFilter and is replaced by menu picks. It must be
        /// an ActionFilter, because MenuFilterSwitchClick casts the chosen menu header to that
        /// type.
        /// </summary>
        private ActionFilter filter;

        private ClientCommunicator communicator;
        /// <summary>
        /// The setter runs OnCommunicatorChanging while the old value is still stored, then
        /// OnCommunicatorChanged with the new one. Assigning the same instance again unsubscribes
        /// before it resubscribes, so handlers are not added twice.
        /// </summary>
        internal ClientCommunicator Communicator
        {
            get => communicator;
            set
            {
                OnCommunicatorChanging();
                communicator = value;
                OnCommunicatorChanged();
            }
        }

        public QuickWindow()
        {
            filter = new DoTodayFilter();
            InitializeComponent();

            // RefreshPinImage reads Topmost and sets imagePin, so it has to run after
            // InitializeComponent.
            RefreshPinImage();
        }

        protected internal virtual void OnCommunicatorChanging()
        {
            if(communicator != null)
            {
                communicator.Locked -= OnUnLocked;
                communicator.Unlocked -= OnUnLocked;
                communicator.AfterSync -= AfterSync;
            }
            filter.Communicator = communicator;
        }

        protected internal virtual void OnCommunicatorChanged()
        {
            filter.Communicator = communicator;
            UpdateTitle();
            RefreshList();

            if (communicator != null)
            {
                // Lock and unlock both go to OnUnLocked, so either change redraws the lock marker
                // and refills or empties the list.
                communicator.Locked += OnUnLocked;
                communicator.Unlocked += OnUnLocked;
                communicator.AfterSync += AfterSync;
            }
        }

        private void AfterSync()
        {
            RefreshList();
        }

        private void OnUnLocked()
        {
            UpdateTitle();
            RefreshList();
        }

        private void RefreshList()
        {
            // During a sync the current list is left as it is, and the AfterSync handler refreshes
            // it once the sync ends.
            if (communicator?.IsSyncActive == true)
            {
                return;
            }

            if (communicator != null && !communicator.IsLocked)
            {
                var items = communicator.Core.Items;

                // The query is lazy, so it runs when the ItemsControl enumerates it. Every item
                // the filter accepts must be an IAction or the cast throws. Items are sorted by
                // descending Priority, so urgent ones come first, and at most eight are shown.
                var itemsToShow = items.Where(n => filter.Filter(n, string.Empty))
                    .OrderByDescending(n => ((IAction)n).Priority).Take(8);

                listBox.ItemsSource = itemsToShow;

                return;
            }

            // With no communicator or a locked one, the list shows nothing.
            listBox.ItemsSource = null;
        }

        private void UpdateTitle()
        {
            txtTitle.Inlines.Clear();
            txtTitle.Inlines.Add("Quick View ");

            // The red lock also appears when no communicator is attached, not only when it is
            // locked.
            if (Communicator == null || Communicator.IsLocked)
            {
                txtTitle.Inlines.Add(new Run { Text = " 🔒 ", Foreground = Brushes.IndianRed, FontWeight = FontWeights.Bold });
            }

            txtTitle.Inlines.Add("- " + this.filter.GetTitle());
        }

        private void ButtonCustomizeClick(object sender, RoutedEventArgs e)
        {
            if (communicator != null && !communicator.IsLocked)
            {
                var menu = new ContextMenu();

                AddFilter(menu, new DoTodayFilter());
                AddFilter(menu, new DoNextFilter());

                // One review entry is added for each returned project after the two fixed entries,
                // so with no projects the menu offers just those two.
                var projects = communicator.TorlaLin.GetProjects();
                foreach (IProject project in projects)
                {
                    AddFilter(menu, new ReviewProjectFilter(project));
                }

                menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                menu.PlacementTarget = btnCustomize;
                menu.IsOpen = true;
            }
        }

        private void AddFilter(ItemsControl menu, ViewFilter filter)
        {
            // The filter object itself is the header, so the menu shows its ToString text and the
            // click handler can get the filter back from Header.
            var menuFilter = new MenuItem { Header = filter };
            var imageSource = ExtensionHelper.LoadBitmap(filter.GetImageUrl());
            var image = new Image { Source = imageSource, Width = 16, Height = 16 };
            menuFilter.Icon = image;
            menuFilter.Click += MenuFilterSwitchClick;
            menu.Items.Add(menuFilter);
        }

        private void MenuFilterSwitchClick(object sender, RoutedEventArgs e)
        {
            var menuitem = (MenuItem)sender;
            var filter = (ActionFilter)menuitem.Header;

            // The outgoing filter is detached and the chosen one is given the current communicator
            // before it becomes active, so the refresh below uses the new filter.
            this.filter.Communicator = null;
            filter.Communicator = communicator;
            this.filter = filter;

            RefreshList();
            UpdateTitle();
        }

        private void ButtonRefreshClick(object sender, RoutedEventArgs e)
        {
            RefreshList();
        }

        private void ButtonPinClick(object sender, RoutedEventArgs e)
        {
            // Toggling Topmost keeps the window above others or releases it, and the pin icon is
            // then redrawn to match.
            this.Topmost = !this.Topmost;
            RefreshPinImage();
        }

        private void ButtonCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TxtTitleMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing the left button on the title lets the user drag the whole window.
            DragMove();
        }

        private void RefreshPinImage()
        {
            if (this.Topmost)
            {
                imagePin.Source = ExtensionHelper.LoadBitmap("pack://application:,,,/Obvevan.Client;component/Images/pin.png");
            }
            else
            {
                imagePin.Source = ExtensionHelper.LoadBitmap("pack://application:,,,/Obvevan.Client;component/Images/pin-inactive.png");
            }
        }
    }
}
