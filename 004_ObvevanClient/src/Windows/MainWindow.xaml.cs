using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Odyssey.Controls;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Client.Modes.Todo.Windows;
using Obvevan.Client.Modes.Users.Windows;
using Obvevan.Client.Printing;
using Obvevan.Core;
using Obvevan.Core.Poco;
using MessageBox = System.Windows.MessageBox;

namespace Obvevan.Client.Windows
{
	internal sealed partial class MainWindow : RibbonWindow
	{
		/// <summary>
		/// Only set through the Communicator property so event handlers move with it; null is shown
		/// the same way as a locked state.
		/// </summary>
		ClientCommunicator communicator;
		readonly ObvevanApplication app;
		/// <summary>
		/// Stays false until message 0x0083 has arrived in WndProc, so OnLocationChanged ignores
		/// location changes reported before that point.
		/// </summary>
		bool canValidateOffset;
		/// <summary>
		/// NegativeInfinity marks an offset that has not been measured yet; OnLocationChanged fills
		/// both offsets once and OnClosing adds them to the saved position.
		/// </summary>
		double leftOffset = Double.NegativeInfinity;
		double topOffset = Double.NegativeInfinity;

		public MainWindow(ObvevanApplication app)
		{
			InitializeComponent();

			// The enum's integer value is read as a percentage, so a value of 125 gives a uniform
			// scale of 1.25 on the adorner's layout; 100 percent skips the transform.
			if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
			{
				double scaling = ((int)ManagerCore.Settings.DisplayScaling)/100.0;
				this.adorner.LayoutTransform = new System.Windows.Media.ScaleTransform(scaling, scaling);
			}

			menuExit.Header = Resources2.LocalizedText401();
			menuSave.Header = Resources2.LocalizedText362();
			menuPrint.Header = Resources2.LocalizedText348();
			tooltipObvevanButton.Title = Resources2.LocalizedText385();
			tooltipObvevanButton.Description = Resources2.LocalizedText383();
			tooltipObvevanButton.Footer = Resources2.LocalizedText384();
			tooltipSave.Title = Resources2.LocalizedText362();
			tooltipSave.Description = Resources2.LocalizedText396();
			tooltipToggleLock.Title = Resources2.LocalizedText372();
			tooltipToggleLock.Description = Resources2.LocalizedText393();
			tooltipSync.Title = Resources2.LocalizedText366();
			tooltipSync.Description = Resources2.LocalizedText397();
			tooltipUndo.Title = Resources2.LocalizedText374();
			tooltipUndo.Description = Resources2.LocalizedText399();
			tooltipRedo.Title = Resources2.LocalizedText355();
			tooltipRedo.Description = Resources2.LocalizedText395();

			this.app = app;

			// Add key bindings to functions	
			System.Windows.Input.InputBinding binding = new System.Windows.Input.InputBinding(AppCommands.Save, new System.Windows.Input.KeyGesture(System.Windows.Input.Key.S, System.Windows.Input.ModifierKeys.Control));
			this.InputBindings.Add(binding);
			binding = new System.Windows.Input.InputBinding(AppCommands.Print, new System.Windows.Input.KeyGesture(System.Windows.Input.Key.P, System.Windows.Input.ModifierKeys.Control));
			this.InputBindings.Add(binding);

			// Add command bindings for project / issue handling
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.CreateProject, CreateProjectExecuted, CreateProjectCanExecute));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.TagProject, TagProjectExecuted, TagProjectCanExecute));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.RemoveProject, RemoveProjectExecuted, RemoveProjectCanExecute));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.CreateIssue, CreateIssueExecuted, CreateIssueCanExecute));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.DuplicateIssue, DuplicateIssueExecuted, DuplicateIssueCanExecute));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.ConvertSelectedTask, ConvertIssueToTemplateExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.DeleteIssue, DeleteIssueExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.CreateTemplate, CreateTemplateExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.CreateTag, CreateTagExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.Print, PrintExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.Save, SaveExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.Sync, SyncExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.ToggleLock, ToggleLockExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.RemoveTag, TagRemoveExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.CreateUser, CreateUserExecuted));
			this.CommandBindings.Add(new System.Windows.Input.CommandBinding(AppCommands.CreateUserContactGroup, CreateUserContactGroupExecuted));

			// Wire up sub elements with corresponding commands
			buttonSave.Command = AppCommands.Save;
			menuSave.Command = AppCommands.Save;
			menuPrint.Command = AppCommands.Print;

			// List order sets the order of the ribbon tabs and the outlook sections.
			List<ModeBase> modes = new List<ModeBase> { new TodoMode(), new UserMode(), new AboutMode() };

			foreach (ModeBase mode in modes)
			{
				RibbonBase ribbon = mode.GetRibbon();

				// A mode may have no ribbon, in which case it only gets a section.
				if (ribbon != null)
				{
					ribbonBar.Tabs.Add(ribbon);
					ribbon.ModeBase = mode;
				}

				// A section is added for every mode even when GetSectionContent returns null and
				// the section has no content.
				ObvevanSection section = new ObvevanSection {Image = ExtensionHelper.LoadBitmap(mode.GetImageLocation()), ModeBase = mode, Header = mode.GetTitle()};

				ModeControl control = mode.GetSectionContent();

				if (control != null)
				{
					control.ModeBase = mode;
					section.Content = control;
				}

				outlookBar.Sections.Add(section);
			}
		}

		/// <summary>
		/// The setter detaches from the old instance before storing the new one, then attaches and
		/// updates the UI, so events from a replaced communicator no longer reach this window.
		/// </summary>
		internal ClientCommunicator Communicator
		{
			get { return communicator; }
			set
			{
				this.OnCommunicatorChanging();
				this.communicator = value;
				this.OnCommunicatorChanged();
			}
		}

		private void OnCommunicatorChanging()
		{
			if (communicator != null)
			{
				communicator.Locked -= OnLock;
				communicator.Unlocked -= OnUnlock;
				communicator.HasChangesChanged -= OnHasChangesChanged;
				communicator.HasUndoChanged -= OnHasUndoChanged;
			}
		}

		private void OnCommunicatorChanged()
		{
			if (communicator != null)
			{
				communicator.Locked += OnLock;
				communicator.Unlocked += OnUnlock;
				communicator.HasChangesChanged += OnHasChangesChanged;
				communicator.HasUndoChanged += OnHasUndoChanged;
			}

			// Runs even when the new value is null, so the window falls into the locked view with
			// undo and redo disabled.
			this.UpdateAfterLockChanged();

			// Every mode gets the communicator, but only the selected section's main content is
			// updated here; other content controls receive it when they are selected in
			// OutlookBarSelectedSectionChanged.
			foreach (ObvevanSection section in outlookBar.Sections)
			{
				section.ModeBase.Communicator = communicator;

				if (section.IsSelected)
				{
					section.ModeBase.GetMainContent().Communicator = communicator;
				}
			}
		}

		private void OnUnlock()
		{
			UpdateAfterLockChanged();
		}

		/// <summary>
		/// The outlook-bar layout is saved before UpdateAfterLockChanged collapses the bar, so the
		/// width and button count recorded are the ones the user last saw.
		/// </summary>
		private void OnLock()
		{
			SaveOutlookbarSettings();
			UpdateAfterLockChanged();
		}

		private void OnHasChangesChanged()
		{
			this.UpdateTitle();
		}

		private void OnHasUndoChanged()
		{
			this.UpdateUndoRedo();
		}

		/// <summary>
		/// Both buttons are disabled unless a communicator with a core exists and is unlocked.
		/// </summary>
		private void UpdateUndoRedo()
		{
			if (communicator != null && communicator.Core != null && !communicator.IsLocked)
			{
				this.buttonUndo.IsEnabled = communicator.Core.IsUndoPossible;
				this.buttonRedo.IsEnabled = communicator.Core.IsRedoPossible;
			}
			else
			{
				this.buttonUndo.IsEnabled = false;
				this.buttonRedo.IsEnabled = false;
			}
		}

		/// <summary>
		/// The title is the executing assembly's version with " - Locked" when there is no
		/// communicator or it is locked, otherwise " *" when the core has unsaved changes; locked
		/// takes precedence over changes.
		/// </summary>
		private void UpdateTitle()
		{
			string title = "Obvevan " + Assembly.GetExecutingAssembly().GetName().Version;

			if (communicator == null || communicator.IsLocked)
			{
				title += " - Locked";
			}
			else if(communicator.Core != null && communicator.Core.HasChanges)
			{
				title += " *";
			}

			this.Title = title;
		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			// A saved tree width of 5 or less means SaveOutlookbarSettings stored 0 for a
			// minimized bar, so the bar is restored minimized rather than given that width.
			outlookBar.MaxNumberOfButtons = ManagerCore.Settings.FullSectionEntries;

			if (ManagerCore.Settings.TreeViewWidth > 5)
			{
				outlookBar.Width = ManagerCore.Settings.TreeViewWidth;
			}
			else
			{
				outlookBar.IsMaximized = false;
			}

			// A negative width or height is the -1 marker written by OnClosing for a maximized
			// window.
			if (ManagerCore.Settings.WindowPositionWidth < 0 || ManagerCore.Settings.WindowPositionHeight < 0)
			{
				this.WindowState = WindowState.Maximized;
			}
			else if (ManagerCore.Settings.WindowPositionWidth > 0 && ManagerCore.Settings.WindowPositionHeight > 0)
			{
				// A saved position near or past the primary screen's right or bottom edge is
				// pulled back. For example, with a 1920-wide screen and a saved width of 800, a
				// left of 1800 exceeds 1720 and becomes 1120.
				if (ManagerCore.Settings.WindowPositionLeft < 0)
				{
					ManagerCore.Settings.WindowPositionLeft = 0;
				}
				if (ManagerCore.Settings.WindowPositionTop < 0)
				{
					ManagerCore.Settings.WindowPositionTop = 0;
				}
				if (ManagerCore.Settings.WindowPositionLeft > SystemParameters.PrimaryScreenWidth - 200 ||
					ManagerCore.Settings.WindowPositionTop > SystemParameters.PrimaryScreenHeight - 200)
				{
					ManagerCore.Settings.WindowPositionLeft = SystemParameters.PrimaryScreenWidth - ManagerCore.Settings.WindowPositionWidth;
					ManagerCore.Settings.WindowPositionTop = SystemParameters.PrimaryScreenHeight - ManagerCore.Settings.WindowPositionHeight;
				}

				this.Width = ManagerCore.Settings.WindowPositionWidth;
				this.Height = ManagerCore.Settings.WindowPositionHeight;
				this.Left = ManagerCore.Settings.WindowPositionLeft;
				this.Top = ManagerCore.Settings.WindowPositionTop;
			}
			else
			{
				// A width or height of zero means no size was saved, so the window takes 70% of
				// the primary screen and is centered. On 1920x1080 that is 1344x756 at left 288
				// and top 162. Only left and top are written back, because OnLocationChanged
				// measures its offsets against them.
				this.Width = SystemParameters.PrimaryScreenWidth * 0.7;
				this.Height = SystemParameters.PrimaryScreenHeight * 0.7;
				this.Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
				this.Top = (SystemParameters.PrimaryScreenHeight - this.Height) / 2;
				ManagerCore.Settings.WindowPositionLeft = this.Left;
				ManagerCore.Settings.WindowPositionTop = this.Top;
			}
		}

		protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// Only arms the offset measurement; the message is always passed on to the base
			// handler.
			if (msg == 0x0083)
			{
				canValidateOffset = true;
			}

			return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
		}

		/// <summary>
		/// On the first location change after the flag is set, this records how far the actual Left
		/// and Top differ from the stored position. OnClosing adds that difference back. For
		/// example, a stored left of 100 that shows up as 108 gives an offset of -8, so closing at
		/// 108 saves 100 again.
		/// </summary>
		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);

			if (canValidateOffset)
			{
				if (leftOffset == Double.NegativeInfinity || topOffset == Double.NegativeInfinity)
				{
					leftOffset = ManagerCore.Settings.WindowPositionLeft - this.Left;
					topOffset = ManagerCore.Settings.WindowPositionTop - this.Top;
				}
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			// Terminate runs before the communicator is cleared, and clearing it afterwards
			// detaches this window's event handlers.
			if (ManagerCore.Settings.TerminateOnWindowClose)
			{
				app.Terminate();
			}

			this.Communicator = null;
		}

		private void UpdateAfterLockChanged()
		{
			if (communicator != null)
			{
				// The lock button's icon follows the state only when a communicator exists; with
				// none it keeps its previous image.
				buttonToggleLock.SmallImage = communicator.IsLocked ? ExtensionHelper.LoadBitmap("lock-24.png") : ExtensionHelper.LoadBitmap("unlock-24.png");
			}

			// The sync drop-down is rebuilt from scratch on every lock change so it matches the
			// current synchronizer list.
			buttonSync.Items.Clear();

			if (communicator != null && !communicator.IsLocked)
			{
				// The default synchronizer and entries without a Synchronizer are left out. The
				// rest get key tips "1", "2", "3" and so on in list order, and each item carries
				// its synchronizer in Tag for SyncItemClick.
				ConfiguredSynchronizer defaultSynchronizer = communicator.Core.GetDefaultSynchronizer();
				int counter = 1;

				foreach (ConfiguredSynchronizer synchronizer in communicator.Core.Synchronizers)
				{
					if (synchronizer != defaultSynchronizer && synchronizer.Synchronizer != null)
					{
						// Create a new button
						RibbonMenuItem button = new RibbonMenuItem { Header = synchronizer.Settings.Name, Tag = synchronizer };
						button.Click += SyncItemClick;
						KeyTip.SetKey(button, counter.ToString());
						buttonSync.Items.Add(button);
						counter++;
					}
				}

				outlookBar.Visibility = Visibility.Visible;
				mainContent.Visibility = Visibility.Visible;

				// This removes the locked-notice TextBlocks added by the else branch. Decrementing
				// i after each removal keeps the element that moved into slot i from being
				// skipped.
				for (int i = 0; i < dockPanel.Children.Count; i++)
				{
					if (dockPanel.Children[i] is System.Windows.Controls.TextBlock)
					{
						dockPanel.Children.RemoveAt(i);
						i--;
					}
				}
			}
			else
			{
				outlookBar.Visibility = Visibility.Collapsed;
				mainContent.Visibility = Visibility.Collapsed;
				// The locked view hides both panels and shows a bold notice in their place.
				dockPanel.Children.Add(new System.Windows.Controls.TextBlock { Text = Resources2.LocalizedText423(), FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center, Padding = new Thickness(0, 10, 0, 0) });
			}

			// With no extra synchronizers the drop-down would be empty, so it is collapsed.
			buttonSync.Visibility = buttonSync.Items.Count >= 1 ? Visibility.Visible : Visibility.Collapsed;

			// The lock check runs after the UI has been updated; closing triggers OnClosing, which
			// saves settings and executes Save.
			if (communicator != null && communicator.IsLocked && ManagerCore.Settings.HideObvevanWhenLocked)
			{
				this.Close();
			}

			this.UpdateTitle();
			this.UpdateUndoRedo();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (this.WindowState != WindowState.Minimized)
			{
				// Position is not saved while minimized. A maximized window stores -1 for width
				// and height, which OnInitialized reads back as maximized.
				ManagerCore.Settings.WindowPositionLeft = this.Left + leftOffset;
				ManagerCore.Settings.WindowPositionTop = this.Top + topOffset;
				ManagerCore.Settings.WindowPositionWidth = this.WindowState == WindowState.Maximized ? -1 : this.ActualWidth;
				ManagerCore.Settings.WindowPositionHeight = this.WindowState == WindowState.Maximized ? -1 : this.ActualHeight;
			}

			if(communicator != null && !communicator.IsLocked)
			{
				// When locked, the bar is already collapsed and OnLock has saved its layout, so
				// saving again is skipped.
				SaveOutlookbarSettings();
			}

			// The window is minimized before saving, and false is passed so SaveExecuted saves
			// without running a sync.
			this.WindowState = WindowState.Minimized;

			AppCommands.Save.Execute(false, this);

			base.OnClosing(e);
		}

		private void SaveOutlookbarSettings()
		{
			ManagerCore.Settings.FullSectionEntries = outlookBar.MaxNumberOfButtons;
			// A value of 0 marks a minimized bar; OnInitialized treats anything up to 5 as
			// minimized.
			ManagerCore.Settings.TreeViewWidth = outlookBar.IsMaximized ? (int)this.outlookBar.ActualWidth : 0;
		}

		private void SyncItemClick(object sender, RoutedEventArgs e)
		{
			// The Tag holds the ConfiguredSynchronizer stored when UpdateAfterLockChanged built
			// the menu item.
			var synchronizer = ((System.Windows.Controls.MenuItem)sender).Tag as ConfiguredSynchronizer;
			AppCommands.Sync.Execute(synchronizer, this);
		}

		/// <summary>
		/// Creating a project, tagging a project, creating an issue and duplicating an issue are
		/// always enabled; the other commands without a CanExecute handler are also always enabled
		/// by WPF.
		/// </summary>
		private static void CreateProjectCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void CreateIssueExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			app.ShowAddActionWindow(string.Empty);
		}

		private static void TagProjectCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private static void CreateIssueCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private static void DuplicateIssueCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Enabled only when the selected filter is a ReviewProjectFilter; otherwise CanExecute
		/// keeps its default of false.
		/// </summary>
		private void RemoveProjectCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			var filter = communicator?.SelectedActionFilter as ReviewProjectFilter;

			if (filter != null)
			{
				e.CanExecute = true;
			}
		}

		private void DuplicateIssueExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			this.DuplicateAction(e.Parameter as IAction);
		}

		private void ConvertIssueToTemplateExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			this.ConvertActionToTemplate(e.Parameter as IAction);
		}

		private void DeleteIssueExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// The command parameter is the action to remove; anything other than an IAction
			// arrives as null.
			communicator.TodoManager.PruneAction(e.Parameter as IAction);
		}

		private void DuplicateAction(IAction action)
		{
			communicator.TodoManager.DuplicateAction(action);
		}

		private void ConvertActionToTemplate(IAction action)
		{
			communicator.TodoManager.ConvertActionToTemplate(action);
		}

		private void CreateTemplateExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			AddActionTemplateWindow window = new AddActionTemplateWindow(communicator);

			if (window.ShowDialog() == true)
			{
				communicator.TodoManager.AddActionTemplate(window.ActionTitle, window.Notes, window.Tags, window.CreatePeriodsInAdvance, window.EndDate, window.Period, window.PeriodCreationPoint, window.PeriodCreationType, window.PeriodType, window.StartDate, window.TemplateType, window.CreateAsDoAsap);
			}
		}

		private void CreateTagExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			AddTagWindow window;

			// A string parameter pre-fills the new tag's title; any other parameter opens the
			// dialog with an empty title.
			if (e.Parameter is string)
			{
				window = new AddTagWindow((string)e.Parameter, communicator);
			}
			else
			{
				window = new AddTagWindow(string.Empty, communicator);
			}

			if (window.ShowDialog() == true)
			{
				communicator.TodoManager.AddTag(window.TagTitle, window.ParentTags, window.Color);
			}
		}

		private void CreateUserExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			AddUserWindow window = new AddUserWindow();

			if (window.ShowDialog() == true)
			{
				communicator.UserManager.AddUser(window.Firstname, window.Lastname);
			}
		}

		private void CreateUserContactGroupExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			AddUserContactGroupWindow window;

			// Works like CreateTagExecuted: a string parameter becomes the initial title of the
			// contact group.
			if (e.Parameter is string)
			{
				window = new AddUserContactGroupWindow((string)e.Parameter, communicator);
			}
			else
			{
				window = new AddUserContactGroupWindow(string.Empty, communicator);
			}

			if (window.ShowDialog() == true)
			{
				communicator.UserManager.AddUserContactGroup(window.TagTitle, window.DaysPerContact);
			}
		}

		private void TagRemoveExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			communicator.TodoManager.RemoveTag((ITag)e.Parameter);
		}

		/// <summary>
		/// Passing null as the project opens the dialog for a new project; TagProjectExecuted
		/// passes an existing one to edit it.
		/// </summary>
		private void CreateProjectExecuted(object sender, RoutedEventArgs e)
		{
			AddProjectWindow window = new AddProjectWindow(communicator, null);

			if (window.ShowDialog() == true)
			{
				communicator.TodoManager.AddProject(window.ActionTitle, window.Tags, window.Color);
			}
		}

		private void RemoveProjectExecuted(object sender, RoutedEventArgs e)
		{
			// The project to remove comes from the selected filter, matching the check in
			// RemoveProjectCanExecute.
			var filter = communicator.SelectedActionFilter as ReviewProjectFilter;

			if (filter != null)
			{
				communicator.TodoManager.RemoveProject(filter.GetProject());
			}
		}

		private void TagProjectExecuted(object sender, RoutedEventArgs e)
		{
			var filter = communicator.SelectedActionFilter as ReviewProjectFilter;
			if (filter != null && filter.GetProject() != null)
			{
				AddProjectWindow window = new AddProjectWindow(communicator, filter.GetProject());

				if (window.ShowDialog() == true)
				{
					// The dialog's values are written straight onto the project. The tag list is
					// cleared and refilled so the project ends up with exactly the tags chosen in
					// the dialog.
					filter.GetProject().Title = window.ActionTitle;
					filter.GetProject().Tags.Clear();
					filter.GetProject().Tags.AddRange(window.Tags);
					filter.GetProject().Color = window.Color;
				}
			}
		}

		private void PrintExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			PrintReportWindow window = new PrintReportWindow();
			// Only the actions that pass the current filter are printed; false is passed through
			// to GetFilteredActions unchanged.
			window.Actions = new List<IItemBase>(communicator.GetFilteredActions(false));

			// With nothing to print, a message box is shown instead of the report window.
			if (window.Actions.Count > 0)
			{
				window.HeaderText = "Excerpt from filter '" + communicator.SelectedActionFilter.GetTitle() + "' at " + DateTime.Now;
				window.Owner = this;
				window.ShowDialog();
			}
			else
			{
				MessageBox.Show(Resources2.LocalizedText187(), Resources2.LocalizedText188());
			}
		}

		private void SaveExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// A bool parameter is used as given, which is how OnClosing saves without syncing. A
			// null or non-bool parameter, as from Ctrl+S or the save button, means save and sync.
			bool performSync = e.Parameter as bool? ?? true;
			communicator?.SaveToFile(performSync);
		}

		private void SyncExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// The parameter is the synchronizer from a drop-down item; anything else becomes null.
			communicator.Sync(e.Parameter as ConfiguredSynchronizer);
		}

		private void ToggleLockExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			ToggleLock();
		}

		/// <summary>
		/// One handler serves both the command and the button click; the resulting Locked or
		/// Unlocked event drives the UI update.
		/// </summary>
		private void ToggleLock()
		{
			if (communicator.IsLocked)
			{
				communicator.Unlock();
			}
			else
			{
				communicator.Lock();
			}
		}

		private void ButtonToggleLockClick(object sender, RoutedEventArgs e)
		{
			ToggleLock();
		}

		private void MenuExitClick(object sender, RoutedEventArgs e)
		{
			// Unlike closing the window, the exit menu terminates the app regardless of
			// TerminateOnWindowClose.
			app.Terminate();
		}

		private void OutlookBarSelectedSectionChanged(object sender, RoutedPropertyChangedEventArgs<OutlookSection> e)
		{
			// The old content is told it is deactivated before it leaves the panel, so mainContent
			// only ever holds the selected section's control.
			ObvevanSection oldSection = e.OldValue as ObvevanSection;

			if(oldSection != null)
			{
				ModeControl oldControl = oldSection.ModeBase.GetMainContent();

				if (oldControl != null)
				{
					oldControl.OnViewDeactivated();
					mainContent.Children.Remove(oldControl);
				}
			}

			ObvevanSection newSection = e.NewValue as ObvevanSection;

			if(newSection != null)
			{
				ModeControl newControl = newSection.ModeBase.GetMainContent();

				if (newControl != null)
				{
					mainContent.Children.Add(newControl);

					// Assignments happen only when the value differs, so a control that already
					// has the current communicator or mode is not reassigned. This is also how
					// content skipped in OnCommunicatorChanged catches up.
					if (newControl.Communicator != communicator)
					{
						newControl.Communicator = communicator;
					}

					if (newControl.ModeBase != newSection.ModeBase)
					{
						newControl.ModeBase = newSection.ModeBase;
					}

					// Activation is signalled last, after the control is in the tree and has its
					// communicator and mode.
					newControl.OnViewActiveted();
				}
			}
		}

		private void ButtonUndoClick(object sender, RoutedEventArgs e)
		{
			// Undo and redo go straight to the core; UpdateUndoRedo keeps these buttons disabled
			// when the core is missing or the communicator is locked.
			communicator.Core.Undo();
		}

		private void ButtonRedoClick(object sender, RoutedEventArgs e)
		{
			communicator.Core.Redo();
		}
	}
}
