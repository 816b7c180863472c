/*
 * Shows a small window listing up to eight open actions marked for today, with a title that shows
 * the locked state and the assembly version. Assigning the Communicator property detaches the
 * window's handlers from the previous communicator, stores the new one, then redraws the title and
 * list and subscribes to its events. Lock, unlock and sync-completion events then trigger redraws,
 * and the close button closes the window.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Obvevan.Addins.Sdk;

namespace Obvevan.Client.Windows
{
    /// <summary>
    /// Interaction logic for QuickWindow.xaml
    /// </summary>
    public partial class QuickWindow : Window
    {
        /// <summary>
        /// Current communicator; assign it through the Communicator property so event handlers move
        /// with it.
        /// </summary>
        private ClientCommunicator communicator;


        public QuickWindow()
        {
            InitializeComponent();
        }

        internal ClientCommunicator Communicator
        {
            get
            {
                return communicator;
            }
            set
            {
                // Unsubscribing must happen before the field is replaced, otherwise the old
                // communicator's handlers stay attached and it keeps refreshing this window.
                OnCommunicatorChanging();
                communicator = value;
                OnCommunicatorChanged();
            }
        }

        protected internal virtual void OnCommunicatorChanging()
        {
            if (communicator != null)
            {
                communicator.Locked -= OnUnLocked;
                communicator.Unlocked -= OnUnLocked;
                communicator.AfterSync -= AfterSync;
                communicator.ActionAdded -= this.ActionAdded;
                communicator.ActionChanged -= this.ActionChanged;
            }

        }

        protected internal virtual void OnCommunicatorChanged()
        {
            UpdateTitle();
            RefreshList();
            if (communicator != null)
            {
                // Locked and Unlocked share one handler, so either transition rebuilds both the
                // title and the list.
                communicator.Locked += OnUnLocked;
                communicator.Unlocked += OnUnLocked;
                communicator.AfterSync += AfterSync;
                communicator.ActionAdded += this.ActionAdded;
                communicator.ActionChanged += this.ActionChanged;
            }
            
        }

        private void ActionAdded(IAction action1)
        {
        }

        private void ActionChanged(IAction action1, string fieldname)
        {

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
            // A list built mid-sync could show partial data, so it is skipped here and AfterSync
            // rebuilds it once the sync ends.
            if (communicator != null && communicator.IsSyncActive)
            {
                return;
            }

            if (communicator != null && !communicator.IsLocked)
            {
                // The query is deferred, so Core.Items is read when the list box enumerates it. It
                // keeps matching actions, sorts them by Priority descending and takes at most
                // eight.
                var actions = communicator.Core.Items
                    .Where(n => FilterAction(n))
                    .OrderByDescending(n => ((IAction)n).Priority).Take(8);
                listBox.ItemsSource = actions;
            }
            else
            {
                listBox.ItemsSource = null;
            }
        }

        private bool FilterAction(IItemBase n)
        {
            var action1 = n as IAction;
            if (action1 == null) return false;
            // An action qualifies only if it is not deleted, is marked for today and is not done.
            return (!action1.IsDeleted && action1.IsMarkedAsDoToday && !action1.Done);
        }

        private void UpdateTitle()
        {
            txtTitle.Inlines.Clear();
            txtTitle.Inlines.Add("Obvevan");
            // A missing communicator is shown the same as a locked one.
            if (Communicator == null || Communicator.IsLocked)
            {
                txtTitle.Inlines.Add(new Run { Text = " (locked)", Foreground = Brushes.IndianRed, FontWeight = FontWeights.Bold });
            }
            txtTitle.Inlines.Add(" v" + Assembly.GetExecutingAssembly().GetName().Version + " ");
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
