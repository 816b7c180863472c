/*
 * Collects a new action template. The detail control is given a freshly created ActionTemplate as
 * its Item, while the name comes from a separate text box. The read-only properties forward to
 * that template object, not to the detail control, which is disposed when the window closes.
 */
namespace Obvevan.Client.Modes.Todo.Windows
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using Obvevan.Addins.Sdk;
    using Obvevan.Client.Controls;
    using Obvevan.Core;
    using Obvevan.Core.Poco;

    internal partial class AddActionTemplateWindow
    {
        /// <summary>
        /// Created in the constructor and handed to detailControl as its Item; every template
        /// property below reads from it.
        /// </summary>
        private readonly IActionTemplate action;

        internal AddActionTemplateWindow(CommunicatorBase communicator)
        {
            this.InitializeComponent();
            if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
            {
                double scale = (int) ManagerCore.Settings.DisplayScaling / 100d;
                adorner.LayoutTransform = new ScaleTransform(scale, scale);
            }

            this.action = new Core.Poco.ActionTemplate();
            detailControl.Tags = communicator.Tags;
            detailControl.Item = action;
            this.Title = Resources2.LocalizedText067();
            HelpProvider.SetHelp(Resources2.LocalizedText048(), Resources2.LocalizedText049(), Resources2.LocalizedText048(),
                                 image1, this.textBoxName);

            this.buttonOk.Content = Resources2.LocalizedText061();
            this.buttonCancel.Content = Resources2.LocalizedText060();
        }

        /// <summary>
        /// Taken from the name box rather than from the template object.
        /// </summary>
        internal string ActionTitle
        {
            get { return this.textBoxName.Text; }
        }

        internal string Notes
        {
            get { return action.Notes; }
        }


        internal int CreatePeriodsInAdvance
        {
            get { return action.CreatePeriodsInAdvance; }
        }

        internal DateTime? EndDate
        {
            get { return action.EndDate; }
        }

        internal bool CreateAsDoAsap
        {
            get { return action.CreateAsDoAsap; }
        }

        internal int Period
        {
            get { return action.Period; }
        }

        internal int PeriodCreationPoint
        {
            get { return action.PeriodCreationPoint; }
        }

        internal TemplatePeriodCreationType PeriodCreationType
        {
            get { return action.PeriodCreationType; }
        }

        internal TemplatePeriodType PeriodType
        {
            get { return action.PeriodType; }
        }

        internal DateTime StartDate
        {
            get { return action.StartDate; }
        }

        internal TemplateType TemplateType
        {
            get { return action.TemplateType; }
        }

        internal IEnumerable<ITag> Tags
        {
            get { return action.Tags; }
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // An empty name sets DialogResult to false, which closes the dialog just as Cancel
            // does instead of keeping it open.
            DialogResult = textBoxName.Text.Length != 0;
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Disposed after the base close; the template values are still held in action.
            detailControl.Dispose();
        }
    }
}
