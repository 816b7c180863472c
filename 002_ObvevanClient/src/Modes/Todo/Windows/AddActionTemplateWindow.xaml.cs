using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Todo.Windows
{
	/// <summary>
	/// Interaction logic for AddActionTemplateWindow.xaml
	/// </summary>
	internal partial class AddActionTemplateWindow
	{
		/// <summary>
		/// A fresh template that the detail control edits directly. Every getter below except
		/// ActionTitle reads from it after the dialog closes.
		/// </summary>
		private readonly IActionTemplate action;

		internal AddActionTemplateWindow(CommunicatorBase communicator)
		{
			this.InitializeComponent();
			
			if(ManagerCore.Settings.DisplayScaling!=ScalingType.Scaling100)
			{
				// The setting's numeric value is a percentage. For example, 150 becomes a 1.5
				// scale. Scaling100 skips the transform.
				double scaleRate = (int)ManagerCore.Settings.DisplayScaling / 100.0;
				this.adorner.LayoutTransform = new ScaleTransform(scaleRate, scaleRate);
			}

			this.action = new Core.Poco.ActionTemplate();
			detailControl.Tags = (System.Collections.ObjectModel.ObservableCollection<ITag>)communicator.Tags;
			detailControl.Projects = communicator.TorlaLin.GetProjects();
			// The control edits this object directly, so the values the user enters land in the
			// template.
			detailControl.Item = action;

			this.Title = Translations.Translate("NEW_REPETITIVE_TASK_TITLE");
			HelpProvider.SetHelp(WindowTitles.RepetitiveTaskNameHelpTitle(), WindowTitles.RepetitiveTaskNameHelp(), WindowTitles.RepetitiveTaskNameHelpTitle(), image1, this.textBoxName);
			this.buttonOk.Content = Translations.Translate("OK");
			this.buttonCancel.Content = Translations.Translate("CANCEL");
		}

		/// <summary>
		/// Gets the title of the new action
		/// </summary>
		internal string ActionTitle
		{
			// The name is read from the text box, not from the template.
			get { return this.textBoxName.Text; }
		}

		/// <summary>
		/// Gets the description of the action
		/// </summary>
		internal string Notes
		{
			get { return this.action.Notes; }
		}

		/// <summary>
		/// Gets the number of periods to create in advance
		/// </summary>
		internal int CreatePeriodsInAdvance
		{
			get { return this.action.CreatePeriodsInAdvance; }
		}

		/// <summary>
		/// Gets the end date of the periods
		/// </summary>
		internal System.DateTime? EndDate
		{
			get { return this.action.EndDate; }
		}

		/// <summary>
		/// Gets a value indicating whether to create the action as a "DO IT NOW" action
		/// </summary>
		internal bool CreateAsDoAsap
		{
			get { return this.action.CreateAsDoAsap; }
		}

		/// <summary>
		/// Gets the period of the action
		/// </summary>
		internal int Period
		{
			get { return this.action.Period; }
		}

		/// <summary>
		/// Gets the project of the action
		/// </summary>
		internal IProject Project
		{
			get { return this.action.Project; }
		}

		/// <summary>
		/// Gets the period creation point
		/// </summary>
		internal int PeriodCreationPoint
		{
			get { return this.action.PeriodCreationPoint; }
		}

		/// <summary>
		/// Gets the period creation type
		/// </summary>
		internal TemplatePeriodCreationType PeriodCreationType
		{
			get { return this.action.PeriodCreationType; }
		}

		/// <summary>
		/// Gets the period type
		/// </summary>
		internal TemplatePeriodType PeriodType
		{
			get { return this.action.PeriodType; }
		}

		/// <summary>
		/// Gets the start date
		/// </summary>
		internal System.DateTime StartDate
		{
			get { return this.action.StartDate; }
		}

		/// <summary>
		/// Gets the template type
		/// </summary>
		internal TemplateType TemplateType
		{
			get { return this.action.TemplateType; }
		}

		/// <summary>
		/// Gets the tags of the action
		/// </summary>
		internal IEnumerable<ITag> Tags
		{
			get { return action.Tags; }
		}

		private void ButtonOkClick(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the dialog. An empty name therefore closes it with
			// false, the same as Cancel, rather than keeping it open.
			DialogResult = this.textBoxName.Text.Length > 0;
		}

		private void ButtonCancelClick(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);

            // The detail control is disposed once the window has closed, so this window cannot be
            // shown again.
            this.detailControl.Dispose();
        }
    }
}
