/*
 * Settings page that lists the custom synchronizers held by Communicator.Core and lets the user
 * add, remove and inspect them. The list is refilled whenever the communicator is swapped, locked
 * or unlocked, and after each add or remove, and it stays empty while the communicator is locked.
 * The list selection drives the property grid, the change-password button and the error text.
 * After an add or remove, the hosting MainWindow is told to refresh its lock-dependent state.
 */
using System.Windows;
using System.Windows.Controls;
using Obvevan.Client.Modes.Settings.Windows;
using Obvevan.Core;
using Odyssey.Controls;
using Obvevan.Client.Controls;
using Obvevan.Client.Windows;
using ComboBox=System.Windows.Controls.ComboBox;

namespace Obvevan.Client.Modes.Settings
{
  /// <summary>
  /// Interaction logic for SynchronizerView.xaml
  /// </summary>
  internal partial class SynchronizerView
  {
    
    /// <summary>
    /// Each button gets its own RibbonToolTip instance; the variable is reused, but a new object is
    /// created before the second assignment.
    /// </summary>
    public SynchronizerView()
    {
      InitializeComponent();

      txtTitle.Text = WindowTitles.SynchronizerTitle();

      var toolTip = new RibbonToolTip();
      toolTip.Title = WindowTitles.AddTitle();
      toolTip.Description = WindowTitles.AddDescription();
      buttonAdd.ToolTip = toolTip;

      toolTip = new RibbonToolTip();
      toolTip.Title = WindowTitles.RemoveTitle();
      toolTip.Description = WindowTitles.RemoveDescription();
      buttonRemove.ToolTip = toolTip;


    }

    /// <summary>
    /// Detaches from the outgoing communicator before it is replaced, so it no longer refreshes
    /// this view; pairs with OnCommunicatorChanged below.
    /// </summary>
    protected internal override void OnCommunicatorChanging()
    {
      base.OnCommunicatorChanging();
      if (Communicator != null)
      {
        Communicator.Locked -= OnUnLocked;
        Communicator.Unlocked -= OnUnLocked;
      }
    }

    /// <summary>
    /// Locked and Unlocked both go to one handler because either one changes whether the list may
    /// be shown. The direct call then matches the list to the new communicator's current lock
    /// state.
    /// </summary>
    protected internal override void OnCommunicatorChanged()
    {
      base.OnCommunicatorChanged();
      if (Communicator != null)
      {
        Communicator.Locked += OnUnLocked;
        Communicator.Unlocked += OnUnLocked;
        OnUnLocked();
      }
    }

    private void OnUnLocked()
    {
      // Runs for both lock events, despite the handler's name.
      UpdateList();
    }

    private void AddClick(object sender, RoutedEventArgs e)
    {
      // The dialog's Synchronizer and Settings are read only after it closes with a true result;
      // cancelling adds nothing.
      var dlg = new AddSynchronizerWindow(Communicator);
      var result = dlg.ShowDialog();
      if (result == true)
      {
        Communicator.Core.AddSynchronizer (dlg.Synchronizer, dlg.Settings);
        UpdateList();
        ((MainWindow)Window.GetWindow(this)).UpdateAfterLockChanged();
      }
    }

    private void UpdateList()
    {
      // Clearing first means that assigning the same collection instance again still counts as a
      // change, so the ListBox re-reads it. While locked, the list stays empty.
      listBox1.ItemsSource = null;
      if (!Communicator.IsLocked)
      {
        listBox1.ItemsSource = Communicator.Core.CustomSynchronizers;
      }
    }

    private void RemoveClick(object sender, RoutedEventArgs e)
    {
      // With no selection the cast yields null and the click does nothing.
      var sync = listBox1.SelectedItem as ConfiguredSynchronizer;
      if (sync != null)
      {
        Communicator.Core.RemoveSynchronizer(sync);
        UpdateList();
        ((MainWindow)Window.GetWindow(this)).UpdateAfterLockChanged();
      }
    }

    /// <summary>
    /// Three states: a selected entry whose type is loaded shows its settings, with the change
    /// button enabled only when encryption is on; a selected entry with a null Synchronizer shows
    /// the not-loaded message; no selection clears everything.
    /// </summary>
    private void ListBox1SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      var sync = listBox1.SelectedItem as ConfiguredSynchronizer;
      if (sync != null)
      {
        if (sync.Synchronizer != null)
        {
          propertyGrid.SelectedObject = sync.Settings;
          btnChange.IsEnabled = sync.Settings.EnableEncryption;
          txtErrorDescription.Visibility = Visibility.Collapsed;
          txtErrorDescription.Text = string.Empty;
        }
        else
        {
          propertyGrid.SelectedObject = null;
          btnChange.IsEnabled = false;
          txtErrorDescription.Visibility = Visibility.Visible;
          txtErrorDescription.Text = WindowTitles.SynchronizerTypeNotLoaded();
        }
      }
      else
      {
        propertyGrid.SelectedObject = null;
        btnChange.IsEnabled = false;
        txtErrorDescription.Visibility = Visibility.Collapsed;
        txtErrorDescription.Text = string.Empty;
      }
    }

    private void ChangePasswordClick(object sender, RoutedEventArgs e)
    {
      var sync = listBox1.SelectedItem as ConfiguredSynchronizer;
      if (sync != null)
      {
        // Password handling is left entirely to the communicator.
        Communicator.ChangePassword(sync);
      }
    }
  }
}
