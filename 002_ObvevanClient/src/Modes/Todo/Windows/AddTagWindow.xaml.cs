using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Todo.Windows
{
	/// <summary>
	/// Asks for a new tag: its title, the tags it belongs under and its colour.
	/// </summary>
	internal partial class AddTagWindow
	{
		/// <summary>
		/// The parent tags chosen in the tag editor.
		/// </summary>
		private readonly TagList parentTags = new TagList(null);

		internal AddTagWindow(string title, ClientCommunicator communicator)
		{
			this.InitializeComponent();

			if(ManagerCore.Settings.DisplayScaling!=ScalingType.Scaling100)
			{
				double scaleRate = (int)ManagerCore.Settings.DisplayScaling / 100.0;
				this.adorner.LayoutTransform = new ScaleTransform(scaleRate, scaleRate);
			}

			this.textBoxName.Text = title;
			// A parent is picked from the tags there are; no tag is made from here.
			this.listBoxParents.AllowCreateTag = false;
			this.listBoxParents.Tags = (ObservableCollection<ITag>)communicator.Tags;
			this.listBoxParents.SelectedTags = this.parentTags;

			this.Title = Translations.Translate("NEW_TAG_TITLE");
			this.buttonOk.Content = Translations.Translate("OK");
			this.buttonCancel.Content = Translations.Translate("CANCEL");

			HelpProvider.SetHelp(WindowTitles.NameHelpTitle(), Translations.Translate("TagNameHelp"), WindowTitles.NameHelpTitle(), this.imageName, this.textBoxName);
			HelpProvider.SetHelp(WindowTitles.ParentHelpTitle(), Translations.Translate("TagParentHelp"), null, this.imageParents, this.listBoxParents);
			HelpProvider.SetHelp(WindowTitles.ColorHelpTitle(), Translations.Translate("TagColorHelp"), WindowTitles.ColorHelpTitle(), this.imageColor, this.buttonColor);
		}

		public string TagTitle
		{
			get { return this.textBoxName.Text; }
		}

		public IList<ITag> ParentTags
		{
			get { return this.parentTags; }
		}

		public RgbColor Color
		{
			get { return this.buttonColor.Color; }
		}

		private void ButtonOkClick(object sender, RoutedEventArgs e)
		{
			// An empty title closes the dialog with false, the same as Cancel.
			DialogResult = this.textBoxName.Text.Length > 0;
		}

		private void ButtonCancelClick(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed(e);

			this.listBoxParents.Dispose();
		}
	}
}
