/*
 * Edits a project. When project is null the form is blank; otherwise it is pre-filled with the
 * project's title, color, tags and parent. The caller reads ActionTitle, Tags, Color and
 * ParentProject after the dialog closes. Tags are gathered in a separate TagList rather than in
 * project.Tags. The parent list starts with a translated "none" entry at index 0, followed by the
 * other projects.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Todo.Windows
{
	/// <summary>
	/// Interaction logic for AddProjectWindow.xaml
	/// </summary>
	internal partial class AddProjectWindow
	{
		private readonly TagList tags;

		internal AddProjectWindow(CommunicatorBase communicator, IProject project)
		{
			this.InitializeComponent();
			
			if(ManagerCore.Settings.DisplayScaling!=ScalingType.Scaling100)
			{
				double scaleRate = (int)ManagerCore.Settings.DisplayScaling / 100.0;
				this.adorner.LayoutTransform = new ScaleTransform(scaleRate, scaleRate);
			}

			this.listBoxTag.Tags = (System.Collections.ObjectModel.ObservableCollection<ITag>)communicator.Tags;

			// A separate list, so the tag list control edits this one and not the project's own
			// Tags collection.
			this.tags = new TagList(null);
			if (project != null)
			{
				this.textBoxName.Text = project.Title;
				this.buttonColor.Color = project.Color;
				this.tags.AddRange(project.Tags);
			}

			this.listBoxTag.SelectedTags = this.tags;
			
			this.Title = project == null ? Translations.Translate("NEW_PROJECT_TITLE") : Translations.Translate("PROJECT_PROPERTIES_TITLE");
			this.buttonOk.Content = Translations.Translate("OK");
			this.buttonCancel.Content = Translations.Translate("CANCEL");

			// This entry is a plain string, so choosing it makes ParentProject return null through
			// the as cast.
			this.listBoxParent.Items.Add(Translations.Translate("NONE"));
			foreach (IProject p in communicator.TorlaLin.GetProjects())
			{
				// Leaves out the project being edited, so it cannot be chosen as its own parent.
				if(project!=p)
				{
					this.listBoxParent.Items.Add(p);
				}
			}

			if (project != null && project.Parent != null)
			{
				this.listBoxParent.SelectedItem = project.Parent;
			}
			else
			{
				// A new project, or one without a parent, starts on the "none" entry.
				this.listBoxParent.SelectedIndex = 0;
			}

			HelpProvider.SetHelp(WindowTitles.NameHelpTitle(), WindowTitles.ProjectNameHelp(), WindowTitles.NameHelpTitle(), this.imageName, this.textBoxName);
			HelpProvider.SetHelp(WindowTitles.TagsHelpTitle(), WindowTitles.ProjectTagsHelp(), null, this.imageTags, this.listBoxTag);
			HelpProvider.SetHelp(WindowTitles.ColorHelpTitle(), WindowTitles.ProjectColorHelp(), WindowTitles.ColorHelpTitle(), this.imageColor, this.buttonColor);
			HelpProvider.SetHelp(WindowTitles.ParentHelpTitle(), WindowTitles.ProjectParentHelp(), WindowTitles.ParentHelpTitle(), this.imageParent, this.listBoxParent);
		}

		/// <summary>
		/// Gets the title of the project
		/// </summary>
		public string ActionTitle
		{
			get { return this.textBoxName.Text; }
		}

		/// <summary>
		/// Gets the tags of the project
		/// </summary>
		public IList<ITag> Tags
		{
			get { return this.tags; }
		}
		
		public RgbColor Color
		{
			get { return this.buttonColor.Color; }
		}

		/// <summary>
		/// Gets the new parent of the project.
		/// </summary>
		public IProject ParentProject
		{
			get { return this.listBoxParent.SelectedItem as IProject; }
		}
		
		private void ButtonOkClick(object sender, RoutedEventArgs e)
		{
			// An empty name sets false, which closes the dialog as if cancelled.
			DialogResult = this.textBoxName.Text.Length > 0;
		}

		private void ButtonCancelClick(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);

            // The tag list is disposed after the base close handling has run.
            this.listBoxTag.Dispose();
        }
	}
}
