/*
 * Collects a new action's title, description, tags, references and an optional type filter, which
 * the caller reads after the dialog closes. The constructor creates a blank action, and its tag
 * and reference collections are handed to the tag list and the references control. It then fills
 * the type combo with the fixed filters, followed by one entry per project. Each combo entry is a
 * stack panel that carries its filter in Tag, and OK copies that filter into SelectedFilter.
 * Whenever the window becomes visible, focus moves to the name box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Core;
using Obvevan.Core.Poco;

namespace Obvevan.Client.Modes.Todo.Windows
{
	/// <summary>
	/// Interaction logic for AddActionWindow.xaml
	/// </summary>
	internal partial class AddActionWindow
	{
		/// <summary>
		/// Never saved by this window. It only holds the Tags and References collections that the
		/// controls work on and that the properties return.
		/// </summary>
		private readonly IAction action;

		internal AddActionWindow(ClientCommunicator communicator, string notes)
		{
			this.InitializeComponent();
			
			if(ManagerCore.Settings.DisplayScaling!=ScalingType.Scaling100)
			{
				// Percentage to factor, e.g. 110 becomes 1.1. Scaling100 leaves the layout
				// unscaled.
				double scaleRate = (int)ManagerCore.Settings.DisplayScaling / 100.0;
				this.adorner.LayoutTransform = new ScaleTransform(scaleRate, scaleRate);
			}

			this.action = new Core.Poco.Action();
			this.listBoxTag.Tags = (System.Collections.ObjectModel.ObservableCollection<ITag>)communicator.Tags;
			// The tag list receives the action's own collection, and the Tags property reads from
			// that same collection.
			this.listBoxTag.SelectedTags = this.action.Tags;
			this.referencesControl.References = action.References;
			
			this.referencesControl.Communicator = communicator;
			// The caller's notes pre-fill the description, which Description returns as edited.
			this.textBoxDescription.Text = notes;
			this.Title = Translations.Translate("NEW_ACTION_TITLE");
			this.buttonOk.Content = Translations.Translate("OK");
			this.buttonCancel.Content = Translations.Translate("CANCEL");
			this.lblChooseType.Text = Translations.Translate("TYPE");

			HelpProvider.SetHelp(WindowTitles.NameHelpTitle(), WindowTitles.ActionNameHelp(), WindowTitles.NameHelpTitle(), this.image1, this.textBoxName);
			HelpProvider.SetHelp(WindowTitles.DescriptionHelpTitle(), WindowTitles.ActionDescriptionHelp(), WindowTitles.DescriptionHelpTitle(), this.image4, this.textBoxDescription);
			HelpProvider.SetHelp(WindowTitles.TagsHelpTitle(), WindowTitles.ActionTagsHelp(), null, this.image2, this.listBoxTag);
			HelpProvider.SetHelp(WindowTitles.ActionTypeHelpTitle(), WindowTitles.ActionTypeHelp(), WindowTitles.ActionTypeHelpTopic(), this.lblChooseType, this.cobChooseType);

			// The fixed filters are added first, in this order, and one ReviewProjectFilter per
			// project follows them.
			this.AddMenuItem(new ProcessThoughtsFilter {Communicator = communicator});
			this.AddMenuItem(new DoNextFilter {Communicator = communicator});
			this.AddMenuItem(new DoTodayFilter {Communicator = communicator});
			this.AddMenuItem(new ReviewDelegatedFilter {Communicator = communicator});
			this.AddMenuItem(new ReviewScheduledFilter {Communicator = communicator});
			this.AddMenuItem(new ReviewSomedayFilter {Communicator = communicator});

			foreach(IProject project in communicator.TorlaLin.GetProjects())
			{
				this.AddMenuItem(new ReviewProjectFilter(project));
			}

			this.IsVisibleChanged+=this.OnVisibleChanged;
		}

		private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// NewValue is a boxed bool, so Equals(true) compares the value. Hiding the window does
			// nothing.
			if(e.NewValue.Equals(true))
			{
				this.Activate();
				// Queued on the dispatcher so the focus call runs after the current visibility
				// change has been handled.
				this.Dispatcher.BeginInvoke((System.Windows.Forms.MethodInvoker)(this.SetFocus), null);
			}
		}

		private void SetFocus()
		{
			this.textBoxName.Focus();
		}

		public ViewFilter SelectedFilter { get; private set; }

		public string ActionTitle
		{
			get { return this.textBoxName.Text; }
		}

		public string Description
		{
			get { return this.textBoxDescription.Text; }
		}

		public IEnumerable<ITag> Tags
		{
			get { return this.action.Tags; }
		}

		public IEnumerable<IReference> References
		{
			get { return this.action.References; }
		}

		/// <summary>
		/// Builds a 16-pixel icon next to the filter title. The filter is stored in the panel's Tag
		/// so that ButtonOkClick can recover it.
		/// </summary>
		private void AddMenuItem(ViewFilter filter)
		{
			var image = ExtensionHelper.LoadBitmap(filter.GetImageUrl());
			var imgMenu = new Image();
			imgMenu.Source = image;
			imgMenu.Width = 16;
			imgMenu.Height = 16;
			var tb = new TextBlock();
			tb.Text = filter.GetTitle();
			tb.Margin = new Thickness(5, 0, 0, 2);
			var sp = new StackPanel();
			sp.Orientation = Orientation.Horizontal;
			sp.Children.Add(imgMenu);
			sp.Children.Add(tb);
			sp.Tag = filter;
			this.cobChooseType.Items.Add(sp);
		}
		
		private void ButtonOkClick(object sender, RoutedEventArgs e)
		{
			// An empty name gives false, so OK then acts like cancel. SelectedFilter is still set
			// below either way.
			DialogResult = (textBoxName.Text.Length > 0);
        	// With no combo selection, SelectedFilter becomes null.
        	var sp = this.cobChooseType.SelectedItem as StackPanel;
        	if(sp!=null)
        	{
        		this.SelectedFilter = sp.Tag as ViewFilter;
        	}
        	else
        	{
        		this.SelectedFilter = null;
        	}
		}
		
		private void ButtonCancelClick(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

        protected override void OnClosed(System.EventArgs e)
        {
            base.OnClosed(e);

            // The tag list is disposed only after the base close handling has run.
            this.listBoxTag.Dispose();
        }
	}
}
