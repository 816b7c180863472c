using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

using Microsoft.Windows.Controls;

using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo
{
    internal partial class ActionItemDetailControl : ExpandableItemView
    {
        /// <summary>
        /// Tag list shared with the tag editor; it is assigned only through the Tags setter so that
        /// both keep the same reference.
        /// </summary>
        private ObservableCollection<ITag> tags;
        /// <summary>
        /// Candidate delegates, handed to the combo box only when the shown action is in the
        /// delegated state.
        /// </summary>
        private IEnumerable<IUser> users;

        internal ActionItemDetailControl(ClientCommunicator communicator, ObservableCollection<ITag> tags, IEnumerable<IUser> users)
        {
            InitializeComponent();

            this.users = users;
            Tags = tags;
            HelpProvider.SetHelp(Resources2.LocalizedText007(), Resources2.LocalizedText056(), Resources2.LocalizedText007(), imageNotes, txtNotes);
            HelpProvider.SetHelp(Resources2.LocalizedText008(), Resources2.LocalizedText057(), null, imageTag, tagEditor);
            HelpProvider.SetHelp(Resources2.LocalizedText006(), Resources2.LocalizedText055(), null, imageStartTime, startTime);
            HelpProvider.SetHelp(Resources2.LocalizedText003(), Resources2.LocalizedText052(), null, imageDuration, duration);
            HelpProvider.SetHelp(Resources2.LocalizedText001(), Resources2.LocalizedText050(), null, imageDelegated, cobDelegated);
            references.Communicator = communicator;
        }

        private ObservableCollection<ITag> Tags
        {
            set
            {
                tags = value;
                tagEditor.Tags = tags;
            }
        }

        private void TxtNotesLostFocus(object sender, RoutedEventArgs e)
        {
            UpdateText();
        }

        private void UpdateText()
        {
            // When Item is not an action, the edited notes text is not stored anywhere.
            var action = Item as IAction;
            if (action != null)
            {
                var text = txtNotes.GetText();
                // Assigning only on change leaves the action untouched when the text has not been
                // edited.
                if (text != action.Notes)
                {
                    action.Notes = text;
                }
            }
        }

        /// <summary>
        /// Runs before Item is replaced, so text typed but not yet committed by a lost-focus event
        /// is saved to the outgoing action.
        /// </summary>
        protected override void OnItemChanging()
        {
            UpdateText();
        }

        protected override void OnItemChanged()
        {
            var action = Item as IAction;

            if (action != null && action.State == ActionStateType.Delegated)
            {
                borderDelegated.Visibility = Visibility.Visible;

                cobDelegated.ItemsSource = users;
            }
            else
            {
                borderDelegated.Visibility = Visibility.Collapsed;
            }

            // Calendar actions show start time and duration and always use the date, so the
            // due-date check box is hidden; Later actions hide all of these; any other state, or
            // no action, lets the user toggle a due date.
            if (action != null && action.State == ActionStateType.Calendar)
            {
                chkHasDueDate.Visibility = Visibility.Collapsed;
                startTime.Visibility = Visibility.Visible;
                duration.Visibility = Visibility.Visible;
                imageStartTime.Visibility = Visibility.Visible;
                imageDuration.Visibility = Visibility.Visible;
                HelpProvider.SetHelp(Resources2.LocalizedText005(), Resources2.LocalizedText053(), null, imageCalendar, datePicker, chkHasDueDate);
            }
            else if (action != null && action.State == ActionStateType.Later)
            {
                chkHasDueDate.Visibility = Visibility.Collapsed;
                startTime.Visibility = Visibility.Collapsed;
                duration.Visibility = Visibility.Collapsed;
                imageStartTime.Visibility = Visibility.Collapsed;
                imageDuration.Visibility = Visibility.Collapsed;
                HelpProvider.SetHelp(Resources2.LocalizedText004(), Resources2.LocalizedText054(), null, imageCalendar, datePicker, chkHasDueDate);
            }
            else
            {
                chkHasDueDate.Visibility = Visibility.Visible;
                startTime.Visibility = Visibility.Collapsed;
                duration.Visibility = Visibility.Collapsed;
                imageStartTime.Visibility = Visibility.Collapsed;
                imageDuration.Visibility = Visibility.Collapsed;
                HelpProvider.SetHelp(Resources2.LocalizedText002(), Resources2.LocalizedText051(), null, imageCalendar, datePicker, chkHasDueDate);
            }

            // Bindings are rebuilt on every item change with the action as source, which is null
            // when Item is not an action.
            chkHasDueDate.UpdateBinding(
                ToggleButton.IsCheckedProperty, action, "HasDueDate");
            datePicker.UpdateBinding(
                Microsoft.Windows.Controls.DatePicker.SelectedDateProperty, action, "DueDate", BindingMode.TwoWay);
            // The same HasDueDate flag also enables the picker, in addition to the visibility set
            // at the end of this method.
            datePicker.UpdateBinding(
                IsEnabledProperty, action, "HasDueDate");
            startTime.UpdateBinding(
                TimePicker.SelectedTimeProperty, action, "StartTime", BindingMode.TwoWay);
            duration.UpdateBinding(
                DurationPicker.SelectedDurationProperty, action, "Duration", BindingMode.TwoWay);

            if (action != null && action.State == ActionStateType.Delegated)
            {
                cobDelegated.UpdateBinding(
                    Selector.SelectedItemProperty, action, "Delegated");
            }
            else
            {
                // Binding to a null source detaches the combo box from the previously shown
                // delegated action.
                cobDelegated.UpdateBinding(
                    Selector.SelectedItemProperty, null, "Delegated");
            }
            tagEditor.SelectedTags = action != null ? action.Tags : null;
            references.References = action != null ? action.References : null;
            // Called after the bindings so that the picker's visibility reflects the new action's
            // HasDueDate.
            UpdatDatePickerVisibility();
            txtNotes.SetText(action != null ? action.Notes : string.Empty);
        }

        /// <summary>
        /// Clears the shared tag list from the tag editor and drops the user list before the base
        /// class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Tags = null;
            users = null;
            base.Dispose(disposing);
        }

        private void HasDueDateUnchecked(object sender, RoutedEventArgs e)
        {
            UpdatDatePickerVisibility();
        }

        private void HasDueDateChecked(object sender, RoutedEventArgs e)
        {
            UpdatDatePickerVisibility();
        }

        private void UpdatDatePickerVisibility()
        {
            var action = Item as IAction;
            if (action != null && action.HasDueDate)
            {
                datePicker.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed keeps the picker's layout space, so the surrounding
                // controls do not shift when the due date is toggled.
                datePicker.Visibility = Visibility.Hidden;
            }
        }
    }
}
