/*
 * Hosts the ribbon and an outlook-style section bar built from three modes, and mirrors the lock
 * state of an attached Communicator. Assigning Communicator moves four event subscriptions from
 * the old instance to the new one, hands the instance to every mode and to the selected main
 * content, and then refreshes the lock-dependent UI. Lock changes rebuild the sync menu, swap the
 * sections for a locked message, clear selections, and update the title and the undo/redo buttons.
 * Ribbon and keyboard commands are routed through CommandBindings to handlers that open dialogs
 * and pass the results to communicator.TorlaLin or Core. Window size, position and outlook bar
 * layout are read from ManagerCore.Settings on initialization and written back on closing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Odyssey.Controls;
using Obvevan.Addins.Sdk;
using Obvevan.Client.Controls;
using Obvevan.Client.Modes.Todo;
using Obvevan.Client.Modes.Todo.Filters;
using Obvevan.Client.Modes.Todo.Windows;
using Obvevan.Client.Printing;
using Obvevan.Core;
using Obvevan.Core.Poco;
using Obvevan.Client.Modes.Users.Filters;
using Obvevan.Client.Modes.Users.Windows;

namespace Obvevan.Client.Windows
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  internal sealed partial class MainWindow
  {
    /// <summary>
    /// Backing field for Communicator. Most command handlers dereference it directly, so they
    /// assume a Communicator has been assigned before any command runs.
    /// </summary>
    Communicator communicator;

    internal Communicator Communicator
    {
      get
      {
        return this.communicator;
      }

      set
      {
        // The old instance is unsubscribed before the field is replaced, so its events no longer
        // reach this window. Reassigning the same instance unsubscribes and then resubscribes,
        // which leaves exactly one handler per event.
        this.OnCommunicatorChanging();
        this.communicator = value;
        this.OnCommunicatorChanged();
      }
    }

    void OnCommunicatorChanging()
    {
      // Null on the first assignment, so there is nothing to detach yet.
      if (this.communicator != null)
      {
        this.communicator.Locked -= this.OnLock;
        this.communicator.Unlocked -= this.OnUnlock;
        this.communicator.HasChangesChanged -= this.OnHasChangesChanged;
        this.communicator.HasUndoChanged -= this.OnHasUndoChanged;
      }
    }

    void OnCommunicatorChanged()
    {
      if (this.communicator != null)
      {
        this.communicator.Locked += this.OnLock;
        this.communicator.Unlocked += this.OnUnlock;
        this.communicator.HasChangesChanged += this.OnHasChangesChanged;
        this.communicator.HasUndoChanged += this.OnHasUndoChanged;
      }

      // This runs even when the new value is null, and a null communicator takes the locked branch
      // that hides the sections.
      this.UpdateAfterLockChanged();
      foreach (ObvevanSection section in this.outlookBar.Sections)
      {
        section.ModeBase.Communicator = this.communicator;

        if (section.IsSelected)
        {
          // Only the visible section's main content is updated here. Other sections get the
          // communicator when they are selected, in OutlookBarSelectedSectionChanged.
          section.ModeBase.GetMainContent().Communicator = this.communicator;
        }
      }
    }

    void OnUnlock()
    {
      this.UpdateAfterLockChanged();
    }

    void OnLock()
    {
      // The outlook bar layout is captured before the lock is processed. OnClosing saves it only
      // while unlocked, and the lock update may close the window when HideObvevanWhenLocked is
      // set.
      this.SaveOutlookbarSettings();
      this.UpdateAfterLockChanged();
    }

    void OnHasChangesChanged()
    {
      this.UpdateTitle();
    }

    void OnHasUndoChanged()
    {
      this.UpdateUndoRedo();
    }

    void UpdateUndoRedo()
    {
      // Both buttons are disabled when there is no communicator, no Core, or the store is locked.
      // Otherwise they follow Core's undo and redo flags.
      if (this.communicator != null && this.communicator.Core != null && !this.communicator.IsLocked)
      {
        this.buttonUndo.IsEnabled = this.communicator.Core.IsUndoPossible;
        this.buttonRedo.IsEnabled = this.communicator.Core.IsRedoPossible;
      }
      else
      {
        this.buttonUndo.IsEnabled = false;
        this.buttonRedo.IsEnabled = false;
      }
    }

    void UpdateTitle()
    {
      string title = "Obvevan v" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

      if (this.communicator == null || this.communicator.IsLocked)
      {
        title += " - other";
      }
      else if (this.communicator.Core != null && this.communicator.Core.HasChanges)
      {
        title += "*";
      }

      this.Title = title;
    }

    /// <summary>
    /// Used to open the add-action window and to exit the application.
    /// </summary>
    private readonly App app;
    /// <summary>
    /// Set by WndProc when message 0x83 arrives and never reset. Until then, OnLocationChanged does
    /// not measure the position offsets.
    /// </summary>
    private bool canValidateOffset = false;

    public MainWindow(App app)
    {
      this.InitializeComponent();
      if (ManagerCore.Settings.DisplayScaling != ScalingType.Scaling100)
      {
        // The enum's integer value is read as a percentage. For example, a value of 125 gives a
        // ratio of 1.25, which scales the adorner's layout in both directions.
        var ratio = (int)ManagerCore.Settings.DisplayScaling / 100.0;
        this.adorner.LayoutTransform = new ScaleTransform(ratio, ratio);
      }

      this.menuExit.Header = Properties.Resources.GeneralExit;
      this.menuSave.Header = Properties.Resources.GeneralSave;
      this.menuPrint.Header = Properties.Resources.GeneralPrint;

      this.tooltipObvevanButton.Title = Properties.Resources.TooltipObvevanButtonTitle;
      this.tooltipObvevanButton.Description = Properties.Resources.TooltipObvevanButtonDescription;
      this.tooltipObvevanButton.Footer = Properties.Resources.TooltipObvevanButtonFooter;

      this.tooltipSave.Title = Properties.Resources.GeneralSave;
      this.tooltipSave.Description = Properties.Resources.TooltipRibbonSaveDescription;

      this.tooltipToggleLock.Title = Properties.Resources.GeneralToggleLock;
      this.tooltipToggleLock.Description = Properties.Resources.TooltipRibbonLockDescription;
      this.tooltipSync.Title = Properties.Resources.GeneralSync;
      this.tooltipSync.Description = Properties.Resources.TooltipRibbonSyncDescription;

      this.tooltipUndo.Title = Properties.Resources.GeneralUndo;
      this.tooltipUndo.Description = Properties.Resources.TooltipRibbonUndoDescription;

      this.tooltipRedo.Title = Properties.Resources.GeneralRedo;
      this.tooltipRedo.Description = Properties.Resources.TooltipRibbonRedoDescription;

      this.app = app;
      
      InputBinding binding;

      // Only Save (Ctrl+S) and Print (Ctrl+P) get keyboard gestures here. The other commands are
      // raised from the ribbon or menus.
      binding = new InputBinding(Obvevan.Client.CommandBindings.Save, new KeyGesture(Key.S, ModifierKeys.Control));
      this.InputBindings.Add(binding);
      
      binding = new InputBinding(Obvevan.Client.CommandBindings.Print, new KeyGesture(Key.P, ModifierKeys.Control));
      this.InputBindings.Add(binding);

      // A binding registered without a CanExecute handler is reported executable by WPF whenever
      // its Executed handler is present. Only the commands given a CanExecute handler can become
      // disabled.
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.CreateProject, this.CreateProjectExecuted, CreateProjectCanExecute));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.TagProject, this.TagProjectExecuted, TagProjectCanExecute));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.RemoveProject, this.RemoveProjectExecuted, this.RemoveProjectCanExecute));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.CreateIssue, this.CreateIssueExecuted, CreateIssueCanExecute));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.DuplicateIssue, this.DuplicateIssueExecuted, DuplicateIssueCanExecute));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.ConvertIssueToTemplate, this.ConvertIssueToTemplateExecuted));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.DeleteIssue, this.DeleteIssueExecuted));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.CreateTemplate, this.CreateTemplateExecuted));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.CreateTag, this.CreateTagExecuted));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.Print, this.PrintExecuted));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.Save, this.SaveExecuted));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.Sync, this.SyncExecuted));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.ToggleLock, this.ToggleLockExecuted));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.RemoveTag, this.TagRemoveExecuted));
      // CreateUser reuses CreateIssueCanExecute, so creating a user is disabled while the store is
      // locked, just like creating an action.
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.CreateUser, this.CreateUserExecuted, CreateIssueCanExecute));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.CreateUserContactGroup, this.CreateUserContactGroupExecuted));
      this.CommandBindings.Add(new CommandBinding(Obvevan.Client.CommandBindings.RemoveContactGroup, this.RemoveContactGroupExecuted));
      this.buttonSave.Command = Obvevan.Client.CommandBindings.Save;
      this.menuSave.Command = Obvevan.Client.CommandBindings.Save;
      this.menuPrint.Command = Obvevan.Client.CommandBindings.Print;
      
      // The list order sets the order of the ribbon tabs and the sections. Every mode gets a
      // section, but a ribbon tab is added only when GetRibbon returns non-null.
      var modes = new List<ModeBase> { new TodoMode(), new AboutMode(), new UserMode() };

      foreach (var mode in modes)
      {
        var ribbon = mode.GetRibbon();
        if (ribbon != null)
        {
          this.ribbonBar.Tabs.Add(ribbon);
          ribbon.ModeBase = mode;
        }

        var sectionButton = new ObvevanSection { Image = mode.GetImageLocation().LoadBitmap(), ModeBase = mode, Header = mode.GetTitle() };
        var control = mode.GetSectionContent();
        if (control != null)
        {
          control.ModeBase = mode;
          sectionButton.Content = control;
        }

        this.outlookBar.Sections.Add(sectionButton);
      }
    }

    #region Window Events

    /// <summary>
    /// NegativeInfinity means the offset has not been measured yet. OnLocationChanged fills both
    /// values once.
    /// </summary>
    double leftOffset = Double.NegativeInfinity;
    double topOffset = Double.NegativeInfinity;

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);
      this.outlookBar.MaxNumberOfButtons = ManagerCore.Settings.FullSectionEntries;
      // A saved width above 5 is restored. A value of 5 or less, including the 0 that
      // SaveOutlookbarSettings writes for a collapsed bar, leaves the bar collapsed.
      if (ManagerCore.Settings.TreeViewWidth > 5)
      {
        this.outlookBar.Width = ManagerCore.Settings.TreeViewWidth;
      }
      else
      {
        this.outlookBar.IsMaximized = false;
      }

      // A negative width or height is the marker OnClosing writes for a maximized window. When
      // both are positive, the saved bounds are restored. Any zero falls through to the default
      // size.
      if (ManagerCore.Settings.WindowPositionWidth < 0 || ManagerCore.Settings.WindowPositionHeight < 0)
      {
        this.WindowState = WindowState.Maximized;
      }
      else if (ManagerCore.Settings.WindowPositionWidth > 0 && ManagerCore.Settings.WindowPositionHeight > 0)
      {
        // Ensure a factor of validity.
        if (ManagerCore.Settings.WindowPositionLeft < 0)
        {
          ManagerCore.Settings.WindowPositionLeft = 0;
        }

        if (ManagerCore.Settings.WindowPositionTop < 0)
        {
          ManagerCore.Settings.WindowPositionTop = 0;
        }

        // Ensure enough visibility
        if (ManagerCore.Settings.WindowPositionLeft > SystemParameters.PrimaryScreenWidth - 200 || ManagerCore.Settings.WindowPositionTop > SystemParameters.PrimaryScreenHeight - 200)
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
        // Default is 70% of the primary screen, centered. Example: a 1920x1080 screen gives
        // 1344x756 at left 288, top 162. Only left and top are written back to settings.
        this.Width = SystemParameters.PrimaryScreenWidth * 0.7;
        this.Height = SystemParameters.PrimaryScreenHeight * 0.7;
        this.Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
        this.Top = (SystemParameters.PrimaryScreenHeight - this.Height) / 2;
        ManagerCore.Settings.WindowPositionLeft = this.Left;
        ManagerCore.Settings.WindowPositionTop = this.Top;
      }
    }

    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "It will be disposed by the framework")]
    protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      // The message is always passed on to the base implementation; the flag is only observed.
      if (msg == 0x83)
      {
        this.canValidateOffset = true;
      }

      return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
    }

    protected override void OnLocationChanged(EventArgs e)
    {
      base.OnLocationChanged(e);

      if (this.canValidateOffset)
      {
        // Measured once, at the first location change after the flag is set, as the saved position
        // minus the reported position. OnClosing adds it back. Example: saved left 100 and
        // reported left 92 give an offset of 8, so closing at Left 92 stores 100 again.
        if (this.leftOffset == Double.NegativeInfinity || this.topOffset == Double.NegativeInfinity)
        {
          // need to subtract the correct offsets for windows 7
          this.leftOffset = ManagerCore.Settings.WindowPositionLeft - this.Left;
          this.topOffset = ManagerCore.Settings.WindowPositionTop - this.Top;
        }
      }
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);

      // Passing false reaches SaveExecuted as askOverwrite = false, so this final save does not
      // prompt.
      Obvevan.Client.CommandBindings.Save.Execute(false, this);

      if (ManagerCore.Settings.TerminateOnWindowClose)
      {
        this.app.ExitApplication();
      }

      // Clearing the communicator detaches this window's handlers from the instance it was using.
      this.Communicator = null;
    }

    #region Interior methods

    internal void UpdateAfterLockChanged()
    {
      if (this.communicator != null)
      {
        // The small toggle icon shows the current lock state; it is left unchanged when there is
        // no communicator.
        this.buttonToggleLock.SmallImage = (communicator.IsLocked ? "LockSmall" : "UnLockSmall").LoadBitmap();
      }

      // The sync menu is rebuilt on every lock change and when the synchronizers page adds or
      // removes one. The default synchronizer and entries with
      // no Synchronizer instance are left out, and each remaining entry gets a numeric key tip
      // starting at 1.
      this.buttonSync.Items.Clear();
      if (this.communicator != null && !this.communicator.IsLocked)
      {
        var defaultSynchronizer = this.communicator.Core.GetDefaultSynchronizer();
        // Populate synchronize button.
        int i = 1;
        foreach (var synchronizer in this.communicator.Core.Synchronizers)
        {
          if (synchronizer != defaultSynchronizer && synchronizer.Synchronizer != null)
          {
            var item = new RibbonMenuItem();
            item.Header = synchronizer.Settings.Name;
            item.Tag = synchronizer;
            item.Click += this.SyncItemClick;
            // Example: three eligible synchronizers get the key tips "1", "2" and "3"; skipped
            // entries do not consume a number.
            KeyTip.SetKey(item, i.ToString());
            this.buttonSync.Items.Add(item);
            i++;
          }
        }

        this.outlookBar.Visibility = Visibility.Visible;
        this.mainContent.Visibility = Visibility.Visible;

        // Removes every TextBlock in dockPanel, which is how the locked message is cleared. The
        // index is decremented after RemoveAt so that the child shifted into this slot is not
        // skipped.
        for (int i2 = 0; i2 < this.dockPanel.Children.Count; i2++)
        {
          if (this.dockPanel.Children[i2] is TextBlock)
          {
            this.dockPanel.Children.RemoveAt(i2);
            i2--;
          }
        }
      }
      else
      {
        this.outlookBar.Visibility = Visibility.Hidden;
        this.mainContent.Visibility = Visibility.Hidden;
        // Another message block is added on each locked update. The unlock branch removes all of
        // them.
        this.dockPanel.Children.Add(new TextBlock { Text = Properties.Resources.WindowUnlockLocked, FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center, Padding = new Thickness(0, 10, 0, 0) });
      }

      // The sync button is collapsed when locked or when no synchronizer besides the default
      // qualifies.
      this.buttonSync.Visibility = this.buttonSync.Items.Count >= 1 ? Visibility.Visible : Visibility.Collapsed;

      // With HideObvevanWhenLocked set, locking closes the window. OnClosing and OnClosed then run,
      // including the final save.
      if (this.communicator != null && this.communicator.IsLocked && ManagerCore.Settings.HideObvevanWhenLocked)
      {
        this.Close();
      }

      // The ribbons follow the lock: nothing stays selected, and each ribbon enables what the
      // lock state allows.
      foreach (ObvevanSection section in this.outlookBar.Sections)
      {
        section.ModeBase.SelectedItems = null;
      }

      this.UpdateTitle();
      this.UpdateUndoRedo();
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // Position is not saved while minimized. For a maximized window, left and top are still
      // stored, but width and height become -1, which OnInitialized reads as "start maximized".
      if (this.WindowState != WindowState.Minimized)
      {
        // need to subtract the correct offsets for windows 7
        ManagerCore.Settings.WindowPositionLeft = this.Left + leftOffset;
        ManagerCore.Settings.WindowPositionTop = this.Top + topOffset;
        ManagerCore.Settings.WindowPositionWidth = this.WindowState == WindowState.Maximized ? -1 : this.ActualWidth;
        ManagerCore.Settings.WindowPositionHeight = this.WindowState == WindowState.Maximized ? -1 : this.ActualHeight;
      }

      // Outlook bar settings are saved only while unlocked; the locked case was already saved in
      // OnLock.
      if (!this.communicator.IsLocked)
      {
        SaveOutlookbarSettings();
      }

      this.WindowState = WindowState.Minimized;
      base.OnClosing(e);
    }

    private void SaveOutlookbarSettings()
    {
      ManagerCore.Settings.FullSectionEntries = this.outlookBar.MaxNumberOfButtons;
      // A collapsed bar stores 0, which OnInitialized treats as collapsed because it is not above
      // 5.
      ManagerCore.Settings.TreeViewWidth = this.outlookBar.IsMaximized ? (int)this.outlookBar.ActualWidth : 0;
    }

    private void SyncItemClick(object sender, RoutedEventArgs e)
    {
      // Tag holds the ConfiguredSynchronizer attached when the menu was built, and it is forwarded
      // as the Sync command parameter.
      var synchronizer = ((MenuItem)sender).Tag as ConfiguredSynchronizer;
      Obvevan.Client.CommandBindings.Sync.Execute(synchronizer, this);
    }

    #endregion

    #endregion

    #region Event handler

    #region ShowModeExecuted

    private void CreateIssueExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      this.app.ShowAddActionWindow();
    }

    private void DuplicateIssueExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      DuplicateAction(e.Parameter as IAction);
    }

    private void ConvertIssueToTemplateExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      ConvertActionToTemplate(e.Parameter as IAction);
    }

    private void DeleteIssueExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // A parameter that is not an IAction is passed on as null.
      this.communicator.TorlaLin.PruneAction(e.Parameter as IAction);
    }

    #endregion

    #region Duplicate/Delete

    /// <summary>
    /// Duplicate action
    /// </summary>
    /// <param name="action">Action to duplicate</param>
    private void DuplicateAction(IAction action)
    {
      this.communicator.TorlaLin.DuplicateAction(action);
    }

    /// <summary>
    /// Convert action to an action template
    /// </summary>
    /// <param name="action">Action to convert</param>
    private void ConvertActionToTemplate(IAction action)
    {
      this.communicator.TorlaLin.ConvertActionToTemplate(action);
    }

    #endregion

    #region CreateTemplateExecuted

    private void CreateTemplateExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      var window = new AddActionTemplateWindow(this.communicator);

      // Nothing is added unless the dialog returns true; a null result counts as cancelled.
      if (window.ShowDialog().GetValueOrDefault())
      {
        this.communicator.TorlaLin.AddActionTemplate(window.ActionTitle, window.Notes, window.Tags, window.CreatePeriodsInAdvance, window.EndDate, window.Period, window.Project, window.PeriodCreationPoint, window.PeriodCreationType, window.PeriodType, window.StartDate, window.TemplateType, window.CreateAsDoAsap);
      }
    }

    #endregion

    #region CreateTagExecuted

    private void CreateTagExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      AddTagWindow window;
      // A string parameter prefills the tag title. Any other parameter, including null, starts the
      // dialog empty.
      if (e.Parameter is string)
      {
        window = new AddTagWindow((string)e.Parameter, communicator);
      }
      else
      {
        window = new AddTagWindow(String.Empty, communicator);
      }

      if (window.ShowDialog().GetValueOrDefault())
      {
        this.communicator.TorlaLin.AddTag(window.TagTitle, window.ParentTags, window.Color);
      }
    }

    #endregion

    #region CreateUserExecuted

    private void CreateUserExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      var window = new AddUserWindow(this.communicator);

      if (window.ShowDialog().GetValueOrDefault())
      {
        this.communicator.TorlaLin.AddUser(window.Firstname, window.Lastname, window.EMails, window.Tags, window.PrivatePhone, window.PrivateFax, window.BusinessPhone, window.BusinessFax, window.MobilePhone, window.Company, window.ImageRaw, window.Priority, window.LastContact);
      }
    }

    #endregion

    #region CreateUserContactGroupExecuted

    private void CreateUserContactGroupExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      AddUserContactGroupWindow window;
      if (e.Parameter is string)
      {
        window = new AddUserContactGroupWindow((string)e.Parameter, communicator);
      }
      else
      {
        window = new AddUserContactGroupWindow(String.Empty, communicator);
      }

      if (window.ShowDialog().GetValueOrDefault())
      {
        this.communicator.TorlaLin.AddUserContactGroup(window.TagTitle, window.DaysPerContact);
      }
    }

    private void RemoveContactGroupExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // Acts only when the selected user filter is a contact-group filter; otherwise the command
      // does nothing.
      var filter = this.communicator.SelectedUserFilter as UserContactGroupFilter;

      if (filter != null)
      {
        this.communicator.TorlaLin.RemoveContactGroup(filter.UserContactGroup);
      }
    }

    #endregion

    #region TagRemoveExecuted

    private void TagRemoveExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // A non-null parameter that is not an ITag makes this cast throw InvalidCastException.
      this.communicator.TorlaLin.RemoveTag((ITag)e.Parameter);
    }

    #endregion

    #region CreateProjectExecuted

    private void CreateProjectExecuted(object sender, RoutedEventArgs e)
    {
      var window = new AddProjectWindow(this.communicator, null);

      if (window.ShowDialog().GetValueOrDefault())
      {
        this.communicator.TorlaLin.AddProject(window.ActionTitle, window.Tags, window.Color, window.ParentProject);
      }
    }

    #endregion

    #region RemoveProjectExecuted

    private void RemoveProjectExecuted(object sender, RoutedEventArgs e)
    {
      // Does nothing unless the selected action filter is a project filter.
      var filter = this.communicator.SelectedActionFilter as ReviewProjectFilter;

      if (filter != null)
      {
        this.communicator.TorlaLin.RemoveProject(filter.Project);
      }
    }

    #endregion

    #region TagProjectExecuted

    private void TagProjectExecuted(object sender, RoutedEventArgs e)
    {
      var filter = this.communicator.SelectedActionFilter as ReviewProjectFilter;

      // The project is edited in place through its own properties rather than through TorlaLin.
      // Its tags are cleared and then refilled from the dialog.
      if (filter != null && filter.Project != null)
      {
        var window = new AddProjectWindow(this.communicator, filter.Project);

        if (window.ShowDialog().GetValueOrDefault())
        {
          filter.Project.Title = window.ActionTitle;
          filter.Project.Tags.Clear();
          filter.Project.Tags.AddRange(window.Tags);
          filter.Project.Color = window.Color;
          filter.Project.Parent = window.ParentProject;
        }
      }
    }

    #endregion

    private void PrintExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // The filtered actions are copied into a new list. When the list is empty, a message box is
      // shown instead of the report.
      var printReportWindow = new PrintReportWindow { Actions = new List<IItemBase>(this.communicator.GetFilteredActions()) };
      if (printReportWindow.Actions.Count > 0)
      {
        // DateTime.Now is appended using the current culture's default formatting.
        printReportWindow.HeaderText = Properties.Resources.GeneralShowingActionsOfFilter + this.communicator.SelectedActionFilter.GetTitle() + Properties.Resources.PrintReportFilteredOnDate + DateTime.Now;
        printReportWindow.Owner = this;
        printReportWindow.ShowDialog();
      }
      else
      {
        MessageBox.Show(Properties.Resources.WindowNoActionsToPrint, Properties.Resources.GeneralAppMessageTitle);
      }
    }

    #region SaveExecuted

    private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // A bool parameter is used as given. Anything else, such as the null sent by Ctrl+S or the
      // save button, means true, so user-triggered saves can prompt.
      bool askOverwrite = e.Parameter as bool? ?? true;
      this.communicator.SaveToFile(askOverwrite);
    }

    #endregion

    #region SyncExecuted

    private void SyncExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      this.communicator.Sync(e.Parameter as ConfiguredSynchronizer);
    }

    #endregion

    #region ToggleLockExecuted

    private void ToggleLockExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      this.ToggleLock();
    }

    private void ToggleLock()
    {
      // Calls Unlock when locked and Lock otherwise. The resulting Locked or Unlocked event drives
      // UpdateAfterLockChanged.
      if (this.communicator.IsLocked)
      {
        this.communicator.Unlock();
      }
      else
      {
        this.communicator.Lock();
      }
    }
    #endregion

    #region CanExecute

    private static void CreateProjectCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    private static void TagProjectCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// Creating an action or a contact needs the store, so it waits for the unlock.
    /// </summary>
    private void CreateIssueCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = this.communicator != null && !this.communicator.IsLocked;
    }

    private static void DuplicateIssueCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// e.CanExecute starts as false and is set to true only when a project filter is selected.
    /// Otherwise Remove Project stays disabled.
    /// </summary>
    private void RemoveProjectCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      var filter = this.communicator.SelectedActionFilter as ReviewProjectFilter;

      if (filter != null)
      {
        e.CanExecute = true;
      }
    }

    #endregion

    #endregion

    #region Control event handler

    #region ButtonToogleLockClick

    private void ButtonToggleLockClick(object sender, RoutedEventArgs e)
    {
      ToggleLock();
    }

    #endregion

    #region MenuExitClick

    private void MenuExitClick(object sender, RoutedEventArgs e)
    {
      this.app.ExitApplication();
    }

    private void OutlookBarSelectedSectionChanged(object sender, RoutedPropertyChangedEventArgs<OutlookSection> e)
    {
      // Remove old control
      var oldSection = e.OldValue as ObvevanSection;
      if (oldSection != null)
      {
        var control = oldSection.ModeBase.GetMainContent();
        if (control != null)
        {
          control.OnViewDeactivated();
          this.mainContent.Children.Remove(control);
        }
      }

      // Add new control
      var newSection = e.NewValue as ObvevanSection;
      if (newSection != null)
      {
        var control = newSection.ModeBase.GetMainContent();
        if (control != null)
        {
          this.mainContent.Children.Add(control);
          // Communicator and ModeBase are assigned only when they differ, so a section that is
          // shown again keeps its existing values without reassignment.
          if (control.Communicator != this.communicator)
            control.Communicator = this.communicator;
          if (control.ModeBase != newSection.ModeBase)
            control.ModeBase = newSection.ModeBase;
          control.OnViewActiveted();
        }
      }
    }

    #endregion

    #region ButtonRedoClick/ButtonUndoClick

    private void ButtonUndoClick(object sender, RoutedEventArgs e)
    {
      // The enabled state of this button comes from UpdateUndoRedo, which is refreshed whenever
      // HasUndoChanged is raised.
      this.communicator.Core.Undo();
    }

    private void ButtonRedoClick(object sender, RoutedEventArgs e)
    {
      this.communicator.Core.Redo();
    }
    #endregion

    private void WindowKeyDown(object sender, KeyEventArgs e)
    {
      // Escape closes the window, which runs OnClosing and OnClosed, including the final save.
      if (e.Key == Key.Escape)
      {
        this.Close();
      }
    }
    #endregion
  }
}
