/*
 * Manages the list of custom synchronizers. The list shows Core.CustomSynchronizers while the
 * communicator is unlocked. It is refreshed on lock and unlock events and after each add or
 * remove. The selected entry drives the property grid, the change-password button and the error
 * text. Add opens a dialog and registers the synchronizer only when the dialog returns true.
 */
namespace Obvevan.Client.Modes.Settings {
  using System.Windows;
  using System.Windows.Controls;

  using Obvevan.Addins.Sdk;
  using Obvevan.Client.Modes.Settings.Windows;
  using Obvevan.Core;
  using Obvevan.Core.Poco;

  /// <summary>
  /// Interaktionslogik für SynchronizerView.xaml
  /// </summary>
  partial class SynchronizerView {
    public SynchronizerView() {
      this.InitializeComponent();
      this.txtTitle.Text = Resources2.LocalizedText254();

      var tip = new Odyssey.Controls.RibbonToolTip();
      tip.Title = Resources2.LocalizedText249();
      tip.Description = Resources2.LocalizedText248();
      this.buttonAdd.ToolTip = tip;

      tip = new Odyssey.Controls.RibbonToolTip();
      tip.Title = Resources2.LocalizedText253();
      tip.Description = Resources2.LocalizedText252();
      this.buttonRemove.ToolTip = tip;
    }

    /// <summary> The communicator changing.</summary>
    protected internal override void OnCommunicatorChanging() {
      base.OnCommunicatorChanging();

      // Handlers are removed from the communicator that is about to be replaced, so it no longer
      // refreshes this view.
      if (this.Communicator != null) {
        this.Communicator.Locked -= this.OnUnLocked;
        this.Communicator.Unlocked -= this.OnUnLocked;
      }
    }

    /// <summary> The communicator changed.</summary>
    protected internal override void OnCommunicatorChanged() {
      base.OnCommunicatorChanged();

      if (this.Communicator != null) {
        this.Communicator.Locked += this.OnUnLocked;
        this.Communicator.Unlocked += this.OnUnLocked;
        this.OnUnLocked();
      }
    }

    private void OnUnLocked() {
      this.UpdateList();
    }

    private void AddClick(object sender, RoutedEventArgs e) {
      var wnd = new AddSynchronizerWindow(this.Communicator);
      // ShowDialog returns a bool?, so only an explicit true adds the synchronizer. A false or
      // null result adds nothing.
      var res = wnd.ShowDialog();

      if (res == true) {
        this.Communicator.Core.AddSynchronizer(wnd.Synchronizer, wnd.Settings);
        this.UpdateList();
      }
    }

    private void UpdateList() {
      // ItemsSource is cleared first so that assigning the same collection again still rebinds and
      // shows the added or removed entries. While locked, the list stays empty.
      this.listBox1.ItemsSource = null;

      if (this.Communicator.IsLocked == false) {
        this.listBox1.ItemsSource = this.Communicator.Core.CustomSynchronizers;
      }
    }

    private void RemoveClick(object sender, RoutedEventArgs e) {
      var active = this.listBox1.SelectedItem as ConfiguredSynchronizer;

      if (active != null) {
        this.Communicator.Core.RemoveSynchronizer(active);
        this.UpdateList();
      }
    }

    private void ListBox1SelectionChanged(object sender, SelectionChangedEventArgs e) {
      var item = this.listBox1.SelectedItem as ConfiguredSynchronizer;

      // There are three cases. A loaded synchronizer shows its settings, with the button enabled
      // only when encryption is on. A null synchronizer shows the error text with an empty grid.
      // No selection clears everything.
      if (item != null) {
        if (item.Synchronizer != null) {
          this.propertyGrid.SelectedObject = item.Settings;
          this.btnChange.IsEnabled = item.Settings.EnableEncryption;
          this.txtErrorDescription.Visibility = Visibility.Collapsed;
          this.txtErrorDescription.Text = string.Empty;
        } else {
          this.propertyGrid.SelectedObject = null;
          this.btnChange.IsEnabled = false;
          this.txtErrorDescription.Visibility = Visibility.Visible;
          this.txtErrorDescription.Text = Resources2.LocalizedText250();
        }
      } else {
        this.propertyGrid.SelectedObject = null;
        this.btnChange.IsEnabled = false;
        this.txtErrorDescription.Visibility = Visibility.Collapsed;
        this.txtErrorDescription.Text = string.Empty;
      }
    }

    private void ChangePasswordClick(object sender, RoutedEventArgs e) {
      var active = this.listBox1.SelectedItem as ConfiguredSynchronizer;

      // Without a selected entry the click does nothing, matching the button being disabled in
      // that case.
      if (active != null) {
        this.Communicator.ChangePassword(active);
      }
    }
  }
}
