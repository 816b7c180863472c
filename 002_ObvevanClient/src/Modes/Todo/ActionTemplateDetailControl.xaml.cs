/*
 * Edit panel for an action template's schedule. It fills the period and creation-type combo boxes,
 * binds them and the text, date, tag and project inputs to the current Item, and shows or hides
 * scheduling parts by template type and period type. Each item change runs UpdateText,
 * UpdateVisibility and UpdateBinding in that order, and changes in the type and creation combos
 * rerun some or all of them. The creation-type combos and the project list are bound to an
 * ActionTemplateWrapper rather than to Item, so that each creation combo edits one masked half of
 * the single PeriodCreationType flags value. Project choices come from the Projects setter and are
 * listed behind a leading placeholder entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using T = Obvevan.Client.Properties.Resources;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// Interaction logic for ActionTemplateDetailControl.xaml
    /// </summary>
    partial class ActionTemplateDetailControl
    {
        /// <summary>
        /// Tag collection handed to the tag editor; it is only written through the Tags setter.
        /// </summary>
        private ObservableCollection<ITag> tags;

        public ActionTemplateDetailControl()
        {
            InitializeComponent();
            // These two combos are filled from their whole enums, whereas the two creation-type
            // combos below get hand-picked members.
            EnumConverter.FillComboBox(comboTemplateType, typeof(TemplateType));
            EnumConverter.FillComboBox(comboPeriodType, typeof(TemplatePeriodType));
            Tags = tags;
            // Each call links a pair of resource strings to a help image and to the input controls
            // listed after it.
            HelpProvider.SetHelp(T.Title2, T.ActionTemplateType, null, imageTemplateType, comboTemplateType);
            HelpProvider.SetHelp(T.Title4, T.ActionTemplatePeriodType, null, imagePeriodType, comboPeriodType);
            HelpProvider.SetHelp(T.Title5, T.ActionTemplatePeriod, null, imagePeriod, txtPeriod, comboPeriodCreationType, comboPeriodCreationTypeDay);
            HelpProvider.SetHelp(T.Title8, T.ActionTemplateCreatePeriodsInAdvance, null, imageCreatePeriodsInAdvance, txtCreatePeriodsInAdvance);
            HelpProvider.SetHelp(T.Notes, T.NotesDetail, T.Notes, imageNotes, txtNotes);
            HelpProvider.SetHelp(T.Title15, T.ActionTemplateTags, null, imageTagEditor, tagEditor);
            HelpProvider.SetHelp(T.Title11, T.ActionTemplateProject, null, imageProject, listBoxProject);
            HelpProvider.SetHelp(T.Title13, T.ActionTemplateDateStart, null, imageDateStart, datePickerStart);
            HelpProvider.SetHelp(T.Title14, T.ActionTemplateDateEnd, null, imageDateEnd, chkHasEndDate, datePickerEnd);
            chkCreateAsDoAsap.Content = T.CreateAsDoASAP;
            // Weekday entries; through ActionTemplateWrapper.PeriodCreationTypeDay they edit the
            // WeekdayMask half of the template's PeriodCreationType.
            comboPeriodCreationTypeDay.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Monday));
            comboPeriodCreationTypeDay.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Tuesday));
            comboPeriodCreationTypeDay.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Wednesday));
            comboPeriodCreationTypeDay.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Thursday));
            comboPeriodCreationTypeDay.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Friday));
            comboPeriodCreationTypeDay.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Saturday));
            comboPeriodCreationTypeDay.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Sunday));
            // Ordinal entries plus UseCreationPoint; through
            // ActionTemplateWrapper.PeriodCreationType they edit the WeekMask half, and picking
            // UseCreationPoint replaces the whole value and drops the weekday.
            comboPeriodCreationType.Items.Add(new EnumWrapper(TemplatePeriodCreationType.First));
            comboPeriodCreationType.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Second));
            comboPeriodCreationType.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Third));
            comboPeriodCreationType.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Fourth));
            comboPeriodCreationType.Items.Add(new EnumWrapper(TemplatePeriodCreationType.Last));
            comboPeriodCreationType.Items.Add(new EnumWrapper(TemplatePeriodCreationType.UseCreationPoint));
        }

        /// <summary>
        /// Write-only. Dispose sets it to null, which also hands null to the tag editor.
        /// </summary>
        internal ObservableCollection<ITag> Tags
        {
            set
            {
                tags = value;
                tagEditor.Tags = tags;
            }
        }

        /// <summary>
        /// Write-only source for the project list. A null value leaves the list empty. Otherwise
        /// the placeholder string comes first; ActionTemplateWrapper.Project returns it when the
        /// template has no project, and turns it back into null when it is selected, since it is
        /// not an IProject.
        /// </summary>
        internal IEnumerable<IProject> Projects
        {
            set
            {
                listBoxProject.Items.Clear();
                if (value != null)
                {
                    listBoxProject.Items.Add(T.ActionTemplateProjectDefault);
                    foreach (IProject project in value)
                    {
                        listBoxProject.Items.Add(project);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each Item change; the full refresh recomputes text and visibility before
        /// rebinding to the new item.
        /// </summary>
        protected override void OnItemChanged()
        {
            UpdateControls();
        }

        /// <summary>
        /// Rebinds every input to the current Item. A fresh ActionTemplateWrapper is built on each
        /// call, so the creation-type combos and the project list edit the current template. When
        /// Item is not an IActionTemplate, the wrapper and the selected tags are null.
        /// </summary>
        private void UpdateBinding()
        {
            IActionTemplate template = Item as IActionTemplate;
            tagEditor.SelectedTags = template != null ? template.Tags : null;
            ExtensionHelper.UpdateBinding(comboTemplateType, Selector.SelectedItemProperty, Item, "TemplateType",
                BindingMode.TwoWay, new EnumConverter());
            ExtensionHelper.UpdateBinding(txtPeriod, TextBox.TextProperty, Item, "Period");
            ExtensionHelper.UpdateBinding(comboPeriodType, Selector.SelectedItemProperty, Item, "PeriodType", BindingMode.TwoWay,
                new EnumConverter());
            ActionTemplateWrapper wrapper = template != null ? new ActionTemplateWrapper(template) : null;
            ExtensionHelper.UpdateBinding(comboPeriodCreationType, Selector.SelectedItemProperty, null, "PeriodCreationType",
                BindingMode.TwoWay, new EnumConverter());
            ExtensionHelper.UpdateBinding(comboPeriodCreationType, Selector.SelectedItemProperty, wrapper, "PeriodCreationType",
                BindingMode.TwoWay, new EnumConverter());
            ExtensionHelper.UpdateBinding(comboPeriodCreationTypeDay, Selector.SelectedItemProperty, wrapper,
                "PeriodCreationTypeDay", BindingMode.TwoWay,
                new EnumConverter());
            ExtensionHelper.UpdateBinding(txtNotes, TextBox.TextProperty, Item, "Notes");
            ExtensionHelper.UpdateBinding(txtCreatePeriodsInAdvance, TextBox.TextProperty, Item, "CreatePeriodsInAdvance");
            ExtensionHelper.UpdateBinding(chkCreateAsDoAsap, ToggleButton.IsCheckedProperty, Item, "CreateAsDoAsap");
            ExtensionHelper.UpdateBinding(datePickerStart, Microsoft.Windows.Controls.DatePicker.SelectedDateProperty, Item,
                "StartDate", BindingMode.TwoWay);
            ExtensionHelper.UpdateBinding(chkHasEndDate, ToggleButton.IsCheckedProperty, Item, "HasEndDate");
            ExtensionHelper.UpdateBinding(datePickerEnd, Microsoft.Windows.Controls.DatePicker.SelectedDateProperty, Item,
                "EndDate", BindingMode.TwoWay);
            // The end date picker's enabled state follows the same HasEndDate property as the
            // check box, so unchecking the box disables the picker.
            ExtensionHelper.UpdateBinding(datePickerEnd, IsEnabledProperty, Item, "HasEndDate");
            ExtensionHelper.UpdateBinding(textPeriodCreationPoint, TextBox.TextProperty, Item, "PeriodCreationPoint");
            // Bound through the wrapper so that the placeholder entry and a null project map onto
            // each other.
            ExtensionHelper.UpdateBinding(listBoxProject, Selector.SelectedItemProperty, wrapper, "Project", BindingMode.TwoWay);
        }

        /// <summary>
        /// Clears the tag editor before the base dispose and empties the project list after it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Tags = null;
            base.Dispose(disposing);
            Projects = null;
        }

        /// <summary>
        /// A template type change alters both the text choice and which scheduling parts are shown,
        /// so all three refresh steps run.
        /// </summary>
        private void TemplateTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            UpdateText();
            UpdateVisibility();
            UpdateBinding();
        }

        /// <summary>
        /// Picks the description and remainder texts for the period from the period type and from
        /// whether the template is RecuringRegular, which selects the task texts; any other
        /// template type gets the project texts. A non-template Item, or a period type not listed
        /// in the switch, leaves the previous texts in place.
        /// </summary>
        private void UpdateText()
        {
            IActionTemplate template = Item as IActionTemplate;
            if (template == null)
            {
                return;
            }
            bool isTask = template.TemplateType == TemplateType.RecuringRegular;
            switch (template.PeriodType)
            {
                case TemplatePeriodType.Weekday:
                    if (isTask)
                    {
                        txtPeriodDescription.Text = T.ActionTemplatePeriodTaskYear;
                        txtPeriodRemainder.Text = T.ActionTemplatePeriodTargetYear;
                    }
                    else
                    {
                        txtPeriodDescription.Text = T.ActionTemplatePeriodProjectYear;
                        txtPeriodRemainder.Text = T.ActionTemplatePeriodProjectTargetYear;
                    }
                    break;

                case TemplatePeriodType.Month:
                    if (isTask)
                    {
                        txtPeriodDescription.Text = T.ActionTemplatePeriodTaskMonth;
                        txtPeriodRemainder.Text = T.ActionTemplatePeriodTargetMonth;
                    }
                    else
                    {
                        txtPeriodDescription.Text = T.ActionTemplatePeriodProjectMonth;
                        txtPeriodRemainder.Text = T.ActionTemplatePeriodProjectTargetMonth;
                    }
                    break;

                case TemplatePeriodType.Week:
                    if (isTask)
                    {
                        txtPeriodDescription.Text = T.ActionTemplatePeriodTaskWeek;
                        txtPeriodRemainder.Text = T.ActionTemplatePeriodTargetWeek;
                    }
                    else
                    {
                        txtPeriodDescription.Text = T.ActionTemplatePeriodProjectWeek;
                        txtPeriodRemainder.Text = T.ActionTemplatePeriodProjectTargetWeek;
                    }
                    break;

                case TemplatePeriodType.Day:
                    if (isTask)
                    {
                        txtPeriodDescription.Text = T.ActionTemplatePeriodTaskDay;
                        txtPeriodRemainder.Text = T.ActionTemplatePeriodTargetDay;
                    }
                    else
                    {
                        txtPeriodDescription.Text = T.ActionTemplatePeriodProjectDay;
                        txtPeriodRemainder.Text = T.ActionTemplatePeriodProjectTargetDay;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows or hides the scheduling parts. All schedule fields are collapsed for
        /// TemplateType.Template. The create-in-advance box and the inner creation-type inputs
        /// appear only for RecuringRegular. A non-template Item returns early and keeps the last
        /// layout.
        /// </summary>
        private void UpdateVisibility()
        {
            IActionTemplate template = Item as IActionTemplate;
            if (template == null)
            {
                return;
            }
            Visibility scheduleVisibility = template.TemplateType != TemplateType.Template
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
            gridStartDate.Visibility = scheduleVisibility;
            gridEndDate.Visibility = scheduleVisibility;
            borderPeriod.Visibility = scheduleVisibility;
            gridCreateAsDoAsap.Visibility = scheduleVisibility;
            borderPeriodCreationType.Visibility = scheduleVisibility;
            Visibility createPeriodsInAdvanceVisibility = template.TemplateType == TemplateType.RecuringRegular
                                                       ? Visibility.Visible
                                                       : Visibility.Collapsed;
            borderCreatePeriodsInAdvance.Visibility = createPeriodsInAdvanceVisibility;
            switch (template.PeriodType)
            {
                case TemplatePeriodType.Week:
                    comboPeriodCreationType.Visibility = Visibility.Collapsed;
                    // For weekly templates the weekday combo follows the task-only visibility, so
                    // it is shown only for task templates.
                    comboPeriodCreationTypeDay.Visibility = createPeriodsInAdvanceVisibility;
                    textPeriodCreationPoint.Visibility = Visibility.Collapsed;
                    break;

                case TemplatePeriodType.Month:
                    // isDay is true when no WeekMask bit is set; the creation-point text box then
                    // replaces the weekday combo. For example, a RecuringRegular monthly template
                    // with any WeekMask bit set shows both combos and hides the text box. For any
                    // other template type, all three stay collapsed.
                    bool isDay = (template.PeriodCreationType & TemplatePeriodCreationType.WeekMask) ==
                                 0;
                    comboPeriodCreationType.Visibility = createPeriodsInAdvanceVisibility;
                    comboPeriodCreationTypeDay.Visibility = isDay ? Visibility.Collapsed : createPeriodsInAdvanceVisibility;
                    textPeriodCreationPoint.Visibility = isDay ? createPeriodsInAdvanceVisibility : Visibility.Collapsed;
                    break;

                // Weekday and Day periods get no creation-type inputs, so all three are hidden.
                case TemplatePeriodType.Weekday:
                    comboPeriodCreationType.Visibility = Visibility.Collapsed;
                    comboPeriodCreationTypeDay.Visibility = Visibility.Collapsed;
                    textPeriodCreationPoint.Visibility = Visibility.Collapsed;
                    break;

                case TemplatePeriodType.Day:
                    comboPeriodCreationType.Visibility = Visibility.Collapsed;
                    comboPeriodCreationTypeDay.Visibility = Visibility.Collapsed;
                    textPeriodCreationPoint.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Rebinds first and then refreshes text and visibility from the template. UpdateControls
        /// uses the reverse order and rebinds last.
        /// </summary>
        private void PeriodTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateBinding();
            UpdateText();
            UpdateVisibility();
        }

        /// <summary>
        /// A weekday or ordinal change can switch the Month layout between the weekday combo and
        /// the creation-point text, so only visibility is recomputed.
        /// </summary>
        private void ComboPeriodCreationTypeDaySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateVisibility();
        }

        /// <summary>
        /// Same reason as the weekday combo handler: only the Month layout can change here.
        /// </summary>
        private void ComboPeriodCreationTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateVisibility();
        }
    }
}
