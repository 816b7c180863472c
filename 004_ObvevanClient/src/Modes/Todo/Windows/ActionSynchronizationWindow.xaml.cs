/*
 * Shows synchronisation conflicts in a filterable list and lets the user set each one's direction
 * before confirming. The checkboxes decide which conflicts are listed. Every filter or direction
 * change rebuilds the list query from the full collection and re-checks the OK button. OK stays
 * disabled while any conflict, shown or filtered out, still has the Conflict direction. Directions
 * are written straight into the conflict objects supplied to the constructor.
 */
namespace Obvevan.Client.Modes.Todo.Windows
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Obvevan.Core;
    using Obvevan.Core.Poco;
    using Obvevan.Core.Synchronizer;

    #region


    #endregion

    internal partial class ActionSynchronizationWindow
    {
        /// <summary>
        /// Kept unfiltered; the list only ever shows a filtered query over it.
        /// </summary>
        private readonly IEnumerable<SynchronisationConflict> conflicts;

        internal ActionSynchronizationWindow(IEnumerable<SynchronisationConflict> conflicts)
        {
            this.InitializeComponent();
            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                double scale = (int) ManagerCore.Settings.DisplayScaling / 100d;
                adorner.LayoutTransform = new ScaleTransform(scale, scale);
            }

            this.buttonCancel.Content = Resources2.LocalizedText060();
            this.buttonOk.Content = Resources2.LocalizedText061();
            this.buttonSkip.Content = Resources2.LocalizedText263();
            this.buttonRight.Content = Resources2.LocalizedText262();
            this.buttonLeft.Content = Resources2.LocalizedText261();

            this.conflicts = conflicts;
            this.UpdateConflicts();
        }

        private void UpdateConflicts()
        {
            if (this.conflicts != null)
            {
                // Each where clause keeps a conflict when its checkbox is ticked or the conflict
                // lacks that trait, so an unticked box hides that kind. Example: with Skip
                // unticked, a conflict set to Skip disappears, while one still at Conflict stays
                // unless a missing-side box hides it. A new query object is assigned each time, so
                // the list re-enumerates and re-sorts by ItemType.
                this.listView1.ItemsSource = from n in conflicts
                                             where checkBoxLocalMissing.IsChecked == true || n.LocalMissing == false
                                             where checkBoxRemoteMissing.IsChecked == true || n.ExternalMissing == false
                                             where checkBoxChangeLocal.IsChecked == true || n.Direction != SynchronisationDirection.LeftToRight
                                             where checkBoxChangeRemote.IsChecked == true || n.Direction != SynchronisationDirection.RightToLeft
                                             where checkBoxSkip.IsChecked == true || n.Direction != SynchronisationDirection.Skip
                                             orderby n.ItemType
                                             select n;
            }
            else
            {
                this.listView1.ItemsSource = null;
            }

            UpdateOkButton();
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it.
            DialogResult = true;
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Sets RightToLeft on every selected conflict, rebuilds the list, then selects position
        /// index + 1 of the refiltered list. That is a position, not necessarily the old neighbour,
        /// when rows were filtered away. With nothing selected, index is −1 and the first row is
        /// selected.
        /// </summary>
        private void ButtonRightClick(object sender, RoutedEventArgs e)
        {
            int index = listView1.SelectedIndex;
            foreach (object item in listView1.SelectedItems)
            {
                var conflict = item as SynchronisationConflict;
                if (conflict != null)
                {
                    conflict.Direction = SynchronisationDirection.RightToLeft;
                }
            }

            UpdateConflicts();

            listView1.SelectedIndex = index + 1;
            listView1.ScrollIntoView(listView1.SelectedItem);
        }

        /// <summary>
        /// Same pattern as ButtonRightClick, setting Skip.
        /// </summary>
        private void ButtonSkipClick(object sender, RoutedEventArgs e)
        {
            int index = listView1.SelectedIndex;
            foreach (object item in listView1.SelectedItems)
            {
                var conflict = item as SynchronisationConflict;
                if (conflict != null)
                {
                    conflict.Direction = SynchronisationDirection.Skip;
                }
            }

            UpdateConflicts();

            listView1.SelectedIndex = index + 1;
            listView1.ScrollIntoView(listView1.SelectedItem);
        }

        /// <summary>
        /// Same pattern as ButtonRightClick, setting LeftToRight.
        /// </summary>
        private void ButtonLeftClick(object sender, RoutedEventArgs e)
        {
            int index = listView1.SelectedIndex;
            foreach (object item in listView1.SelectedItems)
            {
                var conflict = item as SynchronisationConflict;
                if (conflict != null)
                {
                    conflict.Direction = SynchronisationDirection.LeftToRight;
                }
            }

            UpdateConflicts();

            listView1.SelectedIndex = index + 1;
            listView1.ScrollIntoView(listView1.SelectedItem);
        }

        private void CheckChanged(object sender, RoutedEventArgs e)
        {
            UpdateConflicts();
        }

        /// <summary>
        /// Only a selected conflict updates the details text; clearing the selection leaves the
        /// previous differences on screen.
        /// </summary>
        private void ListView1SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var conflict = listView1.SelectedItem as SynchronisationConflict;
            if (conflict != null)
            {
                txtChanges.Text = conflict.GetDifferences();
            }
        }

        /// <summary>
        /// Scans the full collection rather than the filtered view, so a hidden conflict still
        /// marked Conflict keeps OK disabled. A null collection leaves OK enabled.
        /// </summary>
        private void UpdateOkButton()
        {
            bool value = true;
            if (this.conflicts != null)
            {
                foreach (SynchronisationConflict conflict in conflicts)
                {
                    if (conflict.Direction == SynchronisationDirection.Conflict)
                    {
                        value = false;
                        break;
                    }
                }
            }

            this.buttonOk.IsEnabled = value;
        }
    }
}
