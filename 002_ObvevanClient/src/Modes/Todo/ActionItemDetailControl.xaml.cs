/*
 * Shows and edits the details of one action item: notes, tags, delegate, due or scheduled date,
 * start time, duration, creation date, project and references. When the item is replaced,
 * OnItemChanging first writes any edited notes into the outgoing action. OnItemChanged then
 * chooses which controls to show from the new action's state and rebinds them to it. Notes are not
 * bound: they are copied back on lost focus or before the next item switch. The tag collection and
 * user list come from the constructor and are released in Dispose.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Microsoft.Win32;
using System.Drawing.Imaging;
using Obvevan.Client.Properties;
using System.Globalization;
using System.Windows.Data;


namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Interaction logic for ActionItemDetailControl.xaml
    /// </summary>
    internal partial class ActionItemDetailControl : ExpandableItemView
    {
        /// <summary>
        /// The tag collection handed to the tag editor; it is assigned only through the Tags setter
        /// so the field and the editor never hold different collections.
        /// </summary>
        private ObservableCollection<ITag> tags;
        /// <summary>
        /// Contacts offered in the delegate combo box; they become its ItemsSource only when a
        /// delegated action is shown.
        /// </summary>
        private IEnumerable<IContact> users;

        internal ActionItemDetailControl(ClientCommunicator communicator, ObservableCollection<ITag> tags, IEnumerable<IContact> users)
            : base()
        {
            // Must run first, because every named control used below is created here.
            InitializeComponent();
            
            this.users = users;
            // Goes through the setter so the same collection also reaches the tag editor.
            Tags = tags;

            HelpProvider.SetHelp(Properties.Resources.SummaryFormLabel, Properties.Resources.SummaryFormText, Properties.Resources.SummaryFormLabel,imageNotes, txtNotes);
            HelpProvider.SetHelp(Properties.Resources.TagFormLabel, Properties.Resources.TagFormText, null, imageTag, tagEditor);
            HelpProvider.SetHelp(Properties.Resources.StartTimeFormLabel, Properties.Resources.StartTimeFormText, null, imageStartTime, startTime);
            HelpProvider.SetHelp(Properties.Resources.DurationFormLabel, Properties.Resources.DurationFormText, null, imageDuration, duration);
            HelpProvider.SetHelp(Properties.Resources.DelegateTaskSelect, Properties.Resources.DelegateTaskFormText, null, imageDelegated, cobDelegated);
            HelpProvider.SetHelp(Properties.Resources.CreationDateFormLabel, Properties.Resources.CreationDateFormText, null, imageCreationDate, txtCreationDate);
            HelpProvider.SetHelp(Properties.Resources.ProjectFormLabel, Properties.Resources.ProjectFormText, null, imageProject, txtProject);

            references.Communicator = communicator;
        }

        /// <summary>
        /// Write-only; setting it also pushes the value to the tag editor, and Dispose uses this to
        /// clear both.
        /// </summary>
        private ObservableCollection<ITag> Tags
        {
            set
            {
                tags = value;
                tagEditor.Tags = tags;
            }
        }

        #region events

        private void TxtNotesLostFocus(object sender, RoutedEventArgs e)
        {
            UpdateText();
        }

        /// <summary>
        /// Copies the editor's text into the action's Notes only when it differs, so an unchanged
        /// note is never reassigned; nothing happens when Item is not an IAction.
        /// </summary>
        private void UpdateText()
        {
            IAction action = Item as IAction;
            if (action != null)
            {
                string text = txtNotes.GetText();
                if (text != action.Notes)
                {
                    action.Notes = text;
                }
            }
        }

        /// <summary>
        /// Runs before the item is replaced, so notes typed for the outgoing action are saved to it
        /// before OnItemChanged loads the new action's notes into the editor.
        /// </summary>
        protected override void OnItemChanging()
        {
            UpdateText();
        }
        
        /// <summary>
        /// The layout is chosen by state: Scheduled hides the due-date checkbox and shows start
        /// time and duration; Someday hides all three; any other state, or no action, shows only
        /// the checkbox. The calendar help text is chosen the same way.
        /// </summary>
        protected override void OnItemChanged()
        {
            IAction action = Item as IAction;

            if (action != null && action.State == ActionStateType.Delegated)
            {
                borderDelegated.Visibility = Visibility.Visible;
                cobDelegated.ItemsSource = users;
            }
            else
            {
                borderDelegated.Visibility = Visibility.Collapsed;
            }

            if (action != null && action.State == ActionStateType.Scheduled)
            {
                chkHasDueDate.Visibility = Visibility.Collapsed;
                startTime.Visibility = Visibility.Visible;
                duration.Visibility = Visibility.Visible;
                imageStartTime.Visibility = Visibility.Visible;
                imageDuration.Visibility = Visibility.Visible;
                HelpProvider.SetHelp(Properties.Resources.CalendarDateFormLabel, Properties.Resources.CalendarDateFormText, null, imageCalendar, datePicker, chkHasDueDate);
            }
            else if (action != null && action.State == ActionStateType.Someday)
            {
                chkHasDueDate.Visibility = Visibility.Collapsed;
                startTime.Visibility = Visibility.Collapsed;
                duration.Visibility = Visibility.Collapsed;
                imageStartTime.Visibility = Visibility.Collapsed;
                imageDuration.Visibility = Visibility.Collapsed;
                HelpProvider.SetHelp(Properties.Resources.IncubateDateFormLabel, Properties.Resources.IncubateDateFormText, null, imageCalendar, datePicker, chkHasDueDate);
            }
            else
            {
                chkHasDueDate.Visibility = Visibility.Visible;
                startTime.Visibility = Visibility.Collapsed;
                duration.Visibility = Visibility.Collapsed;
                imageStartTime.Visibility = Visibility.Collapsed;
                imageDuration.Visibility = Visibility.Collapsed;
                HelpProvider.SetHelp(Properties.Resources.StandardDateFormLabel, Properties.Resources.StandardDateFormText, null, imageCalendar, datePicker, chkHasDueDate);
            }
            // These bindings are refreshed for every state, including when action is null, so no
            // control keeps pointing at the previous item.
            ExtensionHelper.UpdateBinding(chkHasDueDate, CheckBox.IsCheckedProperty, action, "HasDueDate");
            ExtensionHelper.UpdateBinding(datePicker, Microsoft.Windows.Controls.DatePicker.SelectedDateProperty, action, "ScheduledFor", BindingMode.TwoWay);
            ExtensionHelper.UpdateBinding(datePicker, UIElement.IsEnabledProperty, action, "HasDueDate");
            ExtensionHelper.UpdateBinding(startTime, TimePicker.SelectedTimeProperty, action, "StartTime", BindingMode.TwoWay);
            ExtensionHelper.UpdateBinding(duration, DurationPicker.SelectedDurationProperty, action, "Duration", BindingMode.TwoWay);
            

            // For a non-delegated action, WaitingFor is bound with a null source so the combo box
            // is detached from any earlier action.
            if (action != null && action.State == ActionStateType.Delegated)
            {
                ExtensionHelper.UpdateBinding(cobDelegated, ComboBox.SelectedItemProperty, action, "WaitingFor");
            }
            else
            {
                ExtensionHelper.UpdateBinding(cobDelegated, ComboBox.SelectedItemProperty, null, "WaitingFor");
            }

            // Plain text, not a binding: the short date in the current culture, or empty when
            // there is no action.
            txtCreationDate.Text = action != null ? action.CreatedOn.ToShortDateString() : string.Empty;

            // One-way only; the project is shown through ProjectConverter and cannot be edited
            // here.
            ExtensionHelper.UpdateBinding(txtProject, TextBlock.TextProperty, action, "Project", BindingMode.OneWay, new ProjectConverter());

            tagEditor.SelectedTags = action != null ? action.Tags : null;
            references.References = action != null ? action.References : null;

            // Must follow the HasDueDate binding above, because the picker's visibility is read
            // from the new action.
            UpdatDatePickerVisibility();

            // Done last and set directly; UpdateText writes it back.
            txtNotes.SetText(action != null ? action.Notes : string.Empty);
        }

        /// <summary>
        /// Clears the tag editor through the setter and drops the user list before the base class
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Tags = null;
            users = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both checkbox events re-run the same visibility check, so the picker follows HasDueDate
        /// as it is toggled.
        /// </summary>
        private void HasDueDateUnchecked(object sender, RoutedEventArgs e)
        {
            UpdatDatePickerVisibility();
        }

        private void HasDueDateChecked(object sender, RoutedEventArgs e)
        {
            UpdatDatePickerVisibility();
        }

        /// <summary>
        /// Uses Hidden rather than Collapsed so the picker keeps its layout space. With no action,
        /// or with HasDueDate false, the picker is hidden.
        /// </summary>
        private void UpdatDatePickerVisibility()
        {
            IAction action = Item as IAction;

            if (action != null && action.HasDueDate)
            {
                datePicker.Visibility = Visibility.Visible;
            }
            else
            {
                datePicker.Visibility = Visibility.Hidden;
            }
        }

        #endregion events
    }
}
